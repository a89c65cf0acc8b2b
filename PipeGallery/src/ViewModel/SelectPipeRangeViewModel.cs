/*
 * Holds the pipe range choices as a singleton, together with a static PipeMaterialName shared by
 * all instances. Unlike the menu and material view models, Instance loads no data, so
 * PipeRangeInfos stays empty until items are added or the collection is replaced.
 */
using PipeGallery.Manage;
using PipeGallery.Model;
using System;
using System.Collections.ObjectModel;

namespace PipeGallery.ViewModel
{
    /// <summary>
    /// 管道范围视图模型
    /// </summary>
    public class SelectPipeRangeViewModel : ModelBase
    {
        #region 类型成员
        private static SelectPipeRangeViewModel _instance = null;
        private ObservableCollection<PipeRangeInfo> _pipeRangeInfos = null;
        /// <summary>
        /// 管道范围
        /// </summary>
        public  ObservableCollection<PipeRangeInfo> PipeRangeInfos
        {
            get
            {
                if (_pipeRangeInfos == null)
                {
                    _pipeRangeInfos = new ObservableCollection<PipeRangeInfo>();
                }
                return _pipeRangeInfos;
            }
            set { _pipeRangeInfos = value; }
        }
        /// <summary>
        /// Because it is static, PipeMaterialName is one value for the whole process, starting as
        /// an empty string, whichever instance is used.
        /// </summary>
        public static string PipeMaterialName { get => _pipeMaterialName; set => _pipeMaterialName = value; }
        private static string _pipeMaterialName = String.Empty;
        #endregion

        #region 构造函数
        public SelectPipeRangeViewModel()
        {
        } 
        #endregion

        #region 单例模式
        public static SelectPipeRangeViewModel Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SelectPipeRangeViewModel();
                }
                return _instance;
            }
        } 
        #endregion

        #region 成员方法
        public void InitData()
        {
            // Clears IsSelected on every range. Reading PipeRangeInfos here creates an empty
            // collection if none exists, and the loop then does nothing.
            foreach (PipeRangeInfo item in PipeRangeInfos)
            {
                item.IsSelected = false;
            }
        } 
        #endregion
    }
}
