/*
 * A single shared instance keeps the file list and the sort choice between visits to the list
 * view. RefreshShowFileInfos reads FileInfos and replaces ShowFileInfos with a new sorted
 * collection, whose setter raises the change that bound controls react to. Edits made to FileInfos
 * show in ShowFileInfos only after the next refresh.
 */
using PipeGallery.Model;
using PipeGallery.View;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PipeGallery.ViewModel
{
    /// <summary>
    /// 音频、快照列表视图模型：FileInfos为读到的文件，ShowFileInfos为按OrderField排序后显示的文件
    /// </summary>
    public class AudioListViewModel : ModelBase
    {
        #region 类型成员
        private ObservableCollection<FileInfo> _fileInfos = null;
        public ObservableCollection<FileInfo> FileInfos
        {
            get
            {
                // Created on first read, so the getter never returns null, even after null has
                // been assigned.
                if (_fileInfos == null)
                {
                    _fileInfos = new ObservableCollection<FileInfo>();
                }
                return _fileInfos;
            }
            // Unlike ShowFileInfos, assigning here raises no property change.
            set { _fileInfos = value; }
        }

        private ObservableCollection<FileInfo> _showFileInfos = null;
        public ObservableCollection<FileInfo> ShowFileInfos
        {
            get
            {
                if (_showFileInfos == null)
                {
                    _showFileInfos = new ObservableCollection<FileInfo>();
                }
                return _showFileInfos;
            }
            // Replacing the whole collection, not reordering it in place, is how a new order
            // reaches the view.
            set { _showFileInfos = value; RaisePropertyChanged("ShowFileInfos"); }
        }

        /// <summary>
        /// Creation time is the default, so on a first visit its radio button is the one checked.
        /// </summary>
        private OrderField _orderField = OrderField.CreationTimeUtc;
        public OrderField OrderField
        {
            get { return _orderField; }
            set { _orderField = value; RaisePropertyChanged("OrderField"); }
        }

        private static AudioListViewModel _instance = null;
        #endregion

        #region 构造函数
        public AudioListViewModel()
        {
        }
        #endregion

        #region 单例模式
        public static AudioListViewModel Instance
        {
            get
            {
                // Created on first access and returned unchanged afterwards.
                if (_instance == null)
                {
                    _instance = new AudioListViewModel();
                }
                return _instance;
            }
        }
        #endregion

        #region 成员方法
        /// <summary>
        /// 按OrderField排序FileInfos并刷新ShowFileInfos；文件没有责任人，按责任人时保持读取的顺序
        /// </summary>
        public void RefreshShowFileInfos(bool isDescending)
        {
            IEnumerable<FileInfo> files;
            // Example: a.wav of 10 KB and b.wav of 5 KB sorted by FileSize with isDescending true
            // give a.wav, then b.wav.
            switch (OrderField)
            {
                case OrderField.FileName:
                    // LINQ OrderBy and OrderByDescending are stable sorts, so files with equal
                    // keys keep their order in FileInfos.
                    files = isDescending ? FileInfos.OrderByDescending(o => o.FileName) : FileInfos.OrderBy(o => o.FileName);
                    break;
                case OrderField.CreationTimeUtc:
                    files = isDescending ? FileInfos.OrderByDescending(o => o.CreationTimeUtc) : FileInfos.OrderBy(o => o.CreationTimeUtc);
                    break;
                case OrderField.FileSize:
                    files = isDescending ? FileInfos.OrderByDescending(o => o.FileSize) : FileInfos.OrderBy(o => o.FileSize);
                    break;
                default:
                    files = isDescending ? FileInfos.OrderByDescending(o => o.Order) : FileInfos.OrderBy(o => o.Order);
                    break;
            }
            // The sort is deferred until this copy runs, so the new collection is a snapshot and
            // later edits to FileInfos do not change it.
            ShowFileInfos = new ObservableCollection<FileInfo>(files);
        }
        #endregion
    }
}
