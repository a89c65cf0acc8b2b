/*
 * Shared bindable state for the listening screen: two sensor signal strengths and a volume. Each
 * setter stores its value and raises a change under the property's name so bound controls update.
 * The single instance is created on first access and kept, so values remain between visits to the
 * view.
 */
using PipeGallery.Model;

namespace PipeGallery.ViewModel
{
    /// <summary>
    /// 听音视图模型
    /// </summary>
    public class AuditionViewModel : ModelBase
    {
        #region 类型成员
        private int _sensorASignalIntensity;
        public int SensorASignalIntensity
        {
            get { return _sensorASignalIntensity; }
            // The change is raised even when the new value equals the old one.
            set { _sensorASignalIntensity = value; RaisePropertyChanged("SensorASignalIntensity"); }
        }

        private int _sensorBSignalIntensity;
        public int SensorBSignalIntensity
        {
            get { return _sensorBSignalIntensity; }
            set { _sensorBSignalIntensity = value; RaisePropertyChanged("SensorBSignalIntensity"); }
        }

        private int _volume;
        public int Volume
        {
            get { return _volume; }
            set { _volume = value; RaisePropertyChanged("Volume"); }
        }

        private static AuditionViewModel _instance = null;
        #endregion

        #region 构造函数
        public AuditionViewModel()
        {
        }
        #endregion

        #region 单例模式
        /// <summary>
        /// Created on first access and the same object returned afterwards.
        /// </summary>
        public static AuditionViewModel Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AuditionViewModel();
                }
                return _instance;
            }
        }
        #endregion
    }
}
