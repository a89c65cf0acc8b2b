/*
 * Bindable diameter-range entry: the range as display text, which is not parsed here, and a
 * selection flag. Each raises PropertyChanged when set.
 */
namespace PipeGallery.Model
{
    /// <summary>
    /// 管径范围，如"100-199mm"
    /// </summary>
    public class PipeRangeInfo : ModelBase
    {
        private string _range = string.Empty;
        public string Range
        {
            get { return _range; }
            set { _range = value; RaisePropertyChanged("Range"); }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; RaisePropertyChanged("IsSelected"); }
        }
    }
}
