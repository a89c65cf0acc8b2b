/*
 * Runs a two-sensor correlation session: CalculteSatus holds static state shared across threads,
 * and CalculteThread starts background threads that send wake-up commands and wait until
 * CorrelatorDataSaveThread.devDataValueMap holds data for both Dev1 and Dev2 before handing off to
 * the ClassCalculate singleton. exe drives a full measurement with an elapsed-time display, while
 * exe1 only fetches frequency waves. When a measurement ends, caculate restores the UI, saves a
 * screenshot, and advances the test counter kept in number.json. After the third or sixth test it
 * judges from the sorted distance lists whether the pipe section leaks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.IO;
using System.Timers;
using System.Windows.Forms;
using PipeGallery.Manage;
using System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PipeGallery.Model;
using PipeGallery.View;
using System.Drawing.Imaging;

namespace PipeGallery.Correlator
{
    /// <summary>
    /// Static state read and written by the UI and the worker threads, so every session shares and
    /// overwrites the same values.
    /// </summary>
    class CalculteSatus
    {
        public static FileStream wavFileStream;//data文件夹中生成的wav文件
        public static int totalNum = 1;
        public static int currNum = 1;
        public static double maxSnrIn = -1.0;//最大信噪比
        public static int maxFreLowIn = -1;//最大信噪比对应的低通值
        public static int maxFreHighIn = -1;//最大信噪比对应的高通值
        public static double timeDiff = 0;//相关函数估计的时延
        public static int sendCount = 0;
        public static int loadCount = 0;
        public static int calculateCount = 0;
        public static string diameterData = "";
        public static int lowDiameter = -1;
        public static int highDiameter = -1;
        public static int cutFreLow = -1; //干扰的起始值
        public static int cutFreHigh = -1;//干扰的结束值
        public static double lengthData = 0;//管线长度
        public static string MaterialData = "";//管线材料
        public static List<PipeMaterialData> MaterialDatas = new List<PipeMaterialData>();

        /// <summary>
        /// Sorted and read by index after the third and sixth test, so disAs must hold at least
        /// three entries at test 3, and both lists six entries at test 6; both are cleared after
        /// test 6.
        /// </summary>
        public static List<double> disAs = new List<double>();
        public static List<double> disBs = new List<double>();
        public static int elapseTime = 0;
        public static bool isListening = false;
        public static bool isCompleteCalculate = false;
        /// <summary>
        /// Set when caculate gives up waiting for data; it makes the post-run step reset the
        /// counter to 1 and skip the verdict.
        /// </summary>
        public static bool isCalculateStop = false;
        public static double[] corrCoeffVecAbs;//相关系数数组估计的Y轴坐标
        public static double[] disVec;//相关系数数组估计的X轴坐标
        public static double[] fx;
        public static double[] freA;
        public static double[] freB;
        /// <summary>
        /// getFreWave sets both flags together, on success and on timeout alike.
        /// </summary>
        public static bool isRedCollectComplete = false;
        public static bool isBlueCollectComplete = false;

        public static ManipulateSerialPort msp;

        /// <summary>
        /// 1 when the user does not confirm the prompt for the next test, 2 once a verdict has been
        /// shown.
        /// </summary>
        public static int createView = 0;//用于创建视图
    }
    class CalculteThread
    {
        public void exe()
        {
            // The port timer is stopped and collectData raised before the wake-up thread starts,
            // because that thread's loop ends as soon as the flag is false.
            CalculteSatus.msp.timer.Stop();
            CalculteSatus.msp.collectData = true;
            timer.Enabled = true;
            timer.Interval = 900;
            timer.Start();
            timer.Elapsed += new ElapsedEventHandler(showTimer);
            PipeGallery.ViewModel.HomePageViewModel.Instance.SNR = "";
            // Empty when LowPass is 0; otherwise, for example, LowPass 200 and HighPass 800 give
            // "200-800Hz".
            PipeGallery.ViewModel.HomePageViewModel.Instance.FilterValue = CorrelatorDataSaveThread.filterInfo.LowPass == 0 ? "" : CorrelatorDataSaveThread.filterInfo.LowPass.ToString() + "-" + CorrelatorDataSaveThread.filterInfo.HighPass.ToString() + "Hz";
            // The cut bounds default to -1, so a negative value on either side means no
            // interference band is shown.
            if (CalculteSatus.cutFreLow < 0 || CalculteSatus.cutFreHigh < 0)
            {
                PipeGallery.ViewModel.HomePageViewModel.Instance.InterfereValue = "-";
            }
            else
            {
                PipeGallery.ViewModel.HomePageViewModel.Instance.InterfereValue = CalculteSatus.cutFreLow.ToString() + "-" + CalculteSatus.cutFreHigh.ToString() + "Hz";
            }
            new Thread(new ThreadStart(this.collectData)) { IsBackground = true }.Start();

            new Thread(new ThreadStart(this.caculate)) { IsBackground = true }.Start();
            string line = "";
            string speed = "";
            // Builds one "\r"-separated row per material entry, such as "100mm,50m" followed by
            // the material, plus a matching sound-speed row.
            foreach (var item in CalculteSatus.MaterialDatas)
            {
                line = line + item.Diameter + "mm," + item.Length.ToString() + "m" + item.Material + "\r";
                speed = speed + item.Soundspeed.ToString() + "m/s\r";
            }
            PipeGallery.ViewModel.HomePageViewModel.Instance.PipeLine = line;
            PipeGallery.ViewModel.HomePageViewModel.Instance.SoundSpeed = speed;
            PipeGallery.ViewModel.HomePageViewModel.Instance.StartState = true;
            PipeGallery.ViewModel.HomePageViewModel.Instance.TransmitterADistance = 0.0f;
            PipeGallery.ViewModel.HomePageViewModel.Instance.TransmitterBDistance = 0.0f;
            PipeGallery.ViewModel.HomePageViewModel.Instance.BtnFilterIsEnabled = false;
            PipeGallery.ViewModel.HomePageViewModel.Instance.BtnSaveIsEnabled = true;
            PipeGallery.ViewModel.HomePageViewModel.Instance.BtnSnapshotIsEnabled = true;
            PipeGallery.ViewModel.HomePageViewModel.Instance.BtnAuditionIsEnabled = false;
            PipeGallery.ViewModel.HomePageViewModel.Instance.BtnResetIsEnabled = false;
            // Zeroes the previous plot arrays in place, keeping their lengths.
            if (CalculteSatus.corrCoeffVecAbs != null && CalculteSatus.disVec != null)
            {
                Array.Clear(CalculteSatus.corrCoeffVecAbs, 0, CalculteSatus.corrCoeffVecAbs.Length);
                Array.Clear(CalculteSatus.disVec, 0, CalculteSatus.disVec.Length);
            }
           
        }
        /// <summary>
        /// Starts the wake-ups and the frequency-wave fetch only; no elapsed timer runs, so
        /// getFreWave counts its own polls to time out.
        /// </summary>
        public void exe1()
        {
            CalculteSatus.msp.timer.Stop();
            CalculteSatus.msp.collectData = true;
            new Thread(new ThreadStart(this.collectData)) { IsBackground = true }.Start();
            new Thread(new ThreadStart(this.getFreWave)) { IsBackground = true }.Start();
        }
        /// <summary>
        /// Fires every 900 ms and adds one to passTime per tick, so the "s" shown advances slightly
        /// faster than real seconds; caculate also reads passTime as its timeout.
        /// </summary>
        private System.Timers.Timer timer = new System.Timers.Timer();
        private int passTime = 0;
        private void showTimer(object source, System.Timers.ElapsedEventArgs e)
        {
            PipeGallery.ViewModel.HomePageViewModel.Instance.Pass = passTime.ToString() + "s";
            passTime++;
        }
        /// <summary>
        /// Sends a wake-up, then sleeps 10 s, so clearing collectData takes effect only after the
        /// current sleep ends; both signal intensities are set to a fixed 6.
        /// </summary>
        private void collectData()
        {
            while (CalculteSatus.msp.collectData)
            {
                SenderClass.sendCorrelatorWakeUpCmd(CalculteSatus.msp.sp);

                System.Threading.Thread.Sleep(10000);
                PipeGallery.ViewModel.HomePageViewModel.Instance.TransmitterASignalIntensity = 6;
                PipeGallery.ViewModel.HomePageViewModel.Instance.TransmitterBSignalIntensity = 6;
            }
        }
        /// <summary>
        /// Polls every 100 ms. After about 600 polls (roughly 60 s) without data from both devices
        /// it gives up, stops the wake-ups and restarts the port timer. Both complete flags are set
        /// on timeout as well as on success.
        /// </summary>
        private void getFreWave()
        {
            int count = 0;
            while (!CorrelatorDataSaveThread.devDataValueMap.ContainsKey(DevCode.Dev1) || !CorrelatorDataSaveThread.devDataValueMap.ContainsKey(DevCode.Dev2))
            {
                Thread.Sleep(100);
                // The post-increment makes the 601st failed check trigger the timeout, about 60 s
                // after the start.
                if (count++ >= 600)
                {
                    System.Windows.MessageBox.Show("接收不到数据，请检查设备是否开启！");
                    CalculteSatus.msp.collectData = false;
                    CalculteSatus.msp.timer.Start();
                    CalculteSatus.isRedCollectComplete = true;
                    CalculteSatus.isBlueCollectComplete = true;
                    return;
                }
            }
            // Wake-ups stop and the port timer resumes before the computation, mirroring the
            // timeout path.
            CalculteSatus.msp.collectData = false;
            CalculteSatus.msp.timer.Start();
            ClassCalculate cal = ClassCalculate.Instance;
            cal.Device1 = DevCode.Dev1;
            cal.Device2 = DevCode.Dev2;
            cal.getFreWave();

            CalculteSatus.isRedCollectComplete = true;
            CalculteSatus.isBlueCollectComplete = true;
        }
        /// <summary>
        /// Waits for both devices' data; it gives up after 60 timer ticks (about 54 s at 900 ms),
        /// or at once if the UI has cleared StartState.
        /// </summary>
        private void caculate()
        {
            bool received = true;
            while (!CorrelatorDataSaveThread.devDataValueMap.ContainsKey(DevCode.Dev1) || !CorrelatorDataSaveThread.devDataValueMap.ContainsKey(DevCode.Dev2))
            {
                Thread.Sleep(100);
                if (passTime >= 60)
                {
                    CalculteSatus.isCalculateStop = true;
                    System.Windows.MessageBox.Show("接收不到数据，请重启软件");
                    received = false;
                    break;
                }
                if (PipeGallery.ViewModel.HomePageViewModel.Instance.StartState == false)
                {
                    CalculteSatus.isCalculateStop = true;
                    received = false;
                    break;
                }
            }
            // The correlation runs only when both devices' data arrived; the cleanup below runs in
            // every case.
            if (received)
            {
                ClassCalculate cal = ClassCalculate.Instance;
                cal.Device1 = DevCode.Dev1;
                cal.Device2 = DevCode.Dev2;
                cal.execute();
            }
            // Stops the display timer, waits 1 s, restores the buttons and restarts the port
            // timer. Clearing devDataValueMap makes the next session wait for fresh data.
            timer.Stop();
            passTime = 0;
            System.Threading.Thread.Sleep(1000);
            PipeGallery.ViewModel.HomePageViewModel.Instance.StartState = false;
            CalculteSatus.msp.collectData = false;
            PipeGallery.ViewModel.HomePageViewModel.Instance.BtnFilterIsEnabled = false;
            PipeGallery.ViewModel.HomePageViewModel.Instance.BtnSaveIsEnabled = false;
            PipeGallery.ViewModel.HomePageViewModel.Instance.BtnAuditionIsEnabled = false;
            PipeGallery.ViewModel.HomePageViewModel.Instance.BtnResetIsEnabled = true;
            PipeGallery.ViewModel.HomePageViewModel.Instance.BtnStartIsEnabled = true;
            CalculteSatus.msp.timer.Start();
            CorrelatorDataSaveThread.devDataValueMap.Clear();
            //对测试界面进行抓取快照

            int intScreenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            int intScreenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
            using System.Drawing.Bitmap img = new System.Drawing.Bitmap(intScreenWidth, intScreenHeight);
            using System.Drawing.Graphics memoryGrapohics = System.Drawing.Graphics.FromImage(img);
            memoryGrapohics.CopyFromScreen(0, 0, 0, 0, new System.Drawing.Size(intScreenWidth, intScreenHeight), System.Drawing.CopyPixelOperation.SourceCopy);
            MemoryStream ms = new MemoryStream();
            //将图片保存到IO流中
            img.Save(ms, ImageFormat.Png);
            //利用文件流，将IO流保存到文件中去  

            FileStream file = new FileStream("data\\locate\\测试报告" + CorrelatorDataSaveThread.Date + "." + CorrelatorDataSaveThread.Pipe.ToString() + "\\快照." + CorrelatorDataSaveThread.Locate.ToString() + "." + DateTime.Now.ToString("HHmmss") + ".png", FileMode.OpenOrCreate);
            (new BinaryWriter(file)).Write(ms.ToArray());
            file.Close();
            ms.Close();


            //更改locate和测试报告文件夹中的序号
            string json = System.IO.File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "number.json", Encoding.UTF8);
            JObject jo = JObject.Parse(json);
            int count = Convert.ToInt32(jo["locate"].ToString());
            int number = count;
            if (count < 6)
            {
                count++;
            }
            else
            {
                count = 1;
            }
            jo["locate"] = count;
            CorrelatorDataSaveThread.Locate = count;
            writeJsonFile(jo);

            
          
            // A stopped session resets the counter to 1 and skips the chart snapshot and the
            // verdict.
            if (CalculteSatus.isCalculateStop)
            {
                jo["locate"] = 1;
                CorrelatorDataSaveThread.Locate = 1;
                writeJsonFile(jo);
                return;
            }
            // Copies the home-page chart's column list into a new chart entry under a fresh Guid
            // and records that id in SnapshotList.
            if (number <= 6)
            {
                PipeGallery.Model.ColumnGroupInfo temp = Manage.DataFactory.ChartBaseDictionary[DataFactory.HomePageChartId] as ColumnGroupInfo;
                PipeGallery.Model.ColumnGroupInfo coll = new ColumnGroupInfo();
                coll.ColumnListInfo = temp.ColumnListInfo;
                coll.ID = Guid.NewGuid().ToString();
                Manage.DataFactory.SnapshotList.Add(coll.ID);
                Manage.DataFactory.ChartBaseDictionary[coll.ID] = coll;
                // After test 3, on the UI thread, the three sorted A distances are checked. If
                // either adjacent gap is under 2, for example 10.0, 11.5, 20.0, the user is asked
                // for three more tests. Otherwise the section is declared leak-free, the display
                // is cleared and the counter resets to 1.
                if (number == 3)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        CalculteSatus.disAs.Sort();
                        if ((CalculteSatus.disAs[2] - CalculteSatus.disAs[1] < 2) || (CalculteSatus.disAs[1] - CalculteSatus.disAs[0] < 2))
                        {
                            if (new PopupWindow("需要再测试3次", null).ShowDialog() != true)
                            {
                                CalculteSatus.createView = 1;
                            }
                        }
                        else
                        {
                            new PopupWindow("这段管线不存在泄漏", null).ShowDialog();
                            CalculteSatus.createView = 2;
                            PipeGallery.ViewModel.HomePageViewModel.Instance.TransmitterADistance = 0.0f;
                            PipeGallery.ViewModel.HomePageViewModel.Instance.TransmitterBDistance = 0.0f;
                            PipeGallery.ViewModel.HomePageViewModel.Instance.FilterValue = "";
                            PipeGallery.ViewModel.HomePageViewModel.Instance.InterfereValue = "";
                            PipeGallery.ViewModel.HomePageViewModel.Instance.SNR = "";
                            PipeGallery.ViewModel.HomePageViewModel.Instance.Pass = "";
                            jo["locate"] = 1;
                            CorrelatorDataSaveThread.Locate = 1;
                            writeJsonFile(jo);
                        }
                    }));
                    return;
                }
                // After test 6 a cluster of A distances within 2 m is sought: all six, else the
                // lowest five, else the highest five. For example, 10, 10.5, 11, 11.2, 11.5, 15
                // fails the first test (15 - 10 = 5) but passes the second (11.5 - 10 = 1.5),
                // giving disA = 54.2 / 5 = 10.84.
                if (number == 6)
                {
                    CalculteSatus.disAs.Sort();
                    CalculteSatus.disBs.Sort();
                    string mass = "";
                    double disA = 0.0f;
                    double disB = 0.0f;
                    if ((CalculteSatus.disAs[5] - CalculteSatus.disAs[0]) < 2)
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            disA += CalculteSatus.disAs[i];
                            // B is read as disBs[5 - i], pairing the i-th smallest A with the i-th
                            // largest B; B's own spread is not checked.
                            disB += CalculteSatus.disBs[5 - i];
                        }
                        disA = disA / 6;
                        disB = disB / 6;
                        mass += "这段管线存在泄漏";
                    }
                    else if ((CalculteSatus.disAs[4] - CalculteSatus.disAs[0]) < 2)
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            disA += CalculteSatus.disAs[i];
                            disB += CalculteSatus.disBs[5 - i];
                        }
                        disA = disA / 5;
                        disB = disB / 5;
                        mass += "这段管线存在泄漏";
                    }
                    else if ((CalculteSatus.disAs[5] - CalculteSatus.disAs[1]) < 2)
                    {
                        for (int i = 1; i < 6; i++)
                        {
                            disA += CalculteSatus.disAs[i];
                            disB += CalculteSatus.disBs[5 - i];
                        }
                        disA = disA / 5;
                        disB = disB / 5;
                        mass += "这段管线存在泄漏";
                    }
                    else
                    {
                        // With no cluster, both distances are shown as 0 and the section is
                        // reported leak-free.
                        disA = 0.0f;
                        disB = 0.0f;
                        mass += "这段管线不存在泄漏";
                    }
                    // Both lists are emptied so the next six-test round starts fresh.
                    CalculteSatus.disAs.Clear();
                    CalculteSatus.disBs.Clear();
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        new PopupWindow(mass, null).ShowDialog();
                    }));
                    CalculteSatus.createView = 2;
                    PipeGallery.ViewModel.HomePageViewModel.Instance.TransmitterADistance = Math.Round(disA, 2);
                    PipeGallery.ViewModel.HomePageViewModel.Instance.TransmitterBDistance = Math.Round(disB, 2);
                    PipeGallery.ViewModel.HomePageViewModel.Instance.FilterValue = "";
                    PipeGallery.ViewModel.HomePageViewModel.Instance.InterfereValue = "";
                    PipeGallery.ViewModel.HomePageViewModel.Instance.SNR = "";
                    PipeGallery.ViewModel.HomePageViewModel.Instance.Pass = "";
                    // CorrelatorDataSaveThread.Locate is not set here because it already wrapped
                    // to 1 above.
                    jo["locate"] = 1;
                    writeJsonFile(jo);
                }
                else
                {
                    // Tests 1, 2, 4 and 5 only prompt for the next test. For example, 2 gives
                    // "test 3 (at least 3)" and 4 gives "test 5 (of 6)". If the dialog is not
                    // confirmed, createView becomes 1.
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        string mass = "";
                        if (number <= 3)
                        {
                            mass += "需进行第" + (++number).ToString() + "次测试（至少测3次）";
                        }
                        else
                        {
                            mass += "需进行第" + (++number).ToString() + "次测试（共6次）";
                        }
                        if (new PopupWindow(mass, null).ShowDialog() != true)
                        {
                            CalculteSatus.createView = 1;
                        }
                    }));
                }
            }
        }
        /// <summary>
        /// Overwrites number.json in the application base directory with the whole object, not just
        /// the changed key.
        /// </summary>
        private void writeJsonFile(JObject jo)
        {
            StreamWriter sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "number.json");
            sw.Write(JsonConvert.SerializeObject(jo));
            sw.Flush();
            sw.Close();
        }
    }
}
