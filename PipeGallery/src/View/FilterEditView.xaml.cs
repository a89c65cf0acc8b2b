/*
 * Edits the cut-off frequency band for one pipe segment and, on confirmation, starts the locate
 * calculation. The constructor shows the material, diameter and length already chosen in earlier
 * steps, which are read from the shared CalculteSatus state. Two text boxes take the low and high
 * frequencies, typed through an in-page numeric keypad that sends real key presses while the
 * Windows touch panel is closed. The edit button stores the current segment and goes back to pick
 * another material. OK validates the band, stores the last segment, checks the total length
 * against sound speed, and then starts a CalculteThread on a background thread.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Newtonsoft.Json.Linq;
using PipeGallery.Correlator;
using PipeGallery.Manage;

namespace PipeGallery.View
{
    /// <summary>
    /// FilterEditView.xaml 的交互逻辑
    /// </summary>
    public partial class FilterEditView : UserControl
    {
        /// <summary>
        /// Holds the material chosen earlier; it is shown in the header and handed back to
        /// PipeLengthEditView when the user returns.
        /// </summary>
        private string _materialName = string.Empty;
        private DispatcherTimer passTimer = new DispatcherTimer();
        /// <summary>
        /// All handlers are wired here rather than in XAML; both frequency boxes share the same
        /// focus, tap and key handlers.
        /// </summary>
        public FilterEditView(string materialName)
        {
            InitializeComponent();
            btnReturn.Click += btnReturn_Click;
            btnClose.Click += btnClose_Click;
            btnOK.Click += btnOK_Click;
            btnNum.Click+=BtnNum_Click;
            btnCloseKb.Click += BtnCloseKb_Click;
            btnEdit.Click += btnEdit_Click;
            tbLow.GotFocus += TxtNum_GotFocus;
            tbLow.LostFocus += TxtNum_LostFocus;
            tbLow.PreviewTouchUp += TxtNum_PreviewTouchUp;
            tbLow.PreviewMouseUp+= TxtNum_PreviewMouseUp;
            tbLow.KeyDown += txtNum_KeyDown;
            tbHigh.GotFocus += TxtNum_GotFocus;
            tbHigh.LostFocus += TxtNum_LostFocus;
            tbHigh.PreviewTouchUp += TxtNum_PreviewTouchUp;
            tbHigh.PreviewMouseUp += TxtNum_PreviewMouseUp;
            tbHigh.KeyDown += txtNum_KeyDown;
            _materialName = materialName;
            rMaterialName.Text = _materialName;
            rPipeDiameterName.Text = CalculteSatus.diameterData;
            rPipeLengthName.Text = CalculteSatus.lengthData.ToString();
        }

        /// <summary>
        /// Runs on every click inside a number box, not only the first one that gives it focus, so
        /// the system touch panel is closed each time.
        /// </summary>
        private void TxtNum_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            HideInputPanel();
        }

        private void TxtNum_PreviewTouchUp(object sender, TouchEventArgs e)
        {
            HideInputPanel();
        }

        /// <summary>
        /// Leaving a number box hides the in-page keypad by reusing the keypad's close handler;
        /// that handler does not use its arguments, so nulls are passed.
        /// </summary>
        private void TxtNum_LostFocus(object sender, RoutedEventArgs e)
        {
            BtnCloseKb_Click(null, null);
        }

        /// <summary>
        /// The 250-unit bottom margin pushes the content up so the keypad shown below it does not
        /// cover the boxes.
        /// </summary>
        private void TxtNum_GotFocus(object sender, RoutedEventArgs e)
        {
            bdrContent.Margin = new Thickness(0, 0, 0, 250);
            gridNumKeyboard.Visibility = Visibility.Visible;
            HideInputPanel();
        }
        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool PostMessage(IntPtr hWnd, int Msg, uint wParam, uint lParam);

        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "keybd_event", SetLastError = true)]
        public static extern void keybd_event(
          System.Windows.Forms.Keys bVk,//按键的虚拟键值
          byte bScan,// 扫描码 一般不用设置
          uint dwFlags,//选项标志：0：表示按下
          uint dwExtraInfo//一般不用设置
         );
        //关闭软键盘
        private const int WM_SYSCOMMAND = 0x0112;
        private const uint SC_CLOSE = 0xF060;
        /// <summary>
        /// Closes the Windows touch keyboard from a background thread. After a 500 ms pause it
        /// looks the window up by class name and posts a close system command. If no such window
        /// exists, it does nothing, so calling it repeatedly is harmless.
        /// </summary>
        private void HideInputPanel()
        {
            new Thread(() =>
            {
                //关闭软键盘
                Thread.Sleep(500);
                IntPtr ip = new IntPtr(0);
                ip = FindWindow("IPTip_Main_Window", null);
                if (ip == IntPtr.Zero)
                {
                    return;
                }
                //关闭软键盘
                PostMessage(ip, WM_SYSCOMMAND, SC_CLOSE, 0);
            })
            { IsBackground = true}.Start();
        }

        /// <summary>
        /// Undoes TxtNum_GotFocus: it clears the margin and hides the keypad.
        /// </summary>
        private void BtnCloseKb_Click(object sender, RoutedEventArgs e)
        {
            bdrContent.Margin = new Thickness(0, 0, 0, 0);
            gridNumKeyboard.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Goes back one step by placing a new length view, built with the same material name, in
        /// the main view's preposition host.
        /// </summary>
        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            PipeLengthEditView view = new PipeLengthEditView(_materialName);
            Global.GetMainView().bdrPreposition.Child = view;
        }


        /// <summary>
        /// Closes the view only when it is hosted directly in a Border; under any other parent it
        /// does nothing.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (this.Parent is Border)
            {
                (this.Parent as Border).Child = null;
            }
        }
        /// <summary>
        /// Saves the current segment and starts another one. Once two segments are stored it
        /// refuses, so the third and last segment can only be added through OK.
        /// </summary>
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            if (CalculteSatus.MaterialDatas.Count>=2)
            {
                new PopupWindow("最多输入三段管线", null).ShowDialog();
                return;
            }
            // int.Parse throws if the stored diameter text is not a whole number. A result of 0
            // from getVelo means no sound speed was found for this material and diameter.
            int soundSpeed = getVelo(CalculteSatus.MaterialData, int.Parse(CalculteSatus.diameterData));
            if (soundSpeed == 0)
            {
                new PopupWindow("该管径没有对应的声速！", "警告").ShowDialog();
                return;
            }
            PipeMaterialData materialData =new PipeMaterialData();
            materialData.Material = CalculteSatus.MaterialData;
            materialData.Diameter = CalculteSatus.diameterData;
            materialData.Length = CalculteSatus.lengthData;
            materialData.Soundspeed = soundSpeed;
            // The segment is appended to the shared list before navigating, so
            // SelectPipeMaterialView starts the next segment with this one kept.
            CalculteSatus.MaterialDatas.Add(materialData);
            SelectPipeMaterialView view = new SelectPipeMaterialView();
            Global.GetMainView().bdrPreposition.Child = view;
        }

        /// <summary>
        /// 数字键盘事件处理,0-9 删除 .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtNum_KeyDown(object sender, KeyEventArgs e)
        {
            //0-9
            if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key == Key.Decimal || (e.Key >= Key.D0 && e.Key <= Key.D9))
            {
                // Digits from both the top row and the numpad, plus the numpad decimal key, pass
                // through to the text box; every other key is swallowed.
                e.Handled = false;
                return;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Both boxes empty stores -1 for both limits. Otherwise both must be filled, valid and in
        /// range. Each failure shows a warning, clears both boxes and returns before any segment is
        /// stored.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (tbLow.Text == "" && tbHigh.Text == "")
            {
                CalculteSatus.cutFreLow = -1;
                CalculteSatus.cutFreHigh = -1;
            }
            else
            {
                if (tbLow.Text == "" || tbHigh.Text == "")
                {
                    new PopupWindow("请输入完整的干扰频段！", "警告").ShowDialog();
                    tbLow.Text = "";
                    tbHigh.Text = "";
                    return;
                }
                else if (!Regex.IsMatch(tbLow.Text, "^([1-9][0-9]*)$") || !Regex.IsMatch(tbHigh.Text, "^([1-9][0-9]*)$"))
                {
                    new PopupWindow("输入格式错误，请重新输入！", "警告").ShowDialog();
                    tbLow.Text = "";
                    tbHigh.Text = "";
                    return;
                }
                else
                {
                    int iLow = Convert.ToInt32(tbLow.Text);
                    int iHigh = Convert.ToInt32(tbHigh.Text);
                    // Both limits must lie in 100–3000 and low must be strictly below high. For
                    // example, 500/500 fails, and 500/501 is accepted.
                    if (iLow < 100 || iLow > 3000 || iHigh < 100 || iHigh > 3000 || iLow >= iHigh)
                    {
                        new PopupWindow("频段范围100-3000Hz，请重新输入！", "警告").ShowDialog();
                        tbLow.Text = "";
                        tbHigh.Text = "";
                        return;
                    }
                    else
                    {
                        CalculteSatus.cutFreLow = iLow;
                        CalculteSatus.cutFreHigh = iHigh;
                    }
                }
            }

            // Without an open serial port, the method returns before this segment is added, so the
            // list is unchanged.
            if (!CalculteSatus.msp.sp.IsOpen)
            {
                new PopupWindow("未插入串口！", "警告").ShowDialog();
                return;
            }
            int soundSpeed = getVelo(CalculteSatus.MaterialData, int.Parse(CalculteSatus.diameterData));
            if (soundSpeed == 0)
            {
                new PopupWindow("该管径没有对应的声速！", "警告").ShowDialog();
                return;
            }
            PipeMaterialData materialData = new PipeMaterialData();
            materialData.Material = CalculteSatus.MaterialData;
            materialData.Diameter = CalculteSatus.diameterData;
            materialData.Length = CalculteSatus.lengthData;
            materialData.Soundspeed = soundSpeed;
            CalculteSatus.MaterialDatas.Add(materialData);
            // Sums Length divided by Soundspeed over every stored segment, including the one just
            // added. A total of 0.5 or more is rejected and all segments are discarded.
            double lenthSpeed = 0;
            foreach(var item in CalculteSatus.MaterialDatas)
            {
                lenthSpeed += item.Length/item.Soundspeed;
            }
            if (lenthSpeed >=0.5)
            {
                new PopupWindow("超出有效距离！", "警告").ShowDialog();
                CalculteSatus.MaterialDatas.Clear();
            }
            else
            {
                // Once collection is flagged, the stored device data is cleared before the
                // calculation thread starts, so that thread begins with an empty map.
                CalculteSatus.msp.timer.Stop();//开启定位时进制定时器时间这里要停止，不然开启定位后1s回定时器就会修改为false
                CalculteSatus.msp.collectData = true;
                LogHelper.Info("定位计算前数据清除！！！");
                CorrelatorDataSaveThread.devDataValueMap.Clear();//设备数据
                new Thread(execute)
                { IsBackground = true }.Start();
                // The report folder is named from CorrelatorDataSaveThread.Date and Pipe under
                // data\locate, and is created only if it is missing.
                string dirpath = AppDomain.CurrentDomain.BaseDirectory + "\\data\\locate\\测试报告" + CorrelatorDataSaveThread.Date + "." + CorrelatorDataSaveThread.Pipe;
                if (!Directory.Exists(dirpath))
                {
                    Directory.CreateDirectory(dirpath);
                }
            }


            // The view closes whether the run started or the distance was rejected.
            if (this.Parent is Border)
            {
                (this.Parent as Border).Child = null;
            }
        }

        /// <summary>
        /// Entry point of the background calculation thread; it runs CalculteThread.exe to
        /// completion on that thread.
        /// </summary>
        private void execute()
        {
            CalculteThread threadCalculte = new CalculteThread();
            threadCalculte.exe();
        }

        private void BtnNum_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                System.Windows.Forms.Keys key = System.Windows.Forms.Keys.Back;
                // Any button whose content is not a digit or "." sends Backspace, so the keypad's
                // delete button needs no case of its own.
                switch (btn.Content.ToString())
                {
                    case "0": key = System.Windows.Forms.Keys.NumPad0; break;
                    case "1": key = System.Windows.Forms.Keys.NumPad1; break;
                    case "2": key = System.Windows.Forms.Keys.NumPad2; break;
                    case "3": key = System.Windows.Forms.Keys.NumPad3; break;
                    case "4": key = System.Windows.Forms.Keys.NumPad4; break;
                    case "5": key = System.Windows.Forms.Keys.NumPad5; break;
                    case "6": key = System.Windows.Forms.Keys.NumPad6; break;
                    case "7": key = System.Windows.Forms.Keys.NumPad7; break;
                    case "8": key = System.Windows.Forms.Keys.NumPad8; break;
                    case "9": key = System.Windows.Forms.Keys.NumPad9; break;
                    case ".": key = System.Windows.Forms.Keys.Decimal; break;
                }
                // The key is pressed and released in whichever control has focus. The keypad
                // buttons are not focusable, so that stays the text box being edited.
                keybd_event(key, 0, 0, 0);
                // Flag 2 sends the key release that matches the press above.
                keybd_event(key, 0, 2, 0);
            }
        }

        /// <summary>
        /// Moving focus to the return button for a moment takes it away from a number box, which
        /// fires TxtNum_LostFocus and hides the keypad. The button is focusable only for that call.
        /// </summary>
        private void Grid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            btnReturn.Focusable = true;
            btnReturn.Focus();
            btnReturn.Focusable = false;
        }

        /// <summary>
        /// Finds the sound speed for a material and diameter, returning 0 when none applies.
        /// Built-in materials are checked first, and config.json is read only when the name is not
        /// in the built-in map.
        /// </summary>
        private int getVelo(string material, int diamData)
        {
            int soundSpeed = 0;
            // The map is rebuilt on each lookup through initMaterialVeloMaps before the
            // ContainsKey check.
            CorrelatorDataSaveThread.initMaterialVeloMaps();

            if (CorrelatorDataSaveThread.materialVeloMaps.ContainsKey(material))
            {
                foreach (MaterialVelo materialVelo in CorrelatorDataSaveThread.materialVeloMaps[material])
                {
                    // Built-in ranges include both ends, and a HighDiameter of -1 means no upper
                    // limit. The first match wins, and its bounds are also stored in
                    // CalculteSatus.
                    if (materialVelo.LowDiameter <= diamData)
                    {
                        if (materialVelo.HighDiameter >= diamData || materialVelo.HighDiameter == -1)
                        {
                            CalculteSatus.lowDiameter = materialVelo.LowDiameter;
                            CalculteSatus.highDiameter = materialVelo.HighDiameter;
                            return materialVelo.Velo;
                        }
                    }
                }
            }
            else
            {
                // 读取自定义声速
                JObject jConfig = JObject.Parse(File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "config.json", Encoding.UTF8));
                // Each custom entry has a name, a list of "low-high" or "low" range strings, and a
                // speed array matched to the ranges by position.
                foreach (var item in jConfig["CustomMaterial"])
                {
                    if (material == item["name"].ToString())
                    {
                        int speedIndex = 0;
                        foreach (var range in item["range"])
                        {
                            string[] arrStr = range.ToString().Split('-');
                            int lower = Int32.Parse(arrStr[0]);
                            // A range with no upper part, such as "300", gets -1, meaning no upper
                            // limit.
                            int upper = arrStr.Length == 2 ? Int32.Parse(arrStr[1]) : -1;
                            // Custom bounds exclude both ends. For example, with range "100-200",
                            // diameter 150 matches, but 100 or 200 does not, and the loop goes on
                            // to the next range.
                            if (lower < diamData)
                            {
                                if (upper > diamData || upper == -1)
                                {
                                    // speedIndex counts every range already checked, so the speed
                                    // taken is the one at the same position as the matching range.
                                    return Int32.Parse(item["speed"][speedIndex].ToString());
                                }
                            }
                            speedIndex++;
                        }
                    }
                }
            }
            return soundSpeed;
        }
    }
}
