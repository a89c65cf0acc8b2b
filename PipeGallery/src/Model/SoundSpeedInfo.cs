/*
 * Bindable row of a custom material's sound-speed table. It holds an ID, an order, a diameter
 * range, a speed and a selection flag, each raising PropertyChanged when set.
 */
namespace PipeGallery.Model
{
    /// <summary>
    /// 自定义材质的一行声速：管径范围与声速，Order从1开始
    /// </summary>
    public class SoundSpeedInfo : ModelBase
    {
        private string _id = string.Empty;
        public string ID
        {
            get { return _id; }
            set { _id = value; RaisePropertyChanged("ID"); }
        }

        private int _order;
        public int Order
        {
            get { return _order; }
            set { _order = value; RaisePropertyChanged("Order"); }
        }

        /// <summary>
        /// The range bounds and speed are stored as text, so nothing here checks that they are
        /// numbers or that MinRange is below MaxRange.
        /// </summary>
        private string _minRange = string.Empty;
        public string MinRange
        {
            get { return _minRange; }
            set { _minRange = value; RaisePropertyChanged("MinRange"); }
        }

        private string _maxRange = string.Empty;
        public string MaxRange
        {
            get { return _maxRange; }
            set { _maxRange = value; RaisePropertyChanged("MaxRange"); }
        }

        private string _speed = string.Empty;
        public string Speed
        {
            get { return _speed; }
            set { _speed = value; RaisePropertyChanged("Speed"); }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; RaisePropertyChanged("IsSelected"); }
        }
    }
}
