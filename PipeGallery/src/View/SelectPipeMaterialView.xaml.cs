using System.Windows;
using System.Windows.Controls;
using PipeGallery.Correlator;
using PipeGallery.Manage;
using PipeGallery.Model;
using PipeGallery.ViewModel;

namespace PipeGallery.View
{
    /// <summary>
    /// SelectPipeMaterialView.xaml 的交互逻辑
    /// </summary>
    public partial class SelectPipeMaterialView : UserControl
    {
        public SelectPipeMaterialView()
        {
            InitializeComponent();

            // The 13 built-in materials come with the instance; the three custom ones are reread
            // from config.json each time, so renamed entries show.
            SelectPipeMaterialViewModel.Instance.InitData();
            DataFactory.InitalCustomizedPipeMaterialData();
            DataContext = SelectPipeMaterialViewModel.Instance;

            btnClose.Click += new RoutedEventHandler(btnClose_Click);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Global.GetMainView().bdrPreposition.Child = null;
        }

        /// <summary>
        /// Only custom materials have IsEnabled set: they take a typed diameter, the built-in ones
        /// a range from their sound-speed table.
        /// </summary>
        private void rb_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb == null)
                return;

            PipeMaterialInfo info = rb.DataContext as PipeMaterialInfo;
            CalculteSatus.MaterialData = info.Name;
            if (info.IsEnabled)
            {
                Global.GetMainView().bdrPreposition.Child = new PipeDiameterEditView(info.Name);
            }
            else
            {
                Global.GetMainView().bdrPreposition.Child = new SelectPipeRangeView(info.Name);
            }
        }

        /// <summary>
        /// The sound-speed table fills the main area; its return button brings this view back.
        /// </summary>
        private void btnSoundSpeed_Click(object sender, RoutedEventArgs e)
        {
            PipeMaterialInfo info = (sender as Button).DataContext as PipeMaterialInfo;
            Global.GetMainView().bdrMain.Child = new SoundSpeedView(info.ID);
            Global.GetMainView().bdrPreposition.Child = null;
        }
    }
}
