/*
 * Shows the pipe ranges for one material and turns a double-clicked range into diameter bounds
 * before moving on. The constructor copies Correlator.CalculteSatus.MaterialData into the view
 * model, runs its setup calls and binds to SelectPipeRangeViewModel.Instance. The double-click
 * handler writes diameterData, lowDiameter and highDiameter into Correlator.CalculteSatus, then
 * puts a PipeLengthEditView into the same parent Border.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using PipeGallery.Model;
using PipeGallery.View;

namespace PipeGallery.View
{
    /// <summary>
    /// SelectPipeRangeView.xaml 的交互逻辑
    /// </summary>
    public partial class SelectPipeRangeView : UserControl
    {
        private string _materialName = string.Empty;

        public SelectPipeRangeView(string materialName)
        {
            InitializeComponent();

            ViewModel.SelectPipeRangeViewModel.PipeMaterialName = Correlator.CalculteSatus.MaterialData;
            Correlator.CorrelatorDataSaveThread.initMaterialVeloMaps();
            ViewModel.SelectPipeRangeViewModel.Instance.InitData();
            Manage.DataFactory.InitalPipeRangeData(materialName);

            DataContext = ViewModel.SelectPipeRangeViewModel.Instance;

            btnReturn.Click += new RoutedEventHandler(btnReturn_Click);

            _materialName = materialName;
            rMaterialName.Text = _materialName;
        }

        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            SelectPipeMaterialView view = new SelectPipeMaterialView();
            Manage.Global.GetMainView().bdrPreposition.Child = view;
        }

        private void rb_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb == null)
                return;

            // Navigation needs the parent Border; without one the double-click does nothing.
            Border bdrMain = this.Parent as Border;
            if (bdrMain == null)
                return;

            Model.PipeRangeInfo info = rb.DataContext as Model.PipeRangeInfo;
            // Keeps the text before the first '-' or '+': "50-100mm" gives "50" and "300+mm" gives
            // "300".
            Correlator.CalculteSatus.diameterData = info.Range.Split('-', '+')[0];

            string str = info.Range;
            // Strips the unit so only digits and '-' remain: "50-100mm" becomes "50-100" and
            // "300+mm" becomes "300".
            if (str.IndexOf("+") == -1)
            {
                str = str.Remove(str.IndexOf("mm"));
            }
            else
            {
                str = str.Remove(str.IndexOf("+mm"));
            }
            string[] parametersList = str.Split('-');
            Correlator.CalculteSatus.lowDiameter = int.Parse(parametersList[0]);
            // An open-ended range such as "300+mm" splits into one part, so lowDiameter is 300 and
            // highDiameter is -1.
            Correlator.CalculteSatus.highDiameter = parametersList.Length == 2 ? int.Parse(parametersList[1]) : -1;
            
            PipeLengthEditView pipeLengthEditView = new PipeLengthEditView(_materialName);
            bdrMain.Child = pipeLengthEditView;
        }

    }
}
