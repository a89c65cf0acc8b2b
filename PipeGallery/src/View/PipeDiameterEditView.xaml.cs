/*
 * Lets the user type a pipe diameter for a chosen material on a touch screen. It uses a number pad
 * drawn inside the view instead of the system input panel. When txtNum gets focus, the pad appears
 * and the content is lifted; when it loses focus, both are undone. Every focus, click or tap on
 * the box also starts a delayed background close of the system panel. Pad buttons inject key
 * presses with keybd_event, so their digits reach txtNum as ordinary keys. OK checks for a
 * positive integer, stores it in Correlator.CalculteSatus.diameterData and replaces this view with
 * PipeLengthEditView in the same Border.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;

namespace PipeGallery.View
{
    /// <summary>
    /// PipeDiameterEditView.xaml 的交互逻辑
    /// </summary>
    public partial class PipeDiameterEditView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// 物料名称
        /// </summary>
        private string _materialName = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="materialName">物料名称</param>
        public PipeDiameterEditView(string materialName)
        {
            // InitializeComponent must run first because it creates the named elements that the
            // following lines attach handlers to.
            InitializeComponent();
            this.btnReturn.Click += new RoutedEventHandler(this.btnReturn_Click);
            this.btnClose.Click += new RoutedEventHandler(this.btnClose_Click);
            this.btnOK.Click += new RoutedEventHandler(this.btnOK_Click);
            this.btnClear.Click += new RoutedEventHandler(this.btnClear_Click);
            this.btnNum.Click += new RoutedEventHandler(this.BtnNum_Click);
            
            this.btnCloseKb.Click += new RoutedEventHandler(this.BtnCloseKb_Click);
            this.txtNum.GotFocus += new RoutedEventHandler(this.TxtNum_GotFocus);
            this.txtNum.LostFocus += new RoutedEventHandler(this.TxtNum_LostFocus);
            _materialName = materialName;
            this.rMaterialName.Text = _materialName;
            this.txtNum.PreviewTouchUp += new EventHandler<TouchEventArgs>(this.TxtNum_PreviewTouchUp);
            this.txtNum.PreviewMouseUp += new System.Windows.Input.MouseButtonEventHandler(this.TxtNum_PreviewMouseUp);
            this.txtNum.KeyDown += new System.Windows.Input.KeyEventHandler(txtNum_KeyDown);
        }

        /// <summary>
        /// 焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtNum_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // A tap on a box that already has focus raises no GotFocus, so the mouse and touch
            // release handlers repeat the panel close on every press.
            HideInputPanel();
        }

        /// <summary>
        /// 焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtNum_PreviewTouchUp(object sender, TouchEventArgs e)
        {
            HideInputPanel();
        }

        /// <summary>
        /// 失去焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtNum_LostFocus(object sender, RoutedEventArgs e)
        {
            // Calls the pad's close handler with nulls, which works because that handler reads
            // neither argument.
            BtnCloseKb_Click(null, null);
        }

        /// <summary>
        /// 获取焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtNum_GotFocus(object sender, RoutedEventArgs e)
        {
            // The 250 bottom margin lifts bdrContent so it stays visible above gridNumKeyboard;
            // BtnCloseKb_Click sets both back.
            this.bdrContent.Margin = new Thickness(0, 0, 0, 250);
            this.gridNumKeyboard.Visibility = Visibility.Visible;
            HideInputPanel();
        }

        //关闭软键盘
        private void HideInputPanel()
        {
            // The wait runs on its own background thread so the UI thread is not blocked, and
            // IsBackground keeps the thread from holding the process open.
            new Thread(() =>
            {
                // The half-second delay lets a panel opened by the same focus or tap appear before
                // the lookup; without it, the search could find nothing and leave the panel open.
                Thread.Sleep(500);
                IntPtr hwnd = new IntPtr(0);
                // The window is found by class name alone; when none is open, FindWindow returns
                // zero and the thread ends without posting.
                hwnd = FindWindow("IPTip_Main_Window", null);
                if (hwnd == IntPtr.Zero)
                    return;
                // PostMessage queues the close request without waiting; an int message, a uint
                // command and a literal 0 bind this call to the (int, uint, uint) overload.
                PostMessage(hwnd, WM_SYSCOMMAND, SC_CLOSE, 0);
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// 关闭键盘事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCloseKb_Click(object sender, RoutedEventArgs e)
        {
            this.bdrContent.Margin = new Thickness(0, 0, 0, 0);
            this.gridNumKeyboard.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 返回按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            // Builds a fresh material list and puts it into the main view's bdrPreposition,
            // replacing whatever that border holds; nothing typed here is stored.
            SelectPipeMaterialView selectPipeMaterialView = new SelectPipeMaterialView();
            Manage.Global.GetMainView().bdrPreposition.Child = selectPipeMaterialView;
        }

        /// <summary>
        /// 关闭按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Detaches this view from its host Border; if the parent is not a Border, the click
            // does nothing.
            Border parent = this.Parent as Border;
            if (parent != null)
                parent.Child = null;
        }

        /// <summary>
        /// 键盘按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtNum_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            //只允许输入数字
            if ((e.Key >= System.Windows.Input.Key.NumPad0 && e.Key <= System.Windows.Input.Key.NumPad9) || e.Key == System.Windows.Input.Key.Decimal || (e.Key >= System.Windows.Input.Key.D0 && e.Key <= System.Windows.Input.Key.D9))
            {
                // Top-row digits, numeric-pad digits and the decimal key continue to the TextBox;
                // any other key is marked Handled, which ends its routing here.
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 确定按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Empty text gets its own warning and returns before the pattern check, leaving the
            // box unchanged.
            if (this.txtNum.Text == "")
            {
                PopupWindow popupWindow = new PopupWindow("管径不允许为空！", "警告");
                popupWindow.ShowDialog();
                return;
            }
            //管径自定义，但必须是数字且为正数
            if (!Regex.IsMatch(txtNum.Text, @"^([1-9][0-9]*)$"))
            {
                // The pattern accepts only whole numbers without a leading zero, so "125" passes
                // while "0", "012" and "12.5" fail; a value typed with the pad's decimal point is
                // therefore rejected and the box cleared.
                PopupWindow popupWindow = new PopupWindow("输入数据格式错误，请重新输入！", "警告");
                popupWindow.ShowDialog();
                txtNum.Text = "";
                return;
            }
            
            // The value is stored before navigating, so it is recorded even when there is no
            // Border to switch views in.
            Correlator.CalculteSatus.diameterData = this.txtNum.Text;
            Border parent = this.Parent as Border;
            if (parent != null)
            {
                // The next step takes this view's place in the same Border and receives the
                // material name.
                PipeLengthEditView pipeLengthEditView = new PipeLengthEditView(_materialName);
                parent.Child = pipeLengthEditView;
            }
        }
        
        /// <summary>
        /// 清除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            this.txtNum.Text = "";
        }
        /// <summary>
        /// 点击键盘事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNum_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Button btn = sender as System.Windows.Controls.Button;
            if (btn != null)
            {
                // Backspace is the default, so any button whose content is not a digit or "."
                // deletes a character instead.
                Keys key = Keys.Back;
                switch (btn.Content.ToString())
                {
                    case "0":
                        key = Keys.NumPad0;
                        break;
                    case "1":
                        key = Keys.NumPad1;
                        break;
                    case "2":
                        key = Keys.NumPad2;
                        break;
                    case "3":
                        key = Keys.NumPad3;
                        break;
                    case "4":
                        key = Keys.NumPad4;
                        break;
                    case "5":
                        key = Keys.NumPad5;
                        break;
                    case "6":
                        key = Keys.NumPad6;
                        break;
                    case "7":
                        key = Keys.NumPad7;
                        break;
                    case "8":
                        key = Keys.NumPad8;
                        break;
                    case "9":
                        key = Keys.NumPad9;
                        break;
                    case ".":
                        key = Keys.Decimal;
                        break;
                }
                // Presses and releases the key in the focused window. Since the pad buttons cannot
                // take focus, that is txtNum.
                keybd_event(key, 0, 0, 0);
                // Flag 0 sends the key-down and flag 2 the key-up, so each click produces one
                // complete press.
                keybd_event(key, 0, 2, 0);
            }
        }

        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool PostMessage(IntPtr hWnd, int Msg, uint wParam, uint lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Returns a zero handle when no top-level window has the class; passing a null window name
        /// matches any title.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto, SetLastError = true)]
        extern static IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// The Win32 system-command message and its close command, which together ask a window to
        /// close as if its close box were used.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x112;
        private const uint SC_CLOSE = 0xF060;

        /// <summary>
        /// Keys values are Win32 virtual-key codes, so they can be passed straight through as bVk.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "keybd_event", SetLastError = true)]
        public static extern void keybd_event(Keys bVk, byte bScan, uint dwFlags, uint dwExtraInfo);

        /// <summary>
        /// Briefly making btnReturn focusable lets it take focus from txtNum, which raises
        /// LostFocus and hides the pad; resetting Focusable means later taps on the button cannot
        /// take focus.
        /// </summary>
        private void Grid_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.btnReturn.Focusable = true;
            this.btnReturn.Focus();
            this.btnReturn.Focusable = false;
        }
    }
}
