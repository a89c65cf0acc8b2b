/*
 * Bindable pipe material with two names, an ID, and enabled and selected flags. Each setter raises
 * PropertyChanged under its own property name.
 */
namespace PipeGallery.Model
{
    /// <summary>
    /// 管道材料；ID与IsEnabled只用于自定义材质
    /// </summary>
    public class PipeMaterialInfo : ModelBase
    {
        private string _name = string.Empty;
        public string Name
        {
            get { return _name; }
            set { _name = value; RaisePropertyChanged("Name"); }
        }

        private string _name2 = string.Empty;
        public string Name2
        {
            get { return _name2; }
            set { _name2 = value; RaisePropertyChanged("Name2"); }
        }

        /// <summary>
        /// ID starts at 0 and both flags start false until they are set.
        /// </summary>
        private int _id;
        public int ID
        {
            get { return _id; }
            set { _id = value; RaisePropertyChanged("ID"); }
        }

        private bool _isEnabled;
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; RaisePropertyChanged("IsEnabled"); }
        }

        /// <summary>
        /// IsSelected is kept apart from IsEnabled; nothing here stops a disabled item from being
        /// selected.
        /// </summary>
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; RaisePropertyChanged("IsSelected"); }
        }
    }
}
