/*
 * Listening screen that binds the shared AuditionViewModel, prepares wave output and, if the
 * serial port is open, sends the correlator listen command; otherwise it warns the user. Chart
 * setup waits for the Loaded event. The sound button flips the shared isSound flag, and leaving
 * stops playback before the home page is shown.
 */
using PipeGallery.Correlator;
using PipeGallery.Manage;
using PipeGallery.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace PipeGallery.View
{
    /// <summary>
    /// AuditionView.xaml 的交互逻辑
    /// </summary>
    public partial class AuditionView : UserControl
    {
        public AuditionView()
        {
            InitializeComponent();

            this.DataContext = AuditionViewModel.Instance;
            this.Loaded += new RoutedEventHandler(AuditionView_Loaded);
            btnReturn.Click += new RoutedEventHandler(btnReturn_Click);
            btnSound.Click += new RoutedEventHandler(btnSound_Click);
            // The label names what the next click does: with sound on it offers to turn it off.
            btnSound.Content = CorrelatorDataSaveThread.isSound ? "关闭声音" : "打开声音";

            // The player is ready before the sensors are asked to send listen data.
            PlayWav.getInstance().initWaveOut();
            // With no open port the view still opens, but no listen command is sent.
            if (CalculteSatus.msp.sp.IsOpen)
            {
                SenderClass.sendCorrelatorListenCmd(CalculteSatus.msp.sp);
            }
            else
            {
                new PopupWindow("未插入串口！", "警告").ShowDialog();
            }
        }

        private void AuditionView_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs once the control has loaded, after the constructor has prepared playback and
            // sent the command.
            DataFactory.InitalAuditionData(canvasCoordinates, gridChartContainer);
        }

        /// <summary>
        /// ListenTagHandler passes listen data to the player only while isSound is set.
        /// </summary>
        private void btnSound_Click(object sender, RoutedEventArgs e)
        {
            CorrelatorDataSaveThread.isSound = !CorrelatorDataSaveThread.isSound;
            btnSound.Content = CorrelatorDataSaveThread.isSound ? "关闭声音" : "打开声音";
        }

        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            // Stopping first keeps playback from going on after the view is left.
            PlayWav.getInstance().Stop();
            HomePageView homePageView = new HomePageView();
            Global.GetMainView().bdrMain.Child = homePageView;
        }
    }
}
