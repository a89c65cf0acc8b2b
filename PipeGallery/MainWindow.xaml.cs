/*
 * Loads the window's XAML, then replaces its content with the main view from Global.GetMainView.
 */
using PipeGallery.Manage;
using System.Windows;

namespace PipeGallery
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            // 触摸屏全屏显示主视图
            this.Content = Global.GetMainView();
        }
    }
}
