using System.Windows;
using System.Windows.Controls;
using PipeGallery.Correlator;
using PipeGallery.Manage;
using PipeGallery.Model;
using PipeGallery.ViewModel;

namespace PipeGallery.View
{
    /// <summary>
    /// SelectRangingPipeMaterialView.xaml 的交互逻辑
    /// </summary>
    public partial class SelectRangingPipeMaterialView : UserControl
    {
        public SelectRangingPipeMaterialView()
        {
            InitializeComponent();

            // The same list as the locating run: the built-in materials and the three custom ones
            // from config.json.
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
        /// Every material, built-in or custom, takes a typed diameter for ranging.
        /// </summary>
        private void rb_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb == null)
                return;

            PipeMaterialInfo info = rb.DataContext as PipeMaterialInfo;
            CalculteSatus.MaterialData = info.Name;
            Global.GetMainView().bdrPreposition.Child = new RangingPipeDiameterEditView(info.Name);
        }
    }
}
