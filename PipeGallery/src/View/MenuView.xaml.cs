/*
 * Menu panel that closes itself by clearing its parent Border; picking an item also closes it and
 * opens an AudioListView in the main border, with isCalculate true only for the item named 快照.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using PipeGallery.Model;
using PipeGallery.Manage;
using PipeGallery.ViewModel;

namespace PipeGallery.View
{
    /// <summary>
    /// MenuView.xaml 的交互逻辑
    /// </summary>
    public partial class MenuView : UserControl
    {
        public MenuView()
        {
            InitializeComponent();
            this.DataContext = MenuViewModel.Instance;
            btnReturn.Click += new RoutedEventHandler(btnReturn_Click);
            this.Loaded += new RoutedEventHandler(MenuView_Loaded);
        }

        private void MenuView_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the parent Border is how the menu closes; if it is not hosted in a Border
            // nothing happens.
            Border bd = this.Parent as Border;
            if (bd != null)
            {
                bd.Child = null;
            }
        }

        private void rb_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only Grid senders react, and their DataContext must be a MenuInfo or reading mi.Name
            // throws.
            Grid grd = sender as Grid;
            if (grd != null)
            {
                Border bd = this.Parent as Border;
                if (bd != null)
                {
                    bd.Child = null;
                }
                MenuInfo mi = grd.DataContext as MenuInfo;
                bool isCalculate = false;
                if (mi.Name == "快照")
                {
                    isCalculate = true;
                }
                AudioListView av = new AudioListView(isCalculate);
                Global.GetMainView().bdrMain.Child = av;
            }
        }
    }
}
