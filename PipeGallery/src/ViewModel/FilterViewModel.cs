/*
 * Shared bindable state for the filter screen: a low and a high value with min and max bounds,
 * visibility strings for a red and a blue line, and the two sensor signal strengths. Each setter
 * stores the value and raises a change under the property's name; the single instance lives from
 * first use on. The class enforces no order among LowValue, HighValue, MinValue and MaxValue, so
 * any relation between them is kept only by the code that sets them.
 */
using PipeGallery.Model;

namespace PipeGallery.ViewModel
{
    /// <summary>
    /// 滤波视图模型
    /// </summary>
    public class FilterViewModel : ModelBase
    {
        #region 类型成员
        /// <summary>
        /// All four numeric values start at 0 until set.
        /// </summary>
        private double _lowValue;
        public double LowValue
        {
            get { return _lowValue; }
            set { _lowValue = value; RaisePropertyChanged("LowValue"); }
        }

        private double _highValue;
        public double HighValue
        {
            get { return _highValue; }
            set { _highValue = value; RaisePropertyChanged("HighValue"); }
        }

        private double _minValue;
        public double MinValue
        {
            get { return _minValue; }
            set { _minValue = value; RaisePropertyChanged("MinValue"); }
        }

        private double _maxValue;
        public double MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; RaisePropertyChanged("MaxValue"); }
        }

        /// <summary>
        /// Stored as a string; if bound to a Visibility property it must parse as Visible, Hidden
        /// or Collapsed.
        /// </summary>
        private string _lineRedVisibility;
        public string LineRedVisibility
        {
            get { return _lineRedVisibility; }
            set { _lineRedVisibility = value; RaisePropertyChanged("LineRedVisibility"); }
        }

        private string _lineBlueVisibility;
        public string LineBlueVisibility
        {
            get { return _lineBlueVisibility; }
            set { _lineBlueVisibility = value; RaisePropertyChanged("LineBlueVisibility"); }
        }

        private int _sensorASignalIntensity;
        public int SensorASignalIntensity
        {
            get { return _sensorASignalIntensity; }
            set { _sensorASignalIntensity = value; RaisePropertyChanged("SensorASignalIntensity"); }
        }

        private int _sensorBSignalIntensity;
        public int SensorBSignalIntensity
        {
            get { return _sensorBSignalIntensity; }
            set { _sensorBSignalIntensity = value; RaisePropertyChanged("SensorBSignalIntensity"); }
        }

        private static FilterViewModel _instance = null;
        #endregion

        #region 构造函数
        public FilterViewModel()
        {
        }
        #endregion

        #region 单例模式
        /// <summary>
        /// Created on first access and the same object returned afterwards.
        /// </summary>
        public static FilterViewModel Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FilterViewModel();
                }
                return _instance;
            }
        }
        #endregion
    }
}
