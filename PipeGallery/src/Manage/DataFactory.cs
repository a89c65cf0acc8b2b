/*
 * Builds the app's charts and fills the view-model lists that its selection screens show. Each
 * chart set-up method draws axes on a canvas, stores a chart-data object in the static
 * ChartBaseDictionary under a fixed id, adds a BaseControl carrying that id to a grid, and starts
 * a DispatcherTimer that rebuilds the points and calls RefreshGeometricFigure. The home-page and
 * filter charts read the shared CalculteSatus arrays, while the audition chart is fed random
 * values; ResetHomePageData clears the home chart and zeroes those arrays. The pipe material list
 * holds thirteen built-in entries followed by three custom ones at indexes 13 to 15, whose names,
 * diameter ranges and sound speeds come from the "CustomMaterial" array in config.json. The chart
 * set-up methods must run before RefreshAuditionData or ResetHomePageData, and
 * InitalPipeMaterialData before the two methods that edit the custom entries.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PipeGallery.Chart;
using PipeGallery.Correlator;
using PipeGallery.Model;
using PipeGallery.View;
using PipeGallery.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;

namespace PipeGallery.Manage
{
    public class DataFactory
    {
        /// <summary>
        /// Shared registry of chart data keyed by chart id. The set-up methods overwrite the entry
        /// for their id on each call, and GetShowData reads it back.
        /// </summary>
        public static Dictionary<string, ChartBase> ChartBaseDictionary = new Dictionary<string, ChartBase>();
        public static List<string> SnapshotList = new List<string>();

        /// <summary>
        /// Keys for ChartBaseDictionary; each is both stored as the chart-data ID and passed to the
        /// BaseControl that draws it.
        /// </summary>
        public static string HomePageChartId = "管线泄漏定位";
        public static string AuditionChartId = "听音";

        /// <summary>
        /// Keys for the two filter spectrum charts, set up by InitalFilterBlueData and
        /// InitalFilterRedData.
        /// </summary>
        public static string FilterBlueChartId = "过滤器蓝";
        public static string FilterRedChartId = "过滤器红";

        #region 管道管径数据
        //球铁管
        private static readonly string[] qiutie = new string[] { "0-99", "100-199", "200-299", "300-399", "400-599", "600-799", "800-999", "1000+" };
        //铸铁管
        private static readonly string[] zhutie = new string[] { "0-99", "100-199", "200-299", "300-399", "400-499", "500-699", "700+" };
        //钢管
        private static readonly string[] gang = new string[] { "0-19", "20-99", "100-199", "200-299", "300-499", "500-699", "700-899", "900+" };
        //铜管
        private static readonly string[] tong = new string[] { "0-14", "15-24", "25-59", "60+" };
        //铅管
        private static readonly string[] qian = new string[] { "0-19", "20+" };
        //水泥管
        private static readonly string[] shuining = new string[] { "0-99", "100-199", "200-349", "350-499", "500-699", "700-899", "900+" };
        //PVC（聚氯乙烯）
        private static readonly string[] PVC = new string[] { "0-17", "18-22", "23-27", "28-49", "50-74", "75-99", "100-199", "200+" };
        //HDPE（高密度聚乙烯）
        private static readonly string[] HDPE = new string[] { "0-17", "18-22", "23-74", "75-199", "200+" };
        //MDPE（中密度聚乙烯）
        private static readonly string[] MDPE = new string[] { "0-17", "18-22", "23-74", "75-199", "200+" };
        //玻璃钢
        private static readonly string[] boligang = new string[] { "0-49", "50-99", "100-199", "200-399", "400-799", "800-1199", "1200-1999", "2000+" };
        //混凝土及钢筋混凝土管
        private static readonly string[] hunningtu = new string[] { "0-499", "500-699", "700-899", "900-1199", "1200-1799", "1800+" };
        //粘土管
        private static readonly string[] niantu = new string[] { "0-99", "100-199", "200-349", "350-499", "500-699", "700-899", "900+" };
        //LDPE（低密度聚乙烯）
        private static readonly string[] LDPE = new string[] { "0-17", "18-22", "23-74", "75+" };
        #endregion

        /// <summary>
        /// Uses the dictionary indexer, so an id that was never registered throws
        /// KeyNotFoundException instead of returning null; the callers' "as" casts and null checks
        /// only catch an entry of another chart type.
        /// </summary>
        internal static object GetShowData(string id)
        {
            
            return ChartBaseDictionary[id];

        }

        /// <summary>
        /// Sets up the blue filter chart and redraws it every two seconds from CalculteSatus.fx (x
        /// values) and CalculteSatus.freB (y values).
        /// </summary>
        internal static void InitalFilterBlueData(Canvas canvasCoordinates, Grid gridChartContainer)
        {
            // Frequency axis runs from 20 to 3000 with one mark; the y axis spans 0 to 100, which
            // is the range the tick handler scales its values into.
            CoordinatesInfoType coordinates = new CoordinatesInfoType();
            coordinates.YMaxValue = 100;
            coordinates.YMinValue = 0;
            coordinates.YMarkCount = 10;
            coordinates.XMaxValue = 3000;
            coordinates.XMinValue = 20;
            coordinates.XMarkCount = 1;
            coordinates.YName = "";
            coordinates.XName = "频率（Hz）";
            coordinates.DrawCoordinates(canvasCoordinates, true, PipeGallery.Model.ChartType.FilterView);

            CurveGroupInfo curveGroupInfo = new CurveGroupInfo();
            curveGroupInfo.ID = FilterBlueChartId;
            curveGroupInfo.DataControl = PipeGallery.Model.ControlType.CurveChart;
            curveGroupInfo.CurveStrokeThickness = 1;
            curveGroupInfo.Name = "TestData";
            curveGroupInfo.Color = "#62aedd";
            curveGroupInfo.ChartType = PipeGallery.Model.ChartType.FilterView;
            // Registered before the BaseControl is created with the same id, so the dictionary
            // already holds this entry when the control is built.
            ChartBaseDictionary[curveGroupInfo.ID] = curveGroupInfo;
            BaseControl curveChart = new BaseControl(FilterBlueChartId, coordinates);
            gridChartContainer.Children.Add(curveChart);

            // DispatcherTimer ticks on the dispatcher thread that created it, so the curve list
            // and redraw are changed there; every call starts another timer that keeps running.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = System.TimeSpan.FromSeconds(2);
            timer.Tick += delegate (object e, System.EventArgs o)
            {
                if (CalculteSatus.fx!=null&& CalculteSatus.freB!=null)
                {
                    // Scales freB so its largest value plots at 100: a maximum of 0.5 gives yRatio
                    // 200, so a sample of 0.25 becomes 50.
                    double yRatio = 100 / CalculteSatus.freB.Max();
                    curveGroupInfo.CurvePointListInfo.Clear();
                    if (CalculteSatus.fx != null)
                    {
                        // The loop runs over fx.Length and indexes freB with the same i, so freB
                        // needs at least as many elements as fx.
                        for (int i = 0; i < CalculteSatus.fx.Length; i++)
                        {
                            PointInfo pointInfo = new PointInfo();
                            pointInfo.XValue = CalculteSatus.fx[i];
                            pointInfo.YValue = CalculteSatus.freB[i] * yRatio;

                            curveGroupInfo.CurvePointListInfo.Add(pointInfo);
                        }
                    }
                    // Points are cleared and refilled in place before this call, so each tick
                    // shows only the latest spectrum.
                    curveGroupInfo.RefreshGeometricFigure();
                }
            };
            timer.Start();
        }
        /// <summary>
        /// Follows InitalFilterBlueData step for step; only the id, the colour and the data source
        /// (CalculteSatus.freA instead of freB) differ.
        /// </summary>
        internal static void InitalFilterRedData(Canvas canvasCoordinates, Grid gridChartContainer)
        {
            CoordinatesInfoType coordinates = new CoordinatesInfoType();
            coordinates.YMaxValue = 100;
            coordinates.YMinValue = 0;
            coordinates.YMarkCount = 10;
            coordinates.XMaxValue = 3000;
            coordinates.XMinValue = 20;
            coordinates.XMarkCount = 1;
            coordinates.YName = "";
            coordinates.XName = "频率（Hz）";
            coordinates.DrawCoordinates(canvasCoordinates, true, PipeGallery.Model.ChartType.FilterView);

            CurveGroupInfo curveGroupInfo = new CurveGroupInfo();
            curveGroupInfo.ID = FilterRedChartId;
            curveGroupInfo.DataControl = PipeGallery.Model.ControlType.CurveChart;
            curveGroupInfo.CurveStrokeThickness = 1;
            curveGroupInfo.Name = "TestData";
            curveGroupInfo.Color = "#d07076";
            curveGroupInfo.ChartType = PipeGallery.Model.ChartType.FilterView;
            ChartBaseDictionary[curveGroupInfo.ID] = curveGroupInfo;
            BaseControl curveChart = new BaseControl(FilterRedChartId, coordinates);
            gridChartContainer.Children.Add(curveChart);

            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = System.TimeSpan.FromSeconds(2);
            timer.Tick += delegate (object e, System.EventArgs o)
            {
                if (CalculteSatus.fx != null && CalculteSatus.freA != null)
                {
                    // Same scaling as the blue chart: freA's maximum maps to 100 on the y axis.
                    double yRatio = 100 / CalculteSatus.freA.Max();
                    curveGroupInfo.CurvePointListInfo.Clear();
                    if (CalculteSatus.fx != null)
                    {
                        for (int i = 0; i < CalculteSatus.fx.Length; i++)
                        {
                            PointInfo pointInfo = new PointInfo();
                            pointInfo.XValue = CalculteSatus.fx[i];
                            pointInfo.YValue = CalculteSatus.freA[i] * yRatio;

                            curveGroupInfo.CurvePointListInfo.Add(pointInfo);
                        }
                    }
                    curveGroupInfo.RefreshGeometricFigure();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Maps a signal level to a 0–5 bar count in steps of 16, each band including its upper
        /// bound: -56 or higher gives 5, -80 falls in -88..-72 and gives 3, and anything below -120
        /// gives 0.
        /// </summary>
        private static int SetSignalIntensity(int value)
        {
            if (value >= -56)
            {
                return 5;
            }
            else if (value < -56 && value >= -72)
            {
                return 4;
            }
            else if (value < -72 && value >= -88)
            {
                return 3;
            }
            else if (value < -88 && value >= -104)
            {
                return 2;
            }
            else if (value < -104 && value >= -120)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 初始化听音数据
        /// </summary>
        /// <param name="canvasCoordinates"></param>
        /// <param name="gridChartContainer"></param>
        internal static void InitalAuditionData(Canvas canvasCoordinates, Grid gridChartContainer)
        {
            // The y axis is symmetric from -100 to 100 so the random samples, which range from -60
            // to 59, sit around the centre line.
            CoordinatesInfoType coordinates = new CoordinatesInfoType();
            coordinates.YMaxValue = 100;
            coordinates.YMinValue = -100;
            coordinates.YMarkCount = 10;
            coordinates.XMaxValue = 100;
            coordinates.XMinValue = 0;
            coordinates.XMarkCount = 20;
            coordinates.XName = "";
            coordinates.DrawCoordinates(canvasCoordinates, true, PipeGallery.Model.ChartType.AuditionView);

            CurveGroupInfo curveGroupInfo = new CurveGroupInfo();
            curveGroupInfo.ID = AuditionChartId;
            curveGroupInfo.DataControl = PipeGallery.Model.ControlType.CurveChart;

            curveGroupInfo.CurveStrokeThickness = 1;
            curveGroupInfo.Name = "TestData";
            curveGroupInfo.Color = "#e6f4ff";
            // The audition entry is stored here, and RefreshAuditionData reads it back through
            // GetShowData, which is why that call comes last.
            ChartBaseDictionary[curveGroupInfo.ID] = curveGroupInfo;
            BaseControl curveChart = new BaseControl(AuditionChartId, coordinates);
            gridChartContainer.Children.Add(curveChart);
            // Starts filling the chart and the one-second refresh timer right after the control is
            // added.
            RefreshAuditionData();
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        public static void RefreshAuditionData()
        {
            // Sensor intensities and volume are set to fixed values on every call rather than read
            // from any device.
            AuditionViewModel.Instance.SensorASignalIntensity = 5;
            AuditionViewModel.Instance.SensorBSignalIntensity = 5;
            AuditionViewModel.Instance.Volume = 30;
            // The same Random instance is captured by the timer closure below, so later ticks keep
            // drawing from one sequence.
            System.Random rd = new System.Random();
            // GetShowData throws if the audition chart was never registered, so this must run
            // after InitalAuditionData; the null check covers only an entry that is not a
            // CurveGroupInfo.
            CurveGroupInfo curveGroupInfo = GetShowData(AuditionChartId) as CurveGroupInfo;
            if (curveGroupInfo == null)
            {
                return;
            }
            // This first fill adds to the existing list without clearing it; the x values 0 to 999
            // are sample indexes.
            for (int i = 0; i < 1000; i++)
            {
                // Random.Next excludes its upper bound, so each value lies in -60..59.
                int d = rd.Next(-60, 60);
                PointInfo pointInfo = new PointInfo();
                pointInfo.XValue = i;
                pointInfo.YValue = d;

                curveGroupInfo.CurvePointListInfo.Add(pointInfo);
            }

            // Each call starts one more one-second timer; every running timer clears and refills
            // the same curve on its tick.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = System.TimeSpan.FromSeconds(1);
            timer.Tick += delegate (object e, System.EventArgs o)
            {
                // Clearing before refilling keeps the list at 1000 points per tick.
                curveGroupInfo.CurvePointListInfo.Clear();
                for (int i = 0; i < 1000; i++)
                {
                    int d = rd.Next(-60, 60);
                    PointInfo pointInfo = new PointInfo();
                    pointInfo.XValue = i;
                    pointInfo.YValue = d;

                    curveGroupInfo.CurvePointListInfo.Add(pointInfo);
                }
                curveGroupInfo.RefreshGeometricFigure();
            };
            timer.Start();
        }

        /// <summary>
        /// 初始化首页展示数据
        /// </summary>
        /// <param name="canvasCoordinates"></param>
        /// <param name="gridChartContainer"></param>
        internal static void InitalHomePageData(Canvas canvasCoordinates, Grid gridChartContainer)
        {
            // The y axis tops out at 1.2 because the tick handler normalises column heights to at
            // most 1, leaving headroom above the tallest column.
            CoordinatesInfoType _coordinates = new CoordinatesInfoType();
            _coordinates.YMaxValue = 1.2;
            _coordinates.YMinValue = 0;
            _coordinates.YMarkCount = 10;
            _coordinates.XMaxValue = 1000;
            _coordinates.XMinValue = 0;
            _coordinates.XMarkCount = 20;
            _coordinates.XName = "";
            _coordinates.DrawCoordinates(canvasCoordinates, true, PipeGallery.Model.ChartType.HomePageView);

            ColumnGroupInfo columnGroupInfo = new ColumnGroupInfo();
            columnGroupInfo.ID = HomePageChartId;
            columnGroupInfo.DataControl = PipeGallery.Model.ControlType.ColumnChart;
            columnGroupInfo.Name = "TestData";
            // Registered under HomePageChartId, which ResetHomePageData later looks up to blank
            // the chart.
            ChartBaseDictionary[columnGroupInfo.ID] = columnGroupInfo;
            BaseControl columnChart = new BaseControl(HomePageChartId, _coordinates);
            gridChartContainer.Children.Add(columnChart);

            if (columnGroupInfo == null)
            {
                return;
            }
            // Once a second, rebuilds the columns from CalculteSatus.disVec and corrCoeffVecAbs
            // and moves the marker to the strongest column.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = System.TimeSpan.FromSeconds(1);
            timer.Tick += delegate (object e, System.EventArgs o)
            {
                // Nothing is drawn until disVec exists and holds a result: arrays zeroed by a reset or
                // a new run leave the chart as it is. corrCoeffVecAbs is used as non-null and as long
                // as disVec.
                if (CalculteSatus.disVec == null || CalculteSatus.corrCoeffVecAbs.Max() == 0)
                {
                    return;
                }
                // The x axis end is taken from the last element of disVec, so the axis follows the
                // distance range of the latest result.
                _coordinates.XMaxValue = CalculteSatus.disVec[CalculteSatus.disVec.Length - 1];
                double temp = CalculteSatus.corrCoeffVecAbs.Max();
                columnGroupInfo.ColumnListInfo = new List<ColumnInfo>();
                for (int i = 0; i < CalculteSatus.disVec.Length; i++)
                {
                    ColumnInfo columnInfo = new ColumnInfo();
                    columnInfo.Name = "";
                    columnInfo.XValue = CalculteSatus.disVec[i];
                    columnInfo.StartValue = 0;
                    // Heights are divided by the largest absolute coefficient: with coefficients
                    // 2, 8 and 4 the columns become 0.25, 1 and 0.5.
                    columnInfo.EndValue = CalculteSatus.corrCoeffVecAbs[i] / temp;

                    columnGroupInfo.ColumnListInfo.Add(columnInfo);
                }
                columnGroupInfo.RefreshGeometricFigure();
                double maxSic = 0;
                int maxPos = 0;
                // Finds the index of the largest coefficient; the strict ">" keeps the first index
                // when several share the maximum.
                for (int i = 0; i < CalculteSatus.corrCoeffVecAbs.Length; i++)
                {
                    if (CalculteSatus.corrCoeffVecAbs[i] > maxSic)
                    {
                        maxSic = CalculteSatus.corrCoeffVecAbs[i];
                        maxPos = i;
                    }
                }
                // Places the marker at the peak's share of a 950-unit span: with the axis ending
                // at 500 and the peak at distance 250, SpeedValuePos is 250 * 950 / 500 = 475, and
                // the cast to int drops any fraction.
                HomePageViewModel.Instance.SpeedValuePos = (int)(CalculteSatus.disVec[maxPos] * 950/_coordinates.XMaxValue);


                
            };
            timer.Start();



        }


        /// <summary>
        /// 初始化菜单栏数据
        /// </summary>
        internal static void InitalMenuData()
        {
            // Adds two menu entries in this order; the list is not cleared first, so each call
            // appends two more.
            MenuInfo menuInfo1 = new MenuInfo();
            menuInfo1.Name = "音频";
            MenuViewModel.Instance.MenuInfos.Add(menuInfo1);

            MenuInfo menuInfo2 = new MenuInfo();
            menuInfo2.Name = "快照";
            MenuViewModel.Instance.MenuInfos.Add(menuInfo2);
        }

        /// <summary>
        /// Fills the sound speed table from config.json entry number id in "CustomMaterial",
        /// pairing each "range" item with the "speed" item at the same position.
        /// </summary>
        internal static void InitalSoundSpeedData(int id)
        {
            SoundSpeedEditViewModel.Instance.SoundSpeedInfos.Clear();
            // The file is read from the application base directory on every call and parsed as
            // UTF-8.
            JObject jsonObject = JObject.Parse(System.IO.File.ReadAllText(System.AppDomain.CurrentDomain.BaseDirectory + "config.json", System.Text.Encoding.GetEncoding("UTF-8")));
            int i = 0;
            foreach (JToken item in jsonObject["CustomMaterial"][id]["range"])
            {
                // Each range must hold a '-': "100-199" gives MinRange "100" and MaxRange "199",
                // while an item with no '-' leaves rangeNumber with one element and rangeNumber[1]
                // throws.
                string[] rangeNumber = item.ToString().Split('-');
                SoundSpeedInfo info = new SoundSpeedInfo();
                info.ID = System.Guid.NewGuid().ToString();
                info.Order = i + 1;
                info.MinRange = rangeNumber[0];
                info.MaxRange = rangeNumber[1];
                // i is incremented only here, after Order has used it, so Order runs 1, 2, 3 while
                // speed is read at 0, 1, 2; "speed" needs at least as many items as "range".
                info.Speed = jsonObject["CustomMaterial"][id]["speed"][i++].ToString();

                SoundSpeedEditViewModel.Instance.SoundSpeedInfos.Add(info);
            }
        }

        /// <summary>
        /// Returns the home page to its empty state: one zero-height column, no filter, blank
        /// readouts, and zeroed correlation arrays.
        /// </summary>
        internal static void ResetHomePageData()
        {
            ColumnGroupInfo columnGroupInfo = GetShowData(HomePageChartId) as ColumnGroupInfo;
            if (columnGroupInfo == null)
            {
                return;
            }
            // Replacing the list with a single zero column at x = 0 leaves an empty-looking chart
            // after the redraw below.
            columnGroupInfo.ColumnListInfo = new List<ColumnInfo>();
            ColumnInfo columnInfo = new ColumnInfo();
            columnInfo.Name = "";
            columnInfo.XValue = 0;
            columnInfo.StartValue = 0;
            columnInfo.EndValue = 0;

            columnGroupInfo.ColumnListInfo.Add(columnInfo);

            columnGroupInfo.RefreshGeometricFigure();

            // Zero pass bands plus isNoFilter put CorrelatorDataSaveThread back into unfiltered
            // mode.
            CorrelatorDataSaveThread.filterInfo.LowPass = 0;
            CorrelatorDataSaveThread.filterInfo.HighPass = 0;
            CorrelatorDataSaveThread.isNoFilter = true;

            HomePageViewModel.Instance.FilterValue = "";
            HomePageViewModel.Instance.SNR = "";
            HomePageViewModel.Instance.PipeLine = "";
            HomePageViewModel.Instance.SoundSpeed = "";
            HomePageViewModel.Instance.Pass = "";
            HomePageViewModel.Instance.TotalDistance = 0;
            // SpeedDistance resets to 20 rather than 0, unlike the other distances here.
            HomePageViewModel.Instance.SpeedDistance = 20;
            HomePageViewModel.Instance.SpeedValue = "";
            HomePageViewModel.Instance.TransmitterADistance = 0;
            HomePageViewModel.Instance.TransmitterBDistance = 0;
            // The arrays are zeroed in place rather than set to null. The home-page timer then
            // leaves the reset chart as it is, and any other holder of these arrays also sees
            // zeros.
            if (CalculteSatus.corrCoeffVecAbs != null && CalculteSatus.disVec != null)
            {
                System.Array.Clear(CalculteSatus.corrCoeffVecAbs, 0, CalculteSatus.corrCoeffVecAbs.Length);
                System.Array.Clear(CalculteSatus.disVec, 0, CalculteSatus.disVec.Length);
            }
        }
        /// <summary>
        /// Rebuilds the diameter range list for the named material, appending "mm" to each band, so
        /// "1000+" shows as "1000+mm".
        /// </summary>
        internal static void InitalPipeRangeData(string pipeMaterialName)
        {
            SelectPipeRangeViewModel.Instance.PipeRangeInfos.Clear();

            // The case labels are the names InitalPipeMaterialData gives the thirteen built-in
            // materials; any other name is looked up in config.json.
            switch (pipeMaterialName)
            {
                case "球铁":
                    foreach (string item in qiutie)
                    {
                        PipeRangeInfo pipeRangeInfo = new PipeRangeInfo();
                        pipeRangeInfo.Range = item + "mm";
                        SelectPipeRangeViewModel.Instance.PipeRangeInfos.Add(pipeRangeInfo);
                    }
                    break;
                case "铸铁":
                    foreach (string item in zhutie)
                    {
                        PipeRangeInfo pipeRangeInfo = new PipeRangeInfo();
                        pipeRangeInfo.Range = item + "mm";
                        SelectPipeRangeViewModel.Instance.PipeRangeInfos.Add(pipeRangeInfo);
                    }
                    break;
                case "钢":
                    foreach (string item in gang)
                    {
                        PipeRangeInfo pipeRangeInfo = new PipeRangeInfo();
                        pipeRangeInfo.Range = item + "mm";
                        SelectPipeRangeViewModel.Instance.PipeRangeInfos.Add(pipeRangeInfo);
                    }
                    break;
                case "铜":
                    foreach (string item in tong)
                    {
                        PipeRangeInfo pipeRangeInfo = new PipeRangeInfo();
                        pipeRangeInfo.Range = item + "mm";
                        SelectPipeRangeViewModel.Instance.PipeRangeInfos.Add(pipeRangeInfo);
                    }
                    break;
                case "铅":
                    foreach (string item in qian)
                    {
                        PipeRangeInfo pipeRangeInfo = new PipeRangeInfo();
                        pipeRangeInfo.Range = item + "mm";
                        SelectPipeRangeViewModel.Instance.PipeRangeInfos.Add(pipeRangeInfo);
                    }
                    break;
                case "水泥":
                    foreach (string item in shuining)
                    {
                        PipeRangeInfo pipeRangeInfo = new PipeRangeInfo();
                        pipeRangeInfo.Range = item + "mm";
                        SelectPipeRangeViewModel.Instance.PipeRangeInfos.Add(pipeRangeInfo);
                    }
                    break;
                case "PVC":
                    foreach (string item in PVC)
                    {
                        PipeRangeInfo pipeRangeInfo = new PipeRangeInfo();
                        pipeRangeInfo.Range = item + "mm";
                        SelectPipeRangeViewModel.Instance.PipeRangeInfos.Add(pipeRangeInfo);
                    }
                    break;
                case "HDPE":
                    foreach (string item in HDPE)
                    {
                        PipeRangeInfo pipeRangeInfo = new PipeRangeInfo();
                        pipeRangeInfo.Range = item + "mm";
                        SelectPipeRangeViewModel.Instance.PipeRangeInfos.Add(pipeRangeInfo);
                    }
                    break;
                case "MDPE":
                    foreach (string item in MDPE)
                    {
                        PipeRangeInfo pipeRangeInfo = new PipeRangeInfo();
                        pipeRangeInfo.Range = item + "mm";
                        SelectPipeRangeViewModel.Instance.PipeRangeInfos.Add(pipeRangeInfo);
                    }
                    break;
                case "玻璃钢":
                    foreach (string item in boligang)
                    {
                        PipeRangeInfo pipeRangeInfo = new PipeRangeInfo();
                        pipeRangeInfo.Range = item + "mm";
                        SelectPipeRangeViewModel.Instance.PipeRangeInfos.Add(pipeRangeInfo);
                    }
                    break;
                case "混凝土":
                    foreach (string item in hunningtu)
                    {
                        PipeRangeInfo pipeRangeInfo = new PipeRangeInfo();
                        pipeRangeInfo.Range = item + "mm";
                        SelectPipeRangeViewModel.Instance.PipeRangeInfos.Add(pipeRangeInfo);
                    }
                    break;
                case "粘土":
                    foreach (string item in niantu)
                    {
                        PipeRangeInfo pipeRangeInfo = new PipeRangeInfo();
                        pipeRangeInfo.Range = item + "mm";
                        SelectPipeRangeViewModel.Instance.PipeRangeInfos.Add(pipeRangeInfo);
                    }
                    break;
                case "LDPE":
                    foreach (string item in LDPE)
                    {
                        PipeRangeInfo pipeRangeInfo = new PipeRangeInfo();
                        pipeRangeInfo.Range = item + "mm";
                        SelectPipeRangeViewModel.Instance.PipeRangeInfos.Add(pipeRangeInfo);
                    }
                    break;

                default:
                    // For custom materials the ranges come from config.json, so a name that
                    // matches no "CustomMaterial" entry leaves the list empty.
                    JObject jsonObject = JObject.Parse(System.IO.File.ReadAllText(System.AppDomain.CurrentDomain.BaseDirectory + "config.json", System.Text.Encoding.GetEncoding("UTF-8")));
                    foreach (JToken item in jsonObject["CustomMaterial"])
                    {
                        // Every entry whose name matches adds its ranges, so two entries with the
                        // same name would both contribute.
                        if (pipeMaterialName == item["name"].ToString())
                        {
                            foreach (JToken rangeItem in item["range"])
                            {
                                PipeRangeInfo pipeRangeInfo = new PipeRangeInfo();
                                pipeRangeInfo.Range = rangeItem.ToString() + "mm";
                                SelectPipeRangeViewModel.Instance.PipeRangeInfos.Add(pipeRangeInfo);
                            }
                        }
                    }
                    break;
            }


        }

        /// <summary>
        /// Appends the thirteen built-in materials, indexes 0 to 12, in the order the switch below
        /// fixes; the list is not cleared, so this runs once before the custom entries are added at
        /// index 13 onward.
        /// </summary>
        internal static void InitalPipeMaterialData()
        {
            #region 初始化管道材料数据
            //说明：灰铸铁管，球墨铸铁管，钢管，铜管，铅管，水泥管(混凝土，预应力混凝土，钢筋混凝土)，粘土管，
            //PVC，HDPE，MDPE，LDPE，玻璃钢
            //PVC（聚氯乙烯）
            //HDPE（高密度聚乙烯）
            //MDPE（中密度聚乙烯）
            //LDPE（低密度聚乙烯）
            #endregion
            for (int i = 0; i < 13; i++)
            {
                PipeMaterialInfo pipeMaterialInfo = new PipeMaterialInfo();
                string name = string.Empty;
                // Materials with no second name get the four-letter text "null", not a null
                // reference; only the plastic types set a second name.
                string name2 = "null";
                switch (i)
                {
                    case 0:
                        name = "球铁";
                        break;
                    case 1:
                        name = "铸铁";
                        break;
                    case 2:
                        name = "钢";
                        break;
                    case 3:
                        name = "铜";
                        break;
                    case 4:
                        name = "铅";
                        break;
                    case 5:
                        name = "水泥";
                        break;
                    case 6:
                        name = "PVC";
                        name2 = "聚氯乙烯";
                        break;
                    case 7:
                        name = "HDPE";
                        name2 = "高密度聚乙烯";
                        break;
                    case 8:
                        name = "MDPE";
                        name2 = "中密度聚乙烯";
                        break;
                    case 9:
                        name = "玻璃钢";
                        break;
                    case 10:
                        name = "混凝土";
                        break;
                    case 11:
                        name = "粘土";
                        break;
                    case 12:
                        name = "LDPE";
                        name2 = "低密度聚乙烯";
                        break;
                    default:
                        break;
                }
                // Name is the key that InitalPipeRangeData switches on.
                pipeMaterialInfo.Name = name;
                pipeMaterialInfo.Name2 = name2;
                SelectPipeMaterialViewModel.Instance.PipeMaterialInfos.Add(pipeMaterialInfo);
            }
        }

        /// <summary>
        /// Appends, or replaces, the three custom materials at the end of the list using the first
        /// three names in config.json's "CustomMaterial" array.
        /// </summary>
        internal static void InitalCustomizedPipeMaterialData()
        {
            System.IO.StreamReader reader = new System.IO.StreamReader(System.AppDomain.CurrentDomain.BaseDirectory + "config.json");
            JObject jsonObject = (JObject)JsonConvert.DeserializeObject(reader.ReadToEnd());
            reader.Close();

            // A count of 16 means the three custom entries are already present after the thirteen
            // built-ins; removing 15, then 14, then 13 drops them from the end so the remaining
            // indexes stay valid.
            if (SelectPipeMaterialViewModel.Instance.PipeMaterialInfos.Count==16)
            {
                SelectPipeMaterialViewModel.Instance.PipeMaterialInfos.RemoveAt(15);
                SelectPipeMaterialViewModel.Instance.PipeMaterialInfos.RemoveAt(14);
                SelectPipeMaterialViewModel.Instance.PipeMaterialInfos.RemoveAt(13);
            }

            // Assumes config.json holds at least three "CustomMaterial" entries; fewer would make
            // the indexer fail.
            for (int i = 0; i < 3; i++)
            {
                PipeMaterialInfo pipeMaterialInfo = new PipeMaterialInfo();
                pipeMaterialInfo.Name = jsonObject["CustomMaterial"][i]["name"].ToString();
                pipeMaterialInfo.Name2 = null;
                // ID is the position in "CustomMaterial", the same index InitalSoundSpeedData
                // takes as its id.
                pipeMaterialInfo.ID = i;
                pipeMaterialInfo.IsEnabled = true;
                SelectPipeMaterialViewModel.Instance.PipeMaterialInfos.Add(pipeMaterialInfo);
            }
        }


        /// <summary>
        /// Lists every file under File\select below the current directory, searching subfolders,
        /// numbers them from 1, and hands them to the view model.
        /// </summary>
        internal static void InitalAudioListData(string select)
        {
            AudioListViewModel.Instance.FileInfos.Clear();

            // Uses the process's current directory, while config.json is read from the application
            // base directory; the two can differ.
            string path = System.IO.Directory.GetCurrentDirectory() + "\\File\\" + select;
            int order = 1;
            var di = new System.IO.DirectoryInfo(path);
            foreach (var file in di.GetFiles("*", System.IO.SearchOption.AllDirectories))
            {
                Model.FileInfo model = new Model.FileInfo();
                model.Order = order++;
                // Keeps the name up to its first dot, so "rec.a.wav" becomes "rec"; a name without
                // a dot gives IndexOf -1 and Substring throws.
                model.FileName = file.Name.Substring(0, file.Name.IndexOf("."));
                model.FullPath = file.FullName;
                model.FileSize = file.Length;
                // Receives the file's LastWriteTime, not its creation time.
                model.CreationTimeUtc = file.LastWriteTime;
                AudioListViewModel.Instance.FileInfos.Add(model);
            }
            // Refreshes the view model's displayed list after all files are added.
            AudioListViewModel.Instance.RefreshShowFileInfos(false);

        }

        /// <summary>
        /// Resets the three custom materials to the names "自定义材质1" to "自定义材质3", both in the list
        /// and in config.json.
        /// </summary>
        internal static void UpdatePipeMaterialData()
        {
            // Removing index 13 three times drops the entries at 13, 14 and 15, since each removal
            // shifts the later ones down; the list must hold at least 16 items.
            SelectPipeMaterialViewModel.Instance.PipeMaterialInfos.RemoveAt(13);
            SelectPipeMaterialViewModel.Instance.PipeMaterialInfos.RemoveAt(13);
            SelectPipeMaterialViewModel.Instance.PipeMaterialInfos.RemoveAt(13);


            // The whole config is loaded so the rewrite below keeps every other setting in the
            // file.
            System.IO.StreamReader reader = new System.IO.StreamReader(System.AppDomain.CurrentDomain.BaseDirectory + "config.json");
            JObject jsonObject = (JObject)JsonConvert.DeserializeObject(reader.ReadToEnd());
            reader.Close();

            for (int i = 1; i < 4; i++)
            {
                

                // Renames each of the first three CustomMaterial entries to "自定义材质" plus its
                // number 1 to 3, keeping their ranges and speeds.
                jsonObject["CustomMaterial"][(i - 1)]["name"] = "自定义材质" + i;
                #region 保存JSON数据

                // Only Name is set on these entries, unlike InitalCustomizedPipeMaterialData,
                // which also sets ID and IsEnabled.
                PipeMaterialInfo materialInfo = new PipeMaterialInfo();
                materialInfo.Name = "自定义材质" + i;
                SelectPipeMaterialViewModel.Instance.PipeMaterialInfos.Add(materialInfo);

                // The file is rewritten on each pass with the whole object, so after the third
                // pass it holds all three new names; SerializeObject writes it without
                // indentation.
                System.IO.StreamWriter file = new System.IO.StreamWriter(System.AppDomain.CurrentDomain.BaseDirectory + "config.json");
                file.Write(JsonConvert.SerializeObject(jsonObject));
                file.Flush();
                file.Close();
                #endregion
            }




        }
    }
}
