/*
 * Shared bindable state of the home page: result texts (pass, SNR, filter, interference, pipe
 * line, sound speed), distances from the two transmitters, speed display values, fault flags and
 * signal strengths of both transmitters, and one enable flag per main button. Each setter stores
 * the value and raises the change under its own property name, without checking the input or
 * skipping an unchanged value. The single instance is created on first use and kept, so these
 * values outlive any one home page view, including the new ones that other views create when
 * returning home.
 */
using PipeGallery.Model;

namespace PipeGallery.ViewModel
{
    /// <summary>
    /// 首页视图模型：测试结果、传感器状态与按钮状态
    /// </summary>
    public class HomePageViewModel : ModelBase
    {
        #region 类型成员
        private string _pass;
        public string Pass
        {
            get { return _pass; }
            set { _pass = value; RaisePropertyChanged("Pass"); }
        }

        /// <summary>
        /// The result values are strings, so formatting and units are up to the code that sets
        /// them.
        /// </summary>
        private string _snr;
        public string SNR
        {
            get { return _snr; }
            set { _snr = value; RaisePropertyChanged("SNR"); }
        }

        private string _filterValue;
        public string FilterValue
        {
            get { return _filterValue; }
            set { _filterValue = value; RaisePropertyChanged("FilterValue"); }
        }

        private string _interfereValue;
        public string InterfereValue
        {
            get { return _interfereValue; }
            set { _interfereValue = value; RaisePropertyChanged("InterfereValue"); }
        }

        private string _pipeLine;
        public string PipeLine
        {
            get { return _pipeLine; }
            set { _pipeLine = value; RaisePropertyChanged("PipeLine"); }
        }

        private string _soundSpeed;
        public string SoundSpeed
        {
            get { return _soundSpeed; }
            set { _soundSpeed = value; RaisePropertyChanged("SoundSpeed"); }
        }

        /// <summary>
        /// The two distances and TotalDistance are stored separately; setting one does not update
        /// the others, so callers must keep them consistent.
        /// </summary>
        private double _transmitterADistance;
        public double TransmitterADistance
        {
            get { return _transmitterADistance; }
            set { _transmitterADistance = value; RaisePropertyChanged("TransmitterADistance"); }
        }

        private double _transmitterBDistance;
        public double TransmitterBDistance
        {
            get { return _transmitterBDistance; }
            set { _transmitterBDistance = value; RaisePropertyChanged("TransmitterBDistance"); }
        }

        private double _totalDistance;
        public double TotalDistance
        {
            get { return _totalDistance; }
            set { _totalDistance = value; RaisePropertyChanged("TotalDistance"); }
        }

        private string _speedValue;
        public string SpeedValue
        {
            get { return _speedValue; }
            set { _speedValue = value; RaisePropertyChanged("SpeedValue"); }
        }

        /// <summary>
        /// Both speed display values are plain integers with no range check here.
        /// </summary>
        private int _speedValuePos;
        public int SpeedValuePos
        {
            get { return _speedValuePos; }
            set { _speedValuePos = value; RaisePropertyChanged("SpeedValuePos"); }
        }

        private int _speedDistance;
        public int SpeedDistance
        {
            get { return _speedDistance; }
            set { _speedDistance = value; RaisePropertyChanged("SpeedDistance"); }
        }

        /// <summary>
        /// StartState and both fault flags start false until set.
        /// </summary>
        private bool _startState;
        public bool StartState
        {
            get { return _startState; }
            set { _startState = value; RaisePropertyChanged("StartState"); }
        }

        private bool _transmitterAFault;
        public bool TransmitterAFault
        {
            get { return _transmitterAFault; }
            set { _transmitterAFault = value; RaisePropertyChanged("TransmitterAFault"); }
        }

        private bool _transmitterBFault;
        public bool TransmitterBFault
        {
            get { return _transmitterBFault; }
            set { _transmitterBFault = value; RaisePropertyChanged("TransmitterBFault"); }
        }

        /// <summary>
        /// Both signal strengths start at 0.
        /// </summary>
        private int _transmitterASignalIntensity;
        public int TransmitterASignalIntensity
        {
            get { return _transmitterASignalIntensity; }
            set { _transmitterASignalIntensity = value; RaisePropertyChanged("TransmitterASignalIntensity"); }
        }

        private int _transmitterBSignalIntensity;
        public int TransmitterBSignalIntensity
        {
            get { return _transmitterBSignalIntensity; }
            set { _transmitterBSignalIntensity = value; RaisePropertyChanged("TransmitterBSignalIntensity"); }
        }

        /// <summary>
        /// Start, reset, filter, audition, snapshot and ranging start enabled, so they are usable
        /// before any code sets them.
        /// </summary>
        private bool _btnStartIsEnabled = true;
        public bool BtnStartIsEnabled
        {
            get { return _btnStartIsEnabled; }
            set { _btnStartIsEnabled = value; RaisePropertyChanged("BtnStartIsEnabled"); }
        }

        private bool _btnResetIsEnabled = true;
        public bool BtnResetIsEnabled
        {
            get { return _btnResetIsEnabled; }
            set { _btnResetIsEnabled = value; RaisePropertyChanged("BtnResetIsEnabled"); }
        }

        private bool _btnFilterIsEnabled = true;
        public bool BtnFilterIsEnabled
        {
            get { return _btnFilterIsEnabled; }
            set { _btnFilterIsEnabled = value; RaisePropertyChanged("BtnFilterIsEnabled"); }
        }

        private bool _btnAuditionIsEnabled = true;
        public bool BtnAuditionIsEnabled
        {
            get { return _btnAuditionIsEnabled; }
            set { _btnAuditionIsEnabled = value; RaisePropertyChanged("BtnAuditionIsEnabled"); }
        }

        private bool _btnSnapshotIsEnabled = true;
        public bool BtnSnapshotIsEnabled
        {
            get { return _btnSnapshotIsEnabled; }
            set { _btnSnapshotIsEnabled = value; RaisePropertyChanged("BtnSnapshotIsEnabled"); }
        }

        private bool _btnRangingIsEnabled = true;
        public bool BtnRangingIsEnabled
        {
            get { return _btnRangingIsEnabled; }
            set { _btnRangingIsEnabled = value; RaisePropertyChanged("BtnRangingIsEnabled"); }
        }

        /// <summary>
        /// Save is the one button flag that starts false, so it stays disabled until something sets
        /// it.
        /// </summary>
        private bool _btnSaveIsEnabled;
        public bool BtnSaveIsEnabled
        {
            get { return _btnSaveIsEnabled; }
            set { _btnSaveIsEnabled = value; RaisePropertyChanged("BtnSaveIsEnabled"); }
        }

        private static HomePageViewModel _instance = null;
        #endregion

        #region 构造函数
        public HomePageViewModel()
        {
        }
        #endregion

        #region 单例模式
        /// <summary>
        /// Created on first access and the same object returned afterwards.
        /// </summary>
        public static HomePageViewModel Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new HomePageViewModel();
                }
                return _instance;
            }
        }
        #endregion
    }
}
