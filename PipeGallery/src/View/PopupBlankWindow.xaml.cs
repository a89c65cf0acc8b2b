/*
 * Message window filled from its two constructor strings: tbContent gets the body text and tbTitle
 * the heading.
 */
using System.Windows;

namespace PipeGallery.View
{
    /// <summary>
    /// PopupBlankWindow.xaml 的交互逻辑（无按钮的提示窗口，由调用方关闭）
    /// </summary>
    public partial class PopupBlankWindow : Window
    {
        public PopupBlankWindow(string content, string title)
        {
            InitializeComponent();

            tbContent.Text = content;
            tbTitle.Text = title;
        }
    }
}
