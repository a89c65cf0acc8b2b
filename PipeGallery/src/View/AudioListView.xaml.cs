/*
 * Lists either the saved audio files or the snapshots and lets the user re-sort the list or open a
 * file. The constructor loads the folder through DataFactory, binds the shared AudioListViewModel,
 * and checks the radio button that matches its OrderField, so the sort chosen on an earlier visit
 * is shown again. Order_Click writes the checked field back and rebuilds ShowFileInfos in the
 * chosen direction.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PipeGallery.Manage;
using PipeGallery.ViewModel;

namespace PipeGallery.View
{
    /// <summary>
    /// AudioListView.xaml 的交互逻辑
    /// </summary>
    public partial class AudioListView : UserControl
    {
        /// <summary>
        /// isCalculate true lists the snapshots, false the saved audio.
        /// </summary>
        public AudioListView(bool isCalculate)
        {
            InitializeComponent();

            // Reads the folder and shows it in ascending order of the field last chosen.
            DataFactory.InitalAudioListData(isCalculate ? "snapshot" : "audio");
            DataContext = AudioListViewModel.Instance;
            txtTitle.Text = isCalculate ? "快照" : "音频";
            // Only one of the three buttons can end up checked because OrderField holds one value;
            // any other enum value leaves all three unchecked.
            rbFileName.IsChecked = AudioListViewModel.Instance.OrderField == OrderField.FileName;
            rbCreationTimeUtc.IsChecked = AudioListViewModel.Instance.OrderField == OrderField.CreationTimeUtc;
            rbFileSize.IsChecked = AudioListViewModel.Instance.OrderField == OrderField.FileSize;

            btnReturn.Click += new RoutedEventHandler(btnReturn_Click);
            lvFile.MouseDoubleClick += new MouseButtonEventHandler(lvFile_MouseDoubleClick);
        }

        private void Order_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so comparing with true treats null as unchecked; if no
            // button is checked, OrderField keeps its value and only the direction can change.
            if (rbFileName.IsChecked == true)
            {
                AudioListViewModel.Instance.OrderField = OrderField.FileName;
            }
            else if (rbFileSize.IsChecked == true)
            {
                AudioListViewModel.Instance.OrderField = OrderField.FileSize;
            }
            else if (rbCreationTimeUtc.IsChecked == true)
            {
                AudioListViewModel.Instance.OrderField = OrderField.CreationTimeUtc;
            }
            // The direction is read from the checkbox on every click, ascending when it is
            // unchecked or null.
            AudioListViewModel.Instance.RefreshShowFileInfos(cbDescending.IsChecked == true);
        }

        /// <summary>
        /// Opens the file with the program Windows associates with it.
        /// </summary>
        private void lvFile_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Model.FileInfo info = lvFile.SelectedItem as Model.FileInfo;
            // Without a selected FileInfo there is no path to open, so nothing happens.
            if (info == null)
                return;

            // UseShellExecute must be true for a non-executable path such as an audio file to be
            // handed to the shell.
            Process.Start(new ProcessStartInfo(info.FullPath) { UseShellExecute = true });
        }

        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            // A new home page replaces this view as the main border's child.
            HomePageView homePageView = new HomePageView();
            Global.GetMainView().bdrMain.Child = homePageView;
        }
    }
}
