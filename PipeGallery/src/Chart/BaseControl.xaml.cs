using PipeGallery.Manage;
using PipeGallery.Model;
using System.Windows;
using System.Windows.Controls;

namespace PipeGallery.Chart
{
    /// <summary>
    /// BaseControl.xaml 的交互逻辑
    /// </summary>
    public partial class BaseControl : UserControl
    {
        /// <summary>
        /// 图表数据ID（DataFactory.ChartBaseDictionary的键）
        /// </summary>
        private string _id = string.Empty;

        private CoordinatesInfoType _coordinates;

        public BaseControl(string id, CoordinatesInfoType coordinates)
        {
            InitializeComponent();

            _id = id;
            _coordinates = coordinates;
            this.Loaded += new RoutedEventHandler(BaseControl_Loaded);
        }

        /// <summary>
        /// The series reads the canvas size when it draws, so it is drawn once the control has
        /// been laid out.
        /// </summary>
        private void BaseControl_Loaded(object sender, RoutedEventArgs e)
        {
            ChartBase chartBase = (ChartBase)DataFactory.GetShowData(_id);
            chartBase.DrawGeometricFigure(canvasChart, _coordinates.YMaxValue, _coordinates.YMinValue, _coordinates);
        }
    }
}
