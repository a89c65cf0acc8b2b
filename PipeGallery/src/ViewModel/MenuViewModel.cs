/*
 * Exposes the menu entries as a lazily built singleton whose MenuInfos collection is created on
 * first read.
 */
using PipeGallery.Manage;
using PipeGallery.Model;
using System.Collections.ObjectModel;

namespace PipeGallery.ViewModel
{
    /// <summary>
    /// 菜单视图模型
    /// </summary>
    public class MenuViewModel : ModelBase
    {
        //类型成员
        private ObservableCollection<MenuInfo> _menuInfos = null;
        public ObservableCollection<MenuInfo> MenuInfos
        {
            get
            {
                // Setting MenuInfos to null makes the next read return a fresh empty collection.
                if (_menuInfos == null)
                {
                    _menuInfos = new ObservableCollection<MenuInfo>();
                }
                return _menuInfos;
            }
            set { _menuInfos = value; }
        }

        private static MenuViewModel _instance = null;

        //构造函数
        public MenuViewModel()
        {
        }

        //单例模式
        public static MenuViewModel Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MenuViewModel();
                    // _instance is assigned before DataFactory.InitalMenuData runs, so reading
                    // Instance inside that call returns this object instead of building another.
                    DataFactory.InitalMenuData();
                }
                return _instance;
            }
        }
    }
}
