/*
 * Bindable menu item holding only a name; setting Name raises PropertyChanged.
 */
namespace PipeGallery.Model
{
    /// <summary>
    /// 菜单项
    /// </summary>
    public class MenuInfo : ModelBase
    {
        private string _name = string.Empty;
        public string Name
        {
            get { return _name; }
            set { _name = value; RaisePropertyChanged("Name"); }
        }
    }
}
