/*
 * Lets the user set a low and a high filter bound through an on-screen numeric keypad or by
 * dragging the edges of a marker over two charts, then starts a background calculation and waits
 * for it to finish. All values live on the FilterViewModel singleton, which is also the view's
 * DataContext. The Loaded handler seeds the bounds and limits, and the keypad's confirm key and
 * the drag handlers validate new values and write them back. Digit buttons inject real key presses
 * into whichever TextBox has focus, and focus changes show or hide the keypad and close the system
 * touch keyboard. The OK button runs the calculation on a worker thread and polls shared
 * completion flags from a UI timer before it shows the filter lines.
 */
using PipeGallery.Correlator;
using PipeGallery.Manage;
using PipeGallery.ViewModel;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Keys = System.Windows.Forms.Keys;

namespace PipeGallery.View
{
    /// <summary>
    /// FilterView.xaml 的交互逻辑
    /// </summary>
    public partial class FilterView : UserControl
    {
        /// <summary>
        /// True only from a mouse down on one of the marker's edges until the next button release
        /// or mouse leave; both canvases share this field, MoveType and _lastPoint.
        /// </summary>
        private bool _isDown;
        private Point _startPoint;
        /// <summary>
        /// Selects the edge a drag moves: 0 is the left (low) edge and 2 is the right (high) edge;
        /// the starting 1 matches neither branch in the move handler, and a press that misses both
        /// edges keeps the previous value but leaves _isDown false.
        /// </summary>
        private int MoveType = 1;
        /// <summary>
        /// Pointer X at the last processed move; each move applies only the distance travelled
        /// since this point.
        /// </summary>
        private Point _lastPoint;

        /// <summary>
        /// Win32 call that synthesizes a keyboard event for a virtual key; dwFlags 0 is a press and
        /// 2 (KEYEVENTF_KEYUP) is a release.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern void keybd_event(Keys bVk, byte bScan, uint dwFlags, uint dwExtraInfo);

        /// <summary>
        /// Three overloads of the Win32 PostMessage that differ only in parameter types;
        /// HideInputPanel's call, with an int message, a uint command and the literal 0, binds to
        /// the int/uint/uint overload.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool PostMessage(IntPtr hWnd, int Msg, uint wParam, uint lParam);
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Searches top-level windows by class name only and returns IntPtr.Zero when none matches.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);


        /// <summary>
        /// WM_SYSCOMMAND with SC_CLOSE asks a window to close as if Close had been chosen from its
        /// system menu.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x112;
        private const uint SC_CLOSE = 0xF060;
        public FilterView()
        {
            InitializeComponent();
            // The view uses the shared singleton, the same object every handler below reads and
            // writes.
            DataContext = FilterViewModel.Instance;


            this.Loaded += FilterView_Loaded;
            btnReturn.Click += btnReturn_Click;
            // The blue and red canvases get the same four handlers and share one drag state, and
            // both hit-test against bdrBlue's position, so one pair of HighValue and LowValue
            // drives both charts.
            cvsMouseMoveBlue.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(cvsMouseMove_PreviewMouseDown);
            cvsMouseMoveBlue.PreviewMouseMove += new MouseEventHandler(cvsMouseMove_PreviewMouseMove);
            cvsMouseMoveBlue.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(cvsMouseMove_PreviewMouseUp);
            cvsMouseMoveBlue.MouseLeave += cvsMouseMove_MouseLeave;

            cvsMouseMoveRed.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(cvsMouseMove_PreviewMouseDown);
            cvsMouseMoveRed.PreviewMouseMove += new MouseEventHandler(cvsMouseMove_PreviewMouseMove);
            cvsMouseMoveRed.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(cvsMouseMove_PreviewMouseUp);
            cvsMouseMoveRed.MouseLeave += cvsMouseMove_MouseLeave;

            btnNum.Click += BtnNum_Click;
            btnCloseKb.Click += BtnCloseKb_Click;
            // Both bound TextBoxes share the focus handlers: gaining focus opens the keypad and
            // losing it hides the keypad.
            tbLow.GotFocus += TxtNum_GotFocus;
            tbLow.LostFocus += TxtNum_LostFocus;
            tbHigh.GotFocus += TxtNum_GotFocus;
            tbHigh.LostFocus += TxtNum_LostFocus;

            btnOK.Click += btnOK_Click;
        }


        /// <summary>
        /// 数字键盘点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNum_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            if (btn != null)
            {
                // Keys.Back is the fallback, so any button whose content is neither a digit nor
                // the confirm label sends a backspace.
                Keys bVk = Keys.Back;
                switch (btn.Content.ToString())
                {
                    case "0":
                        bVk = Keys.NumPad0;
                        break;
                    case "1":
                        bVk = Keys.NumPad1;
                        break;
                    case "2":
                        bVk = Keys.NumPad2;
                        break;
                    case "3":
                        bVk = Keys.NumPad3;
                        break;
                    case "4":
                        bVk = Keys.NumPad4;
                        break;
                    case "5":
                        bVk = Keys.NumPad5;
                        break;
                    case "6":
                        bVk = Keys.NumPad6;
                        break;
                    case "7":
                        bVk = Keys.NumPad7;
                        break;
                    case "8":
                        bVk = Keys.NumPad8;
                        break;
                    case "9":
                        bVk = Keys.NumPad9;
                        break;
                    // The confirm key validates only the TextBox that has focus, and it returns
                    // without changing anything when neither has focus. After "Hz" is removed, the
                    // text must parse and lie within MinValue..MaxValue inclusive.
                    case "确定":
                        double cnt;
                        //滤波下限值输入
                        if (tbLow.IsFocused)
                        {
                            // Text that is empty or not a number after removing "Hz" counts as a
                            // wrong value.
                            if (!Double.TryParse(tbLow.Text.Replace("Hz", ""), out cnt) || cnt > FilterViewModel.Instance.MaxValue || cnt < FilterViewModel.Instance.MinValue)
                            {
                                // ShowDialog blocks until the user closes the popup, and only then
                                // is the stored value restored.
                                new PopupWindow("输入的值有误，请重新输入", null) { Owner = Application.Current.MainWindow }.ShowDialog();
                                // Writing MinValue first and the saved value second makes the
                                // property change twice, so the TextBox is refreshed from the
                                // stored value instead of keeping the rejected text.
                                cnt = FilterViewModel.Instance.LowValue;
                                //通知下限Textbox更新
                                FilterViewModel.Instance.LowValue = FilterViewModel.Instance.MinValue;
                                FilterViewModel.Instance.LowValue = cnt;
                                return;
                            }
                            else
                            {
                                //判断上下限差值
                                if (FilterViewModel.Instance.HighValue <= cnt + 100)
                                {
                                    new PopupWindow("输入的值有误，请重新输入", null) { Owner = Application.Current.MainWindow }.ShowDialog();
                                    cnt = FilterViewModel.Instance.LowValue;
                                    //通知下限Textbox更新
                                    FilterViewModel.Instance.LowValue = FilterViewModel.Instance.MinValue;
                                    FilterViewModel.Instance.LowValue = cnt;
                                    return;
                                }
                                else
                                {
                                    FilterViewModel.Instance.LowValue = cnt;
                                }
                            }
                        }

                        //滤波上限值输入
                        if (tbHigh.IsFocused)
                        {
                            if (!Double.TryParse(tbHigh.Text.Replace("Hz", ""), out cnt) || cnt > FilterViewModel.Instance.MaxValue || cnt < FilterViewModel.Instance.MinValue)
                            {
                                new PopupWindow("输入的值有误，请重新输入", null) { Owner = Application.Current.MainWindow }.ShowDialog();
                                cnt = FilterViewModel.Instance.HighValue;
                                //通知上限Textbox更新
                                FilterViewModel.Instance.HighValue = FilterViewModel.Instance.MaxValue;
                                FilterViewModel.Instance.HighValue = cnt;
                                return;
                            }
                            else
                            {
                                //判断上下限差值
                                if (FilterViewModel.Instance.LowValue + 100 > cnt)
                                {
                                    new PopupWindow("输入的值有误，请重新输入", null) { Owner = Application.Current.MainWindow }.ShowDialog();
                                    cnt = FilterViewModel.Instance.HighValue;
                                    //通知上限Textbox更新
                                    FilterViewModel.Instance.HighValue = FilterViewModel.Instance.MaxValue;
                                    FilterViewModel.Instance.HighValue = cnt;
                                    return;
                                }
                                else
                                {
                                    FilterViewModel.Instance.HighValue = cnt;
                                }
                            }

                        }
                        // Confirm never reaches keybd_event.
                        return;
                }
                // The digit buttons are not focusable, so the TextBox keeps focus and receives
                // this key, pressed and released.
                keybd_event(bVk, 0, 0, 0);
                keybd_event(bVk, 0, 2, 0);
            }

        }

        /// <summary>
        /// 控件失去焦点，自动隐藏数字键盘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtNum_LostFocus(object sender, RoutedEventArgs e)
        {
            BtnCloseKb_Click(null, null);
        }

        /// <summary>
        /// 控件获得焦点，自动弹出数字键盘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtNum_GotFocus(object sender, RoutedEventArgs e)
        {
            // The keypad stays visible until the TextBox loses focus or the close button is
            // pressed.
            gridNumKeyboard.Visibility = Visibility.Visible;

            //防止数字控件获得触控焦点后，系统键盘也弹出的问题
            Thread thread = new Thread(() =>
            {
                // The half-second wait gives the system touch keyboard time to appear before it is
                // closed, and the background flag keeps this thread from holding the process open.
                Thread.Sleep(500);
                // HideInputPanel touches no WPF object, so it can run on this worker thread.
                HideInputPanel();
            })
            {
                IsBackground = true
            };
            thread.Start();
        }

        /// <summary>
        /// 数字键盘关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCloseKb_Click(object sender, RoutedEventArgs e)
        {
            gridNumKeyboard.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 关闭系统键盘
        /// </summary>
        public static void HideInputPanel()
        {
            var hInputWnd = new IntPtr();
            // The touch keyboard's top-level window is located by its class name; if it is not
            // open, nothing is sent.
            hInputWnd = FindWindow("IPTip_Main_Window", null);
            if (hInputWnd == IntPtr.Zero)
            {
                return;
            }

            // PostMessage queues the close request and returns without waiting for the window to
            // handle it.
            PostMessage(hInputWnd, WM_SYSCOMMAND, SC_CLOSE, 0);
        }

        #region 事件处理程序

        /// <summary>
        /// 标尺初始化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterView_Loaded(object sender, RoutedEventArgs e)
        {
            // Each load resets the bounds to 100..600 and the limits to 20..3000, so any earlier
            // entry is discarded.
            FilterViewModel.Instance.HighValue = 600;
            FilterViewModel.Instance.LowValue = 100;
            FilterViewModel.Instance.MaxValue = 3000;
            FilterViewModel.Instance.MinValue = 20;
            // Copies the current transmitter signal intensities from the home page model into this
            // view's model.
            FilterViewModel.Instance.SensorASignalIntensity = HomePageViewModel.Instance.TransmitterASignalIntensity;
            FilterViewModel.Instance.SensorBSignalIntensity = HomePageViewModel.Instance.TransmitterBSignalIntensity;

            // Sets up each chart from its coordinate canvas and chart container.
            DataFactory.InitalFilterBlueData(canvasCoordinatesBlue, gridChartContainerBlue);
            DataFactory.InitalFilterRedData(canvasCoordinatesRed, gridChartContainerRed);
        }
        

        private void getFreWave()
        {
            // exe1 runs synchronously on the calling thread, which btnOK_Click makes a background
            // thread; btnOK_Click learns that the work is done from the CalculteSatus flags, not
            // from this method returning.
            CalculteThread calculte = new CalculteThread();
            calculte.exe1();
        }

        /// <summary>
        /// 返回按钮事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            // Navigation replaces the hosting Border's child with a new HomePageView, and if the
            // parent is not a Border the click does nothing.
            if (Parent is Border border)
            {
                var view = new HomePageView();
                border.Child = view;
            }
        }

        /// <summary>
        /// The notice window from the latest OK press; it stays null until the first press.
        /// </summary>
        PopupBlankWindow popupBlankWindow;
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // A press while the notice of the previous one is still open changes nothing.
            if (popupBlankWindow != null && popupBlankWindow.IsVisible)
            {
                return;
            }
            //计算
            Thread thread = new Thread(getFreWave)
            {
                IsBackground = true
            };
            thread.Start();

            // Show rather than ShowDialog lets the UI thread keep running, so the timer below can
            // tick.
            popupBlankWindow = new PopupBlankWindow("干扰频段正在采集中，请稍等。。。", null);
            popupBlankWindow.Show();

            // Each press creates its own timer, which ticks on the UI thread, so its handler can
            // close the popup and set view model properties directly.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(2);
            timer.Tick += (p, o) =>
            {
                // Both flags must be set, and with a 2-second interval the popup can stay up to
                // about 2 seconds after both are set. If they never both become true, the timer
                // keeps ticking and the popup stays open, which also blocks further OK presses.
                if (CalculteSatus.isRedCollectComplete == true && CalculteSatus.isBlueCollectComplete == true)
                {
                    // Clearing the flags makes the next OK press wait for fresh results.
                    CalculteSatus.isRedCollectComplete = false;
                    CalculteSatus.isBlueCollectComplete = false;
                    popupBlankWindow.Close();
                    timer.Stop();
                    //显示滤波标尺
                    FilterViewModel.Instance.LineRedVisibility = "Visible";
                    FilterViewModel.Instance.LineBlueVisibility = "Visible";
                }
            };
            timer.Start();
        }

        /// <summary>
        /// 拖动标尺进程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cvsMouseMove_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is Canvas cvs)
            {
                //记录起始点
                _lastPoint = e.GetPosition(cvs);
                _startPoint = e.GetPosition(cvs);
                // Each edge of bdrBlue has a grab zone from 15 px outside to 30 px inside, with
                // exclusive limits. With Left 100 and Width 200, the left edge grabs X from 85 to
                // 130 and the right edge grabs X from 270 to 315. The left test runs first, so it
                // wins where the zones overlap.
                var left = Canvas.GetLeft(bdrBlue);
                //判断鼠标落下时是否位于矩形框左右框范围之内
                if (_startPoint.X < left + 30 && _startPoint.X > left - 15)
                {//左边标记
                    MoveType = 0;
                    _isDown = true;
                    return;
                }
                if (_startPoint.X < left + bdrBlue.Width + 15 && _startPoint.X > left + bdrBlue.Width - 30)
                {//右边标记
                    MoveType = 2;
                    _isDown = true;
                }

            }
        }

        private void cvsMouseMove_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (sender is Canvas cvs)
            {
                var currentPoint = e.GetPosition(cvs);
                if (_isDown)
                {
                    var left = Canvas.GetLeft(bdrBlue);
                    // This handler never sets bdrBlue's position: left is read again on every move
                    // and shifted by the pointer's change since the last move.
                    left = currentPoint.X - _lastPoint.X + left;

                    //根据比例变换color的rt
                    //矩形框的真实值
                    var allnum = FilterViewModel.Instance.MaxValue - FilterViewModel.Instance.MinValue;
                    //矩形框的虚拟值                      
                    var xvalue = gridContainerBlue.ActualWidth;
                    //当前的high·low值
                    double w, h;
                    w = FilterViewModel.Instance.HighValue;
                    h = FilterViewModel.Instance.LowValue;

                    // Only the dragged edge is recomputed, and the other edge keeps its current
                    // value.
                    if (MoveType == 2)
                    {//拖动右边标尺计算方式
                        w = allnum * (left + bdrBlue.Width) / xvalue + FilterViewModel.Instance.MinValue;
                    }
                    if (MoveType == 0)
                    {
                        h = allnum * left / xvalue + FilterViewModel.Instance.MinValue;
                    }


                    #region 数据的正确性判断
                    // Clamping covers only the outward sides: w is capped at MaxValue and h is
                    // raised to MinValue. The gap check below limits inward moves.
                    if (w > FilterViewModel.Instance.MaxValue)
                    {
                        w = FilterViewModel.Instance.MaxValue;
                    }
                    if (h < FilterViewModel.Instance.MinValue)
                    {
                        h = FilterViewModel.Instance.MinValue;
                    }
                    #endregion

                    // The bounds must stay at least 200 apart, otherwise the whole move is
                    // dropped.
                    if (w - h >= 200)
                    {
                        FilterViewModel.Instance.HighValue = w;
                        FilterViewModel.Instance.LowValue = h;
                    }

                    // _lastPoint advances even when a move is dropped, so the pointer travel of a
                    // rejected move is never applied later.
                    _lastPoint.X = currentPoint.X;

                }
            }
        }

        private void cvsMouseMove_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the button ends the drag, and a new drag needs a fresh press on an edge.
            _isDown = false;
        }

        /// <summary>
        /// Leaving the canvas also ends the drag, even while the button is still held.
        /// </summary>
        private void cvsMouseMove_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            _isDown = false;
        }

        #endregion

        /// <summary>
        /// The keypad buttons are not focusable, so a tap outside the keypad moves focus to
        /// btnReturn. That fires LostFocus on the TextBox, which hides the keypad.
        /// </summary>
        private void Grid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            //如果焦点位于数字键盘的TextBox控件，需要把焦点位置从TaxtBox转移到按钮控件
            btnReturn.Focus();
        }
    }


}
