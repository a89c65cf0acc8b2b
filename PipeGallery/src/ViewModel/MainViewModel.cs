/*
 * Shared view model for the main window that adds no properties to ModelBase; Instance creates it
 * on first access and returns that same object afterwards.
 */
using PipeGallery.Model;

namespace PipeGallery.ViewModel
{
    /// <summary>
    /// 主视图模型
    /// </summary>
    public class MainViewModel : ModelBase
    {
        #region 类型成员
        private static MainViewModel _instance = null;
        #endregion

        #region 构造函数
        public MainViewModel()
        {
        }
        #endregion

        #region 单例模式
        public static MainViewModel Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MainViewModel();
                }
                return _instance;
            }
        }
        #endregion
    }
}
