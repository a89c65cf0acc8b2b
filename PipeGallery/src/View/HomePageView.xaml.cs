/*
 * Code-behind for the home page: the constructor binds the shared HomePageViewModel singleton and
 * wires each toolbar button to a handler that resets chart data, toggles a calculation run or
 * swaps another view into the main view's borders. Start either stops a run by clearing snapshots
 * and pipe conditions, or begins one by asking whether the pipe is new and then opening material
 * selection or resuming with a background CalculteThread. Snapshots register a new chart entry in
 * DataFactory under a fresh id, and CreateView redraws one row per snapshot above the live chart.
 * startCreateView polls CalculteSatus.createView every 500 ms to rebuild those rows once the value
 * changes. isNewPipe keeps a per-day pipe counter in number.json and copies it into
 * CorrelatorDataSaveThread.
 */
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PipeGallery.Chart;
using PipeGallery.Correlator;
using PipeGallery.Manage;
using PipeGallery.Model;
using PipeGallery.ViewModel;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace PipeGallery.View
{
    /// <summary>
    /// HomePageView.xaml 的交互逻辑
    /// </summary>
    public partial class HomePageView : UserControl
    {
        /// <summary>
        /// Numbers snapshot names; it is never reset in this class, so names keep increasing even
        /// after the snapshot list is cleared.
        /// </summary>
        private int iSnapshot = 0;
        public HomePageView()
        {
            InitializeComponent();

            this.DataContext = HomePageViewModel.Instance;
            this.Loaded += new RoutedEventHandler(HomePageView_Loaded);
            btnSnapshot.Click += new RoutedEventHandler(btnSnapshot_Click);
            btnAudition.Click += new RoutedEventHandler(btnAudition_Click);
            btnFilter.Click += new RoutedEventHandler(btnFilter_Click);
            btnMenu.Click += new RoutedEventHandler(btnMenu_Click);
            btnStart.Click += new RoutedEventHandler(btnStart_Click);
            btnReset.Click += new RoutedEventHandler(btnReset_Click);
            btnSave.Click += new RoutedEventHandler(btnSave_Click);
            btnShutdown.Click += new RoutedEventHandler(btnShutdown_Click);
            btnRanging.Click += new RoutedEventHandler(btnRanging_Click);
            // The view model is a shared singleton, so these flags hold app-wide rather than only
            // for this view instance.
            HomePageViewModel.Instance.TransmitterAFault = true;
            HomePageViewModel.Instance.TransmitterBFault = true;
        }

        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            // StartState true means a run is active, so this click stops it: snapshots and pipe
            // conditions are dropped, serial collection is switched off, isCalculateStop is
            // raised, and filter, save, snapshot and start are disabled until Reset re-enables
            // most of them.
            if (HomePageViewModel.Instance.StartState == true)
            {

                DataFactory.SnapshotList.Clear();
                CalculteSatus.MaterialDatas.Clear();
                HomePageViewModel.Instance.StartState = false;
                CalculteSatus.msp.collectData = false;
                CalculteSatus.isCalculateStop = true;
                HomePageViewModel.Instance.BtnFilterIsEnabled = false;
                HomePageViewModel.Instance.BtnSaveIsEnabled = false;
                HomePageViewModel.Instance.BtnSnapshotIsEnabled = false;
                HomePageViewModel.Instance.BtnStartIsEnabled = false;
            }
            else
            {
                // Starting always resets the chart data and collapses the layout to the single
                // live chart row before choosing how to continue.
                DataFactory.ResetHomePageData();
                CreateView(1);
                CalculteSatus.isCalculateStop = false;
                // Non-empty MaterialDatas means pipe conditions from a previous run are still
                // held; they are listed to the user, who decides whether this is a new pipe.
                if (CalculteSatus.MaterialDatas.Count > 0)//上次的数据
                {
                    string message = "上次计算条件：\r管道：";
                    foreach (var list in CalculteSatus.MaterialDatas)
                    {
                        message += list.Diameter + "mm," + list.Length + "m" + list.Material + ";";
                    }
                    // A negative cutFreLow or cutFreHigh means no interference band and prints
                    // "-"; for example 100 and 300 print "100-300Hz".
                    message += "\r干扰频段：" + ((CalculteSatus.cutFreLow < 0 || CalculteSatus.cutFreHigh < 0) ? "-" : (CalculteSatus.cutFreLow + "-" + CalculteSatus.cutFreHigh) + "Hz") + "\r是否是新管线？";
                    bool? result = new PopupIsOrNotWindow(message).ShowDialog();
                    // Yes discards the old conditions, advances the pipe counter, arms the redraw
                    // timer and opens material selection instead of calculating now.
                    if (result == true)
                    {
                        CalculteSatus.MaterialDatas.Clear();
                        isNewPipe();
                        startCreateView();
                        CalculteSatus.isCompleteCalculate = false;
                        SelectPipeMaterialView spmv = new SelectPipeMaterialView();
                        Global.GetMainView().bdrPreposition.Child = spmv;
                    }
                    else
                    {
                        // Same pipe: the redraw timer is re-armed only when the last calculation
                        // completed, and the flag is cleared so the next completion can set it
                        // again.
                        if (CalculteSatus.isCompleteCalculate == true)
                        {
                            startCreateView();
                            CalculteSatus.isCompleteCalculate = false;
                        }
                        // The calculation runs off the UI thread; as a background thread it does
                        // not keep the process alive on exit.
                        Thread t = new Thread(new ThreadStart(execute));
                        t.IsBackground = true;
                        t.Start();
                    }
                }
                else
                {
                    // With no earlier conditions the flow matches answering yes: new pipe number,
                    // redraw timer, then material selection.
                    isNewPipe();
                    startCreateView();
                    CalculteSatus.isCompleteCalculate = false;
                    SelectPipeMaterialView spmv = new SelectPipeMaterialView();
                    Global.GetMainView().bdrPreposition.Child = spmv;
                }
            }
        }

        private void btnSnapshot_Click(object sender, RoutedEventArgs e)
        {
            // A snapshot is added only while fewer than three exist and the filter button is
            // enabled; in every case the screen capture below still runs.
            if (DataFactory.SnapshotList.Count < 3 && HomePageViewModel.Instance.BtnFilterIsEnabled == true)
            {
                ColumnGroupInfo bse = (ColumnGroupInfo)DataFactory.ChartBaseDictionary[DataFactory.HomePageChartId];
                ColumnGroupInfo cgi = new ColumnGroupInfo();
                cgi.ColumnListInfo = bse.ColumnListInfo;
                // The new GUID keys the snapshot both in ChartBaseDictionary and in SnapshotList,
                // which CreateView reads to build rows.
                cgi.ID = Guid.NewGuid().ToString();
                iSnapshot++;
                cgi.Name = "快照" + iSnapshot;
                DataFactory.SnapshotList.Add(cgi.ID);
                DataFactory.ChartBaseDictionary[cgi.ID] = cgi;
                // One row per snapshot plus the live chart; for example the second snapshot calls
                // CreateView(3).
                CreateView(DataFactory.SnapshotList.Count + 1);
            }
            SaveSnapshot();
        }

        /// <summary>
        /// Builds viewCount equal star-height rows, putting the live chart in the last row and
        /// snapshot i in row i; it reads SnapshotList entries 0 to viewCount-2, so viewCount must
        /// not exceed SnapshotList.Count + 1.
        /// </summary>
        private void CreateView(int viewCount)//重构，根据快照id列表重画图表纵列布局
        {
            if (viewCount < 1)
                return;
            gridRow.RowDefinitions.Clear();
            // Only the first child survives; all later children are removed before the snapshot
            // controls are re-added.
            if (gridRow.Children.Count > 1)
                gridRow.Children.RemoveRange(1, gridRow.Children.Count - 1);
            for (int i = 0; i < viewCount; i++)
            {
                RowDefinition rd = new RowDefinition();
                rd.Height = new GridLength(1, GridUnitType.Star);
                gridRow.RowDefinitions.Add(rd);
            }
            Grid.SetRow(gridPipelinechart, viewCount - 1);
            for (int i = viewCount - 2; i >= 0; i--)
            {
                // Each snapshot control is given the live chart's Coordinates, so every row is
                // drawn against the same coordinates.
                BaseControl bcView = new BaseControl(DataFactory.SnapshotList[i], DataFactory.ChartBaseDictionary[DataFactory.HomePageChartId].Coordinates);
                gridRow.Children.Add(bcView);
                Grid.SetRow(bcView, i);
            }
        }
        /// <summary>
        /// Clears snapshots and starts a 500 ms DispatcherTimer polling CalculteSatus.createView: 1
        /// stops polling, 2 redraws, clears snapshots, marks the calculation complete and stops,
        /// any other value keeps polling; createView is zeroed first so a value left from an
        /// earlier run cannot fire at once.
        /// </summary>
        private void startCreateView()//重构，根据陌生管线重置快照：1、更改快照列表；2、创建对应视图
        {
            CalculteSatus.createView = 0;
            DataFactory.SnapshotList.Clear();
            System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            if (timer.IsEnabled == false)
            {
                timer.Tick += (object s, EventArgs e) =>
                {
                    switch (CalculteSatus.createView)
                    {
                        case 1:
                            timer.Stop();
                            break;
                        case 2:
                            // DispatcherTimer ticks run on the UI thread, so the grid can be
                            // rebuilt directly here.
                            CreateView(DataFactory.SnapshotList.Count + 1);
                            DataFactory.SnapshotList.Clear();
                            CalculteSatus.isCompleteCalculate = true;
                            timer.Stop();
                            break;
                        default:
                            break;
                    }
                };
                timer.Start();
            }
        }

        private void SaveSnapshot()
        {
            // The capture covers the whole primary screen at its pixel bounds, not just this view.
            int width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            int height = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
            using System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(width, height);
            using System.Drawing.Graphics gp = System.Drawing.Graphics.FromImage(bmp);
            gp.CopyFromScreen(0, 0, 0, 0, new System.Drawing.Size(width, height), System.Drawing.CopyPixelOperation.SourceCopy);

            // The image is PNG-encoded in memory and then written to File\snapshot under a
            // per-second timestamp; the folder must already exist or FileStream throws, and a
            // second save in the same second reopens the same file.
            MemoryStream ms = new MemoryStream();         //创建内存写入流ms
            bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);    //图片保存到流中
            using FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "File\\snapshot\\快照_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png", FileMode.OpenOrCreate);
            BinaryWriter w = new BinaryWriter(fs);        //创建以fs为参数的二进制写入流w
            w.Write(ms.ToArray());                        //将ms中系列字节写入w，再由它写到底层流fs中
            fs.Close();
            ms.Close();

            // The confirmation appears on every click, even when no snapshot row was added.
            new PopupWindow("快照已保存").ShowDialog();
        }

        private void btnMenu_Click(object sender, RoutedEventArgs e)
        {
            // Menu, material and ranging views go into bdrPreposition, while filter and audition
            // views replace bdrMain.
            MenuView mv = new MenuView();
            Global.GetMainView().bdrPreposition.Child = mv;
        }

        private void btnFilter_Click(object sender, RoutedEventArgs e)
        {
            FilterView fv = new FilterView();
            Global.GetMainView().bdrMain.Child = fv;
        }

        private void btnAudition_Click(object sender, RoutedEventArgs e)
        {

            // Yes advances the pipe counter in number.json; either answer then opens the audition
            // view.
            bool? result = new PopupIsOrNotWindow("是否是新管线？", "提示").ShowDialog();
            if (result == true)
            {
                isNewPipe();
            }
            AuditionView av = new AuditionView();
            Global.GetMainView().bdrMain.Child = av;
        }

        private void HomePageView_Loaded(object sender, RoutedEventArgs e)
        {
            // The chart data is bound to this view's canvas and container on each load, and
            // leftover snapshot ids are dropped.
            DataFactory.InitalHomePageData(canvasCoordinates, gridChartContainer);
            DataFactory.SnapshotList.Clear();
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            // Reset clears data, layout and pipe conditions and re-enables start, audition, filter
            // and snapshot; the save button is left as it is.
            DataFactory.ResetHomePageData();
            DataFactory.SnapshotList.Clear();
            CreateView(1);
            CalculteSatus.MaterialDatas.Clear();
            HomePageViewModel.Instance.BtnStartIsEnabled = true;
            HomePageViewModel.Instance.BtnAuditionIsEnabled = true;
            HomePageViewModel.Instance.BtnFilterIsEnabled = true;
            HomePageViewModel.Instance.BtnSnapshotIsEnabled = true;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Saving needs captured samples for both devices; Dev1 and Dev2 become the two
            // channels, with sample i of each written together.
            if (CorrelatorDataSaveThread.devDataValueMap.ContainsKey(DevCode.Dev2) && CorrelatorDataSaveThread.devDataValueMap.ContainsKey(DevCode.Dev1))
            {
                SaveWav sw = new SaveWav();
                string path = AppDomain.CurrentDomain.BaseDirectory + "File\\audio\\音频_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".wav";
                FileStream fs = sw.CreateEmpty(path);
                // The loop bound comes from Dev2 while Dev1 is indexed with the same i, so Dev1
                // must hold at least as many entries.
                for (int i = 0; i < CorrelatorDataSaveThread.devDataValueMap[DevCode.Dev2].Count; i++)
                {
                    sw.WriteFilestream(fs, CorrelatorDataSaveThread.devDataValueMap[DevCode.Dev1][i], CorrelatorDataSaveThread.devDataValueMap[DevCode.Dev2][i]);
                }
                // The header is written only after all sample data is in the stream.
                sw.WriteHeader(fs, 7500, 2);
                new PopupWindow("音频已保存").ShowDialog();
            }
        }

        private void btnShutdown_Click(object sender, RoutedEventArgs e)
        {
            // Only a true dialog result shuts down; shutdown -s -f -t 0 powers off at once and
            // forces running applications to close.
            bool? result = new PopupWindow("是否确认关机？", "提示").ShowDialog();
            if (result == true)
            {
                Process p = new Process();
                p.StartInfo.FileName = "shutdown.exe";
                p.StartInfo.Arguments = "-s -f -t 0";
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.Start();
            }
        }

        private void btnRanging_Click(object sender, RoutedEventArgs e)
        {
            SelectRangingPipeMaterialView sprmv = new SelectRangingPipeMaterialView();
            Global.GetMainView().bdrPreposition.Child = sprmv;

        }

        /// <summary>
        /// Entry point of the background thread started by btnStart_Click; the whole calculation
        /// runs inside exe on that thread.
        /// </summary>
        private void execute()
        {
            CalculteThread cs = new CalculteThread();
            cs.exe();
        }

        /// <summary>
        /// number.json must hold date, pipe, locate and listen; today's date with pipe 4 becomes
        /// pipe 5, while any other date stores today and resets pipe and listen to 1.
        /// </summary>
        private void isNewPipe()
        {
            string Path = AppDomain.CurrentDomain.BaseDirectory + "number.json";
            var jsonStr = File.ReadAllText(Path, System.Text.Encoding.UTF8);
            JObject content = JObject.Parse(jsonStr);
            // A missing key makes this lookup throw, and Convert.ToInt32 below throws on
            // non-numeric text.
            string date = content["date"].ToString();
            int pipe = Convert.ToInt32(content["pipe"].ToString());
            int locate = Convert.ToInt32(content["locate"].ToString());
            int listen = Convert.ToInt32(content["listen"].ToString());
            string now = DateTime.Now.ToString("yyyyMMdd");
            if (date == now)
            {
                pipe = pipe + 1;
                content["pipe"] = pipe;
                // On the same day listen is carried over from the file unchanged.
                CorrelatorDataSaveThread.Date = date;
                CorrelatorDataSaveThread.Pipe = pipe;
                CorrelatorDataSaveThread.Listen = listen;
            }
            else
            {
                content["date"] = now;
                content["pipe"] = 1;
                content["listen"] = 1;
                CorrelatorDataSaveThread.Date = now;
                CorrelatorDataSaveThread.Pipe = 1;
                CorrelatorDataSaveThread.Listen = 1;
            }
            // locate restarts at 1 for every new pipe, whichever branch ran.
            content["locate"] = 1;
            CorrelatorDataSaveThread.Locate = 1;

            //将json写入文件内
            StreamWriter sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "number.json");
            // The whole updated object is serialized back, replacing the file's earlier content.
            sw.Write(JsonConvert.SerializeObject(content));
            sw.Flush();
            sw.Close();
        }
    }
}
