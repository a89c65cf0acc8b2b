/*
 * Lists the custom sound-speed rows of one material and offers new, edit and delete. It binds to
 * SoundSpeedEditViewModel.Instance, the same collection that SoundSpeedEditView reads and appends
 * to, and fills it through DataFactory.InitalSoundSpeedData for the given id. New and edit open a
 * SoundSpeedEditView in the main view's bdrPreposition. Delete changes config.json directly and
 * then reloads the list.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PipeGallery.Manage;
using PipeGallery.Model;
using PipeGallery.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PipeGallery.View
{
    /// <summary>
    /// SoundSpeedView.xaml 的交互逻辑
    /// </summary>
    public partial class SoundSpeedView : UserControl
    {
        private int pipeMaterialId;

        public SoundSpeedView(int id)
        {
            InitializeComponent();

            DataContext = ViewModel.SoundSpeedEditViewModel.Instance;
            Manage.DataFactory.InitalSoundSpeedData(id);
            // The id is kept for the child edit views and for indexing CustomMaterial in
            // config.json.
            pipeMaterialId = id;

            btnReturn.Click += new RoutedEventHandler(btnReturn_Click);
            btnNew.Click += new RoutedEventHandler(btnNew_Click);
            btnEdit.Click += new RoutedEventHandler(btnEdit_Click);
            btnDelete.Click += new RoutedEventHandler(btnDelete_Click);
        }

        /// <summary>
        /// Every selected item asks for its own confirmation. Its Order - 1 entry is removed from
        /// both the range and speed arrays, and the file is rewritten each time; the items are
        /// taken from the last so a removal does not shift the entries still to be removed.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // flag is set for any selected row, even when every confirmation is declined, so the
            // "nothing selected" popup appears only when no row is selected.
            bool flag = false;

            foreach (var item in ViewModel.SoundSpeedEditViewModel.Instance.SoundSpeedInfos.Reverse())
            {
                if (item.IsSelected)
                {
                    flag = true;
                    bool? result = new PopupWindow("是否确定删除？", null) { Owner = Application.Current.MainWindow }.ShowDialog();
                    if (result == true)
                    {
                        JObject jo = JObject.Parse(System.IO.File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "config.json", Encoding.UTF8));
                        jo["CustomMaterial"][pipeMaterialId]["range"][item.Order - 1].Remove();
                        jo["CustomMaterial"][pipeMaterialId]["speed"][item.Order - 1].Remove();
                        System.IO.StreamWriter SW = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "config.json");
                        SW.Write(JsonConvert.SerializeObject(jo));
                        SW.Flush();
                        SW.Close();
                    }
                }
            }

            // The list is reloaded once after the loop, whether or not anything was removed.
            Manage.DataFactory.InitalSoundSpeedData(pipeMaterialId);

            if (!flag)
            {
                new PopupWindow("未选中删除项", null) { Owner = Application.Current.MainWindow }.ShowDialog();
            }
        }

        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            SoundSpeedEditView view = new SoundSpeedEditView(pipeMaterialId, true);
            Manage.Global.GetMainView().bdrPreposition.Child = view;
        }

        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            // Return resets both areas of the main view: the home page goes into bdrMain and the
            // material picker into bdrPreposition.
            HomePageView homePageView = new HomePageView();
            Manage.Global.GetMainView().bdrMain.Child = homePageView;

            SelectPipeMaterialView view = new SelectPipeMaterialView();
            Manage.Global.GetMainView().bdrPreposition.Child = view;
        }

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            bool flag = false;

            foreach (var item in ViewModel.SoundSpeedEditViewModel.Instance.SoundSpeedInfos)
            {
                if (item.IsSelected)
                {
                    flag = true;
                    // A view is created for each selected row, and each one replaces the previous
                    // one in bdrPreposition. The edit view takes its values from the last selected
                    // row.
                    SoundSpeedEditView view = new SoundSpeedEditView(pipeMaterialId, false);
                    Manage.Global.GetMainView().bdrPreposition.Child = view;
                }
            }

            if (!flag)
            {
                new PopupWindow("未选中编辑项", null) { Owner = Application.Current.MainWindow }.ShowDialog();
            }
        }

        private void lbx_ManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            // Marking the event handled stops WPF from moving the window when a touch scroll of
            // the list reaches its end.
            e.Handled = true;
        }
    }
}
