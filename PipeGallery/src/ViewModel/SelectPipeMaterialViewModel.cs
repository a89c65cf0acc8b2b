/*
 * Holds the pipe material choices as a singleton. The first access to Instance builds it and runs
 * DataFactory.InitalPipeMaterialData, and InitData clears every item's selection.
 */
using PipeGallery.Manage;
using PipeGallery.Model;
using System.Collections.ObjectModel;

namespace PipeGallery.ViewModel
{
    /// <summary>
    ///管道材料视图模型
    /// </summary>
    public class SelectPipeMaterialViewModel : ModelBase
    {
        #region 类型成员
        private ObservableCollection<PipeMaterialInfo> _pipeMaterialInfos = null;
        public ObservableCollection<PipeMaterialInfo> PipeMaterialInfos
        {
            get
            {
                // The getter never returns null: a null backing field, whether at start or after a
                // null was set, is replaced by an empty collection.
                if (_pipeMaterialInfos == null)
                {
                    _pipeMaterialInfos = new ObservableCollection<PipeMaterialInfo>();
                }
                return _pipeMaterialInfos;
            }
            set { _pipeMaterialInfos = value; }
        }

        private static SelectPipeMaterialViewModel _instance = null;
        #endregion

        #region 构造函数
        public SelectPipeMaterialViewModel()
        {
        } 
        #endregion

        #region 单例模式
        public static SelectPipeMaterialViewModel Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SelectPipeMaterialViewModel();
                    // Because _instance is assigned first, a read of Instance during
                    // InitalPipeMaterialData gets this object rather than a second one.
                    DataFactory.InitalPipeMaterialData();
                }
                return _instance;
            }
        } 
        #endregion

        #region 成员方法
        public void InitData()
        {
            // On an empty collection the loop does nothing.
            foreach (PipeMaterialInfo item in PipeMaterialInfos)
            {
                item.IsSelected = false;
            }
        }
        #endregion
    }
}
