using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PipeGallery.Correlator;
using PipeGallery.Manage;
using Keys = System.Windows.Forms.Keys;

namespace PipeGallery.View
{
    /// <summary>
    /// PipeLengthEditView.xaml 的交互逻辑：管长输入，键盘与校验同PipeDiameterEditView
    /// </summary>
    public partial class PipeLengthEditView : UserControl
    {
        /// <summary>
        /// 物料名称
        /// </summary>
        private string _materialName = string.Empty;

        public PipeLengthEditView(string materialName)
        {
            InitializeComponent();
            _materialName = materialName;
            rMaterialName.Text = _materialName;
        }

        private void TxtNum_PreviewUp(object sender, InputEventArgs e)
        {
            SoundSpeedEditView.HideInputPanel();
        }

        private void TxtNum_LostFocus(object sender, RoutedEventArgs e)
        {
            BtnCloseKb_Click(null, null);
        }

        private void TxtNum_GotFocus(object sender, RoutedEventArgs e)
        {
            // The 250 bottom margin matches the pad height, so the dialog sits above the pad.
            bdrContent.Margin = new Thickness(0, 0, 0, 250);
            gridNumKeyboard.Visibility = Visibility.Visible;
            SoundSpeedEditView.HideInputPanel();
        }

        private void BtnCloseKb_Click(object sender, RoutedEventArgs e)
        {
            bdrContent.Margin = new Thickness(0, 0, 0, 0);
            gridNumKeyboard.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Goes back to the step that led here: the range list for a built-in material (it has a
        /// sound-speed table), the diameter entry for a custom one.
        /// </summary>
        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            if (CorrelatorDataSaveThread.materialVeloMaps.ContainsKey(_materialName))
                Global.GetMainView().bdrPreposition.Child = new SelectPipeRangeView(_materialName);
            else
                Global.GetMainView().bdrPreposition.Child = new PipeDiameterEditView(_materialName);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Border parent = this.Parent as Border;
            if (parent != null)
                parent.Child = null;
        }

        private void txtNum_KeyDown(object sender, KeyEventArgs e)
        {
            //只允许输入数字
            e.Handled = !((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key == Key.Decimal || (e.Key >= Key.D0 && e.Key <= Key.D9));
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (txtNum.Text == "")
            {
                new PopupWindow("管长不允许为空！", "警告").ShowDialog();
                return;
            }
            //管长必须是数字且为正数
            if (!Regex.IsMatch(txtNum.Text, @"^([1-9][0-9]*)$"))
            {
                new PopupWindow("输入数据格式错误，请重新输入！", "警告").ShowDialog();
                txtNum.Text = "";
                return;
            }

            CalculteSatus.lengthData = double.Parse(txtNum.Text);
            Border parent = this.Parent as Border;
            if (parent != null)
                parent.Child = new FilterEditView(_materialName);
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            txtNum.Text = "";
        }

        /// <summary>
        /// Digits and "." send the number-pad key to the focused box; "←" sends Backspace.
        /// </summary>
        private void BtnNum_Click(object sender, RoutedEventArgs e)
        {
            string text = (sender as Button).Content.ToString();
            Keys key = Keys.Back;
            if (text == ".")
                key = Keys.Decimal;
            else if (text != "←")
                key = Keys.NumPad0 + int.Parse(text);
            PipeDiameterEditView.keybd_event(key, 0, 0, 0);
            PipeDiameterEditView.keybd_event(key, 0, 2, 0);
        }

        /// <summary>
        /// Moves focus to btnReturn for a moment so txtNum loses focus and the pad closes.
        /// </summary>
        private void Grid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            btnReturn.Focusable = true;
            btnReturn.Focus();
            btnReturn.Focusable = false;
        }
    }
}
