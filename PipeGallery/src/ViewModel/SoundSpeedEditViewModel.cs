/*
 * Shared holder of the sound-speed rows for the custom material editor. The collection is created
 * on first read, so callers can add rows at once, and being observable, added or removed rows
 * reach bound lists. Assigning a new collection raises no property change, so a list bound earlier
 * keeps showing the old one.
 */
using PipeGallery.Model;
using System.Collections.ObjectModel;

namespace PipeGallery.ViewModel
{
    /// <summary>
    /// 自定义材质声速视图模型
    /// </summary>
    public class SoundSpeedEditViewModel : ModelBase
    {
        #region 类型成员
        private ObservableCollection<SoundSpeedInfo> _soundSpeedInfos = null;
        public ObservableCollection<SoundSpeedInfo> SoundSpeedInfos
        {
            get
            {
                if (_soundSpeedInfos == null)
                {
                    _soundSpeedInfos = new ObservableCollection<SoundSpeedInfo>();
                }
                return _soundSpeedInfos;
            }
            set { _soundSpeedInfos = value; }
        }

        private static SoundSpeedEditViewModel _instance = null;
        #endregion

        #region 构造函数
        public SoundSpeedEditViewModel()
        {
        }
        #endregion

        #region 单例模式
        public static SoundSpeedEditViewModel Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SoundSpeedEditViewModel();
                }
                return _instance;
            }
        }
        #endregion
    }
}
