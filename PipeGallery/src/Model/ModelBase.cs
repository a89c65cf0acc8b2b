/*
 * Gives the models change notification. RaisePropertyChanged fires PropertyChanged with the given
 * name and does nothing when no handler is attached.
 */
using System.ComponentModel;

namespace PipeGallery.Model
{
    /// <summary>
    /// 视图模型与数据模型的基类
    /// </summary>
    public class ModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// 当Bind对象的属性更改时引发的事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
