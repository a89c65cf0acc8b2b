/*
 * Yes/no dialog: OK sets DialogResult true and closes, while the close button closes without
 * setting it, so ShowDialog returns false and callers treat that as no.
 */
using System.Windows;

namespace PipeGallery.View
{
    /// <summary>
    /// PopupIsOrNotWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PopupIsOrNotWindow : Window
    {
        public PopupIsOrNotWindow(string content, string title = null)
        {
            InitializeComponent();

            tbContent.Text = content;
            tbTitle.Text = title;
            btnOK.Click += new RoutedEventHandler(BtnOK_Click);
            btnClose.Click += new RoutedEventHandler(BtnClose_Click);
        }

        //窗体关闭按钮
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        //确定按钮
        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            this.Close();
        }
    }
}
