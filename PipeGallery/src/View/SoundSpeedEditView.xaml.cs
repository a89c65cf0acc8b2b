/*
 * Edits one row of a material's custom sound-speed table: a minimum, a maximum and a speed, each
 * entered through an on-screen numeric keypad. With btnFlag true the row is appended. With btnFlag
 * false the boxes start from the selected row in SoundSpeedEditViewModel.Instance, and that row is
 * overwritten. Focus in any of the three text boxes shows the keypad and runs HideInputPanel, and
 * losing focus collapses the keypad again. On OK the values are checked and written into the
 * parallel range and speed arrays under CustomMaterial[pipeMaterialId] in config.json next to the
 * executable, and then the view removes itself from its parent Border.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PipeGallery.ViewModel;
using System;
using System.Text;
using System.Threading;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.InteropServices;
using Keys = System.Windows.Forms.Keys;

namespace PipeGallery.View
{
    /// <summary>
    /// SoundSpeedEditView.xaml 的交互逻辑
    /// </summary>
    public partial class SoundSpeedEditView : UserControl
    {
        #region dll function
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool PostMessage(IntPtr hWnd, int Msg, uint wParam, uint lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern void keybd_event(Keys bVk, byte bScan, uint dwFlags, uint dwExtraInfo);
        #endregion

        #region 全局变量
        // Constants that we need 
        private const int WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// WM_SYSCOMMAND with SC_CLOSE asks the target window to close, as choosing Close from its
        /// system menu would.
        /// </summary>
        private const UInt32 SC_CLOSE = 0XF060;

        private int pipeMaterialId;
        private bool btnFlag;
        /// <summary>
        /// Zero-based index into the range and speed arrays of the row being edited; it is used
        /// only when btnFlag is false.
        /// </summary>
        private int selectedIndex;
        #endregion

        public SoundSpeedEditView(int pipeMaterialId, bool btnFlag)
        {
            InitializeComponent();

            btnClose.Click += new RoutedEventHandler(btnReturn_Click);
            btnOK.Click += new RoutedEventHandler(btnOK_Click);
            btnNum.Click += new RoutedEventHandler(BtnNum_Click);
            btnCloseKb.Click += new RoutedEventHandler(BtnCloseKb_Click);
            // All three boxes share the same focus and tap handlers, so the keypad behaves the
            // same for each.
            tbMin.GotFocus += new RoutedEventHandler(TbMin_GotFocus);
            tbMax.GotFocus += new RoutedEventHandler(TbMin_GotFocus);
            tbSpeed.GotFocus += new RoutedEventHandler(TbMin_GotFocus);
            tbMin.LostFocus += new RoutedEventHandler(TbMin_LostFocus);
            tbMax.LostFocus += new RoutedEventHandler(TbMin_LostFocus);
            tbSpeed.LostFocus += new RoutedEventHandler(TbMin_LostFocus);
            tbMin.PreviewTouchUp += new EventHandler<TouchEventArgs>(TbMin_PreviewTouchUp);
            tbMin.PreviewMouseUp += new MouseButtonEventHandler(TbMin_PreviewMouseUp);
            tbMax.PreviewTouchUp += new EventHandler<TouchEventArgs>(TbMin_PreviewTouchUp);
            tbMax.PreviewMouseUp += new MouseButtonEventHandler(TbMin_PreviewMouseUp);
            tbSpeed.PreviewTouchUp += new EventHandler<TouchEventArgs>(TbMin_PreviewTouchUp);
            tbSpeed.PreviewMouseUp += new MouseButtonEventHandler(TbMin_PreviewMouseUp);

            this.pipeMaterialId = pipeMaterialId;
            this.btnFlag = btnFlag;

            // The loop does not stop at the first match, so with several rows selected the last
            // one fills the boxes and sets selectedIndex. Order is 1-based, so Order 3 edits index
            // 2.
            if (!btnFlag)
            {
                foreach (var item in ViewModel.SoundSpeedEditViewModel.Instance.SoundSpeedInfos)
                {
                    if (item.IsSelected)
                    {
                        tbMin.Text = item.MinRange;
                        tbMax.Text = item.MaxRange;
                        tbSpeed.Text = item.Speed;
                        selectedIndex = item.Order - 1;
                    }
                }
            }
        }

        private void TbMin_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            HideInputPanel();
        }

        private void TbMin_PreviewTouchUp(object sender, TouchEventArgs e)
        {
            HideInputPanel();
        }

        private void TbMin_LostFocus(object sender, RoutedEventArgs e)
        {
            BtnCloseKb_Click(null, null);
        }

        private void TbMin_GotFocus(object sender, RoutedEventArgs e)
        {
            // A 200-unit bottom margin lifts the form so the keypad grid shown below it does not
            // cover the boxes.
            bdrContent.Margin = new Thickness(0, 0, 0, 200);
            gridNumKeyboard.Visibility = Visibility.Visible;
            HideInputPanel();
        }

        private void BtnCloseKb_Click(object sender, RoutedEventArgs e)
        {
            bdrContent.Margin = new Thickness(0, 0, 0, 0);
            gridNumKeyboard.Visibility = Visibility.Collapsed;
        }

        public static void HideInputPanel()
        {
            // The search runs on a background thread, so the 500 ms wait does not block the UI
            // thread, and IsBackground keeps the thread from holding the process open. If no
            // top-level window with class IPTip_Main_Window exists by then, nothing is sent.
            new Thread(delegate () {
                Thread.Sleep(500);
                IntPtr ptrWindows = new IntPtr(0);
                ptrWindows = FindWindow("IPTip_Main_Window", null);
                if (ptrWindows == IntPtr.Zero)
                {
                    return;
                }
                PostMessage(ptrWindows, WM_SYSCOMMAND, SC_CLOSE, 0);
            })
            { IsBackground = true }.Start();
        }

        private void BtnNum_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                // Keys.Back is the fallback, so any keypad button whose content is not a digit or
                // '.' sends Backspace.
                Keys bVk = Keys.Back;
                switch (btn.Content.ToString())
                {
                    case "0":
                        bVk = System.Windows.Forms.Keys.NumPad0;
                        break;
                    case "1":
                        bVk = System.Windows.Forms.Keys.NumPad1;
                        break;
                    case "2":
                        bVk = System.Windows.Forms.Keys.NumPad2;
                        break;
                    case "3":
                        bVk = System.Windows.Forms.Keys.NumPad3;
                        break;
                    case "4":
                        bVk = System.Windows.Forms.Keys.NumPad4;
                        break;
                    case "5":
                        bVk = System.Windows.Forms.Keys.NumPad5;
                        break;
                    case "6":
                        bVk = System.Windows.Forms.Keys.NumPad6;
                        break;
                    case "7":
                        bVk = System.Windows.Forms.Keys.NumPad7;
                        break;
                    case "8":
                        bVk = System.Windows.Forms.Keys.NumPad8;
                        break;
                    case "9":
                        bVk = System.Windows.Forms.Keys.NumPad9;
                        break;
                    case ".":
                        bVk = System.Windows.Forms.Keys.Decimal;
                        break;
                }
                // Flag 0 presses the key and flag 2 (KEYEVENTF_KEYUP) releases it. The synthesized
                // keystroke goes to whatever holds keyboard focus.
                keybd_event(bVk, 0, 0, 0);
                keybd_event(bVk, 0, 2, 0);
            }
        }

        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            Border bdrMain = this.Parent as Border;
            if (bdrMain != null)
            {
                // Taking the view out of its parent Border closes it without saving.
                bdrMain.Child = null;
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            bool flag = true;

            // Empty fields stop here, before the format checks, so they get their own message.
            if (tbMin.Text == "" || tbMax.Text == "" || tbSpeed.Text == "")
            {
                new PopupWindow("不允许为空！", "提示").ShowDialog();
                return;
            }
            // Accepts 0, 1 to 9999 with no leading zero, or exactly 10000: "0123" and "10001" fail
            // and "250" passes. A failing box is cleared and flag drops to false, so every bad
            // field is cleared in one pass.
            if (!Regex.IsMatch(tbMin.Text, "^(([1-9]\\d{0,3})|10000|0)$"))
            {
                tbMin.Text = "";
                flag = false;
            }
            if (!Regex.IsMatch(tbMax.Text, "^(([1-9]\\d{0,3})|10000|0)$"))
            {
                tbMax.Text = "";
                flag = false;
            }
            if (!Regex.IsMatch(tbSpeed.Text, "^(([1-9]\\d{0,3})|10000|0)$"))
            {
                tbSpeed.Text = "";
                flag = false;
            }

            // This runs only when all three boxes passed, since a cleared box would make int.Parse
            // throw; a minimum of "500" with a maximum of "200" fails here.
            if (flag && (int.Parse(tbMin.Text) > int.Parse(tbMax.Text)))
            {
                flag = false;
            }

            if (!flag)
            {
                new PopupWindow("输入格式错误，请重新输入！", null).ShowDialog();
                return;
            }

            string range = tbMin.Text + "-" + tbMax.Text;
            string speed = tbSpeed.Text; 

            // The whole config is read, changed in memory and written back in full on each save.
            JObject jo = JObject.Parse(System.IO.File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "config.json", Encoding.UTF8));
            
            // JArray.Parse of the token's text gives a separate copy, so each array has to be
            // assigned back into jo for the change to reach the file.
            JArray jaRange = JArray.Parse(jo["CustomMaterial"][pipeMaterialId]["range"].ToString());
            JArray jaSpeed = JArray.Parse(jo["CustomMaterial"][pipeMaterialId]["speed"].ToString());
            if (btnFlag)
            {
                // Range and speed are appended together so the two arrays keep the same length and
                // stay aligned by index.
                jaRange.Add(range); 
                jo["CustomMaterial"][pipeMaterialId]["range"] = jaRange;

                jaSpeed.Add(speed); 
                jo["CustomMaterial"][pipeMaterialId]["speed"] = jaSpeed;

                // The StreamWriter overwrites config.json with the serialized object.
                System.IO.StreamWriter SW = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "config.json");
                SW.Write(JsonConvert.SerializeObject(jo));
                SW.Flush();
                SW.Close();

                Model.SoundSpeedInfo ssi = new Model.SoundSpeedInfo();
                ssi.ID = Guid.NewGuid().ToString();
                // After the append, Count is the new row's 1-based position: with 3 rows stored,
                // the new one gets Order 4, which matches index 3 in both arrays.
                ssi.Order = jaRange.Count;
                ssi.MinRange = tbMin.Text;
                ssi.MaxRange = tbMax.Text;
                ssi.Speed = tbSpeed.Text;
                SoundSpeedEditViewModel.Instance.SoundSpeedInfos.Add(ssi);
            }
            else
            {
                // Replaces the entries at selectedIndex in both arrays, so the row count stays the
                // same.
                jaRange[selectedIndex] = range; 
                jo["CustomMaterial"][pipeMaterialId]["range"] = jaRange;

                jaSpeed[selectedIndex] = speed; 
                jo["CustomMaterial"][pipeMaterialId]["speed"] = jaSpeed;

                System.IO.StreamWriter SW = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "config.json");
                SW.Write(JsonConvert.SerializeObject(jo));
                SW.Flush();
                SW.Close();

                // In edit mode the list is refreshed through DataFactory.InitalSoundSpeedData
                // instead of being changed in place.
                Manage.DataFactory.InitalSoundSpeedData(pipeMaterialId);
            }

            // This is reached only after a successful save; a failed check returns earlier and
            // leaves the view shown.
            Border bdrMain = this.Parent as Border;
            if (bdrMain != null)
            {
                bdrMain.Child = null;
            }
        }

        /// <summary>
        /// A tap on the form (not the keypad) moves focus onto btnClose, which fires the text boxes'
        /// LostFocus and collapses the keypad. btnClose is focusable only for this call.
        /// </summary>
        private void Grid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            btnClose.Focusable = true;
            btnClose.Focus();
            btnClose.Focusable = false;
        }
    }
}
