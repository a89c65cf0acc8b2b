/*
 * Collects a pipe diameter and then starts a ranging run. It uses a drawn number pad, a delayed
 * close of the system input panel and a positive-integer check. Once the diameter passes, OK
 * stores it in Correlator.CalculteSatus.diameterData, detaches this view and starts execute on a
 * background thread. It then shows a modal prompt telling the user when to strike the pipe.
 * execute stops msp.timer, waits 10 s, sends the ranging command, waits 50 s more, restarts
 * msp.timer and stops passTimer. Meanwhile passTimer writes the elapsed seconds to
 * HomePageViewModel.Instance.Pass, and the ranging button stays disabled.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;

namespace PipeGallery.View
{
    /// <summary>
    /// RangingPipeDiameterEditView.xaml 的交互逻辑
    /// </summary>
    public partial class RangingPipeDiameterEditView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// 物料名称
        /// </summary>
        private string _materialName = string.Empty;
        ///等待计时
        DispatcherTimer passTimer = new DispatcherTimer();
        /// <summary>
        /// Elapsed seconds shown in Pass; it starts at 0 and only the Tick handler changes it.
        /// </summary>
        private int passTime;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="materialName">物料名称</param>
        public RangingPipeDiameterEditView(string materialName)
        {
            // Must precede the subscriptions because it creates the named elements they use.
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
            // A tap on an already focused box raises no GotFocus, so each mouse or touch release
            // repeats the panel close.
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
            // Works with null arguments because the pad's close handler reads neither of them.
            BtnCloseKb_Click(null, null);
        }

        /// <summary>
        /// 获取焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtNum_GotFocus(object sender, RoutedEventArgs e)
        {
            // Lifts bdrContent by 250 so it stays above the shown pad; BtnCloseKb_Click restores
            // both.
            this.bdrContent.Margin = new Thickness(0, 0, 0, 250);
            this.gridNumKeyboard.Visibility = Visibility.Visible;
            HideInputPanel();
        }

        //关闭软键盘
        private void HideInputPanel()
        {
            // Waits on a background thread so the UI stays responsive; IsBackground keeps the
            // thread from holding the process open.
            new Thread(() =>
            {
                // Gives a panel opened by the same tap time to appear before the lookup.
                Thread.Sleep(500);
                IntPtr hwnd = new IntPtr(0);
                hwnd = FindWindow("IPTip_Main_Window", null);
                if (hwnd == IntPtr.Zero)
                    return;
                // Queued without waiting; the int, uint and literal-0 arguments bind this call to
                // the (int, uint, uint) overload.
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
            // Shows a fresh SelectRangingPipeMaterialView in the main view's bdrPreposition,
            // replacing its current content.
            SelectRangingPipeMaterialView selectPipeMaterialView = new SelectRangingPipeMaterialView();
            Manage.Global.GetMainView().bdrPreposition.Child = selectPipeMaterialView;
        }

        /// <summary>
        /// 关闭按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when the parent is not a Border.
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
                // Digits from either key row and the decimal key pass through; any other key is
                // marked Handled, which stops its routing.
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
            // Empty text gets its own warning and leaves the box unchanged.
            if (this.txtNum.Text == "")
            {
                PopupWindow popupWindow = new PopupWindow("管径不允许为空！", "警告");
                popupWindow.ShowDialog();
                return;
            }
            //管径自定义，但必须是数字且为正数
            if (!Regex.IsMatch(txtNum.Text, @"^([1-9][0-9]*)$"))
            {
                // Only whole numbers without a leading zero pass: "80" is accepted, while "0",
                // "08" and "8.5" are rejected and the box is cleared.
                PopupWindow popupWindow = new PopupWindow("输入格式错误，请重新输入！", "警告");
                popupWindow.ShowDialog();
                txtNum.Text = "";
                return;
            }
            
            Correlator.CalculteSatus.diameterData = this.txtNum.Text;
            Border parent = this.Parent as Border;
            if (parent != null)
               parent.Child = null;
            // execute starts before the prompt opens, so its 10-second wait runs while the modal
            // dialog is shown; this matches the prompt's instruction to strike the pipe after 10
            // seconds.
            new Thread(() => execute()) { IsBackground = true }.Start();
            PopupWindow popupWindow1 = new PopupWindow("请在10秒后敲击发射机连接的传感器吸附的管线，用力敲击，只敲击一次","提示");
            popupWindow1.ShowDialog();
            // The timer starts only after the prompt is closed, so Pass counts from that moment
            // rather than from when execute began.
            passTimer.Interval = TimeSpan.FromMilliseconds(1000);
            passTimer.Tick += (s, o) => 
            {
                // The text is written before the increment, so with a 1000 ms interval the display
                // reads "0s" at the first tick, "1s" at the second, and so on.
                ViewModel.HomePageViewModel.Instance.Pass = passTime.ToString() + "s";
                passTime++;
            };
            passTimer.Start();
            // Nothing in this class enables the ranging button again.
            ViewModel.HomePageViewModel.Instance.BtnRangingIsEnabled = false;
        }

        private void execute()
        {
            // msp.timer is stopped for the whole run, about 60 s in all (10 s before the command
            // and 50 s after it), and is then started again.
            Correlator.CalculteSatus.msp.timer.Stop();
            Thread.Sleep(10000);
            // Sent 10 s after the thread starts, through msp.sp.
            Correlator.SenderClass.sendCorrelatorRangingCmd(Correlator.CalculteSatus.msp.sp);
            Thread.Sleep(50000);
            Correlator.CalculteSatus.msp.timer.Start();
            // Ends the elapsed-seconds display once the 50-second wait after the command has
            // passed.
            passTimer.Stop();
        }
        
        /// <summary>
        /// 清除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            // Empties the box without any check; a later OK then shows the empty-field warning.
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
                // Backspace is the default, so any content other than a digit or "." deletes a
                // character.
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
                // keybd_event presses and releases the key in the focused window. The pad buttons
                // are not focusable, so txtNum keeps focus and receives it.
                keybd_event(key, 0, 0, 0);
                // Flag 0 is key-down and flag 2 is key-up, making one complete press per click.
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
        /// Returns a zero handle when no top-level window has the class; a null name matches any
        /// title.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto, SetLastError = true)]
        extern static IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// The Win32 system-command message and its close command, which together ask a window to
        /// close.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x112;
        private const uint SC_CLOSE = 0xF060;

        /// <summary>
        /// Keys values are Win32 virtual-key codes, so they pass straight through as bVk.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "keybd_event", SetLastError = true)]
        public static extern void keybd_event(Keys bVk, byte bScan, uint dwFlags, uint dwExtraInfo);

        /// <summary>
        /// Briefly focusing btnReturn takes focus from txtNum, which raises LostFocus and hides the
        /// pad; Focusable is then reset so the button cannot take focus later.
        /// </summary>
        private void Grid_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.btnReturn.Focusable = true;
            this.btnReturn.Focus();
            this.btnReturn.Focusable = false;
        }
    }
}
