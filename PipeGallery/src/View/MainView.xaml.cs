/*
 * Code-behind for the shell view that other views swap content into through its bdrMain and
 * bdrPreposition borders. On load it places a StartView in bdrPreposition, passing it bdrMain, and
 * starts a background thread that keeps the serial link open. That thread creates the shared
 * CalculteSatus.msp object, which the home page later uses to switch data collection off.
 */
using PipeGallery.Correlator;
using PipeGallery.ViewModel;
using System;
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using static System.Windows.Threading.DispatcherTimer;

namespace PipeGallery.View
{
    /// <summary>
    /// MainView.xaml 的交互逻辑
    /// </summary>
    public partial class MainView : UserControl
    {
        public MainView()
        {
            InitializeComponent();

            this.DataContext = MainViewModel.Instance;
            this.Loaded += new RoutedEventHandler(MainView_Loaded);
        }

        private void MainView_Loaded(object sender, RoutedEventArgs e)
        {
            StartView sv = new StartView(bdrMain);
            bdrPreposition.Child = sv;
            // Background thread, so the endless monitor loop does not keep the process alive on
            // exit.
            Thread t = new Thread(new ThreadStart(monitor));
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// Every 5 s it rescans the port names and opens COM3 (230400 baud, 8 data bits, 1 stop
        /// bit) if it is not open. Any exception shows a message that blocks this thread until
        /// dismissed, then scanning resumes after the same 5 s wait.
        /// </summary>
        private void monitor()
        {
            // The port list is read once here and refreshed after each wait.
            string[] Ports = SerialPort.GetPortNames();
            CalculteSatus.msp = new ManipulateSerialPort();
            while (true)
            {
                try
                {
                    // The inner loop only ends through an exception; the outer loop then restarts
                    // it after the error pause.
                    while (true)
                    {
                        foreach (var name in Ports)
                        {
                            // Only COM3 is used, and while it is open nothing is reconfigured, so
                            // each pass just sleeps.
                            if (name == "COM3" && CalculteSatus.msp.sp.IsOpen == false)
                            {
                                CalculteSatus.msp.sp.PortName = name;
                                CalculteSatus.msp.sp.BaudRate = 230400;
                                CalculteSatus.msp.sp.DataBits = 8;
                                CalculteSatus.msp.sp.StopBits = StopBits.One;
                                CalculteSatus.msp.sp.Open();
                                CalculteSatus.msp.showSignal();
                                break;
                            }
                        }
                        System.Threading.Thread.Sleep(5000);
                        Ports = SerialPort.GetPortNames();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("读取串口信息出错：" + ex.Message, "提示");
                    System.Threading.Thread.Sleep(5000);
                    Ports = SerialPort.GetPortNames();
                }
            }
        }

    }
}
