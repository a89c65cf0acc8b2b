/*
 * Computes leak location and spectra for two sensors through one shared Correlator, and writes the
 * outputs to CalculteSatus and HomePageViewModel. Device1 and Device2 must be set first, because
 * both methods look up CorrelatorDataSaveThread.devDataValueMap by them. getFreWave uses only the
 * newest block of each device. execute first turns the pipe segments into a total length and a
 * single sound speed. It then computes blocks 1 to totalNum in order, feeding the SNR and band
 * returned by each locating call into the next one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MathWorks.MATLAB.NET.Arrays;
using Newtonsoft.Json.Linq;
using PipeGallery.ViewModel;

namespace PipeGallery.Correlator
{
    /// <summary>
    /// 相关计算：把两台设备采集的数据交给CorrelatorSingle计算，结果写入CalculteSatus
    /// </summary>
    class ClassCalculate
    {
        #region 类型成员
        //采样率
        private const double fs = 7500;
        //传感器A
        private string device1 = "";
        //传感器B
        private string device2 = "";
        //所有计算共用一个相关器
        private CorrelatorSingle.Correlator correlator = new CorrelatorSingle.Correlator();

        /// <summary>
        /// Created on the first read of Instance and returned on every later read.
        /// </summary>
        private static ClassCalculate _instance = null;

        public string Device1
        {
            get
            {
                return device1;
            }

            set
            {
                device1 = value;
            }
        }

        public string Device2
        {
            get
            {
                return device2;
            }

            set
            {
                device2 = value;
            }
        }
        #endregion

        #region 单例模式
        public static ClassCalculate Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ClassCalculate();
                }
                return _instance;
            }
        }
        #endregion

        #region 成员方法
        /// <summary>
        /// 频谱：取两台设备最后一组数据
        /// </summary>
        public void getFreWave()
        {
            // An unknown device code throws KeyNotFoundException. An empty list makes Count - 1
            // equal -1, which throws ArgumentOutOfRangeException.
            List<double[]> listA = CorrelatorDataSaveThread.devDataValueMap[device1];
            List<double[]> listB = CorrelatorDataSaveThread.devDataValueMap[device2];
            MWNumericArray vecA = listA[listA.Count - 1];
            MWNumericArray vecB = listB[listB.Count - 1];
            MWNumericArray fre = fs;

            MWArray[] result = correlator.getFreWave(3, vecA, vecB, fre);
            CalculteSatus.fx = ((MWNumericArray)result[0]).ToVector();
            CalculteSatus.freA = ((MWNumericArray)result[1]).ToVector();
            CalculteSatus.freB = ((MWNumericArray)result[2]).ToVector();
        }

        /// <summary>
        /// 定位：设了干扰频段时用typicalFreInter，否则用locating
        /// </summary>
        public void execute()
        {
            //总长度与等效声速
            double dis = 0;
            double time = 0;
            // The speed is total length over total travel time. For example, 100 m at 1000 m/s
            // plus 200 m at 1500 m/s gives 300 / (0.1 + 0.1333) ≈ 1285.7 m/s. An empty list gives
            // 0 / 0, which is NaN.
            foreach (PipeMaterialData item in CalculteSatus.MaterialDatas)
            {
                dis += item.Length;
                time += item.Length / item.Soundspeed;
            }
            double velo = dis / time;
            PipeMaterial.Init();
            int material = 0;
            // If MaterialData is not in the map, TryGetValue leaves material at 0.
            PipeMaterial.MaterialMap.TryGetValue(CalculteSatus.MaterialData, out material);

            //number.json的locate是本次的序号：一组从第1次开始时，丢弃之前各组的距离
            JObject jo = JObject.Parse(File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "number.json", Encoding.UTF8));
            // The file is read on every call, so a missing file throws before any computation.
            if (Convert.ToInt32(jo["locate"].ToString()) == 1)
            {
                CalculteSatus.disAs.Clear();
                CalculteSatus.disBs.Clear();
            }

            MWNumericArray fre = fs;
            MWNumericArray d = dis;
            MWNumericArray v = velo;
            // Reset so that the first locating call of this run gets -1 for all three, not values
            // left over from the previous run.
            CalculteSatus.maxSnrIn = -1;
            CalculteSatus.maxFreLowIn = -1;
            CalculteSatus.maxFreHighIn = -1;
            // currNum is 1-based and shared through CalculteSatus. Block currNum is read at index
            // currNum - 1, so totalNum must not exceed the number of stored blocks of either
            // device.
            for (CalculteSatus.currNum = 1; CalculteSatus.currNum <= CalculteSatus.totalNum; CalculteSatus.currNum++)
            {
                MWNumericArray vecA = CorrelatorDataSaveThread.devDataValueMap[device1][CalculteSatus.currNum - 1];
                MWNumericArray vecB = CorrelatorDataSaveThread.devDataValueMap[device2][CalculteSatus.currNum - 1];
                MWArray[] result;
                // Both cut bounds must be 0 or more to select typicalFreInter; a negative value in
                // either one selects locating.
                if (CalculteSatus.cutFreLow >= 0 && CalculteSatus.cutFreHigh >= 0)
                {
                    MWNumericArray freLow = CalculteSatus.cutFreLow;
                    MWNumericArray freHigh = CalculteSatus.cutFreHigh;
                    result = correlator.typicalFreInter(6, vecA, vecB, fre, freLow, freHigh, d, v);
                }
                else
                {
                    MWNumericArray mat = material;
                    MWNumericArray diamLow = CalculteSatus.lowDiameter;
                    MWNumericArray diamHigh = CalculteSatus.highDiameter;
                    MWNumericArray num = CalculteSatus.currNum;
                    MWNumericArray snrIn = CalculteSatus.maxSnrIn;
                    MWNumericArray freLowIn = CalculteSatus.maxFreLowIn;
                    MWNumericArray freHighIn = CalculteSatus.maxFreHighIn;
                    result = correlator.locating(8, vecB, vecA, fre, d, v, mat, diamLow, diamHigh, num, snrIn, freLowIn, freHighIn);
                    // Outputs 5 to 7 become inputs of the next block's call. The band edges are
                    // cast to int, which drops any fraction.
                    CalculteSatus.maxSnrIn = ((MWNumericArray)result[5]).ToScalarDouble();
                    CalculteSatus.maxFreLowIn = (int)((MWNumericArray)result[6]).ToScalarDouble();
                    CalculteSatus.maxFreHighIn = (int)((MWNumericArray)result[7]).ToScalarDouble();
                    CorrelatorDataSaveThread.filterInfo.LowPass = CalculteSatus.maxFreLowIn;
                    CorrelatorDataSaveThread.filterInfo.HighPass = CalculteSatus.maxFreHighIn;
                    CorrelatorDataSaveThread.isNoFilter = false;
                    // The text is the two edges joined by a dash, such as "1000-1500Hz".
                    HomePageViewModel.Instance.FilterValue = CorrelatorDataSaveThread.filterInfo.LowPass.ToString() + "-" + CorrelatorDataSaveThread.filterInfo.HighPass.ToString() + "Hz";
                }
                // These three are overwritten for each block, so only the last block's values
                // remain, while disAs and disBs gain one entry per block.
                CalculteSatus.corrCoeffVecAbs = ((MWNumericArray)result[0]).ToVector();
                CalculteSatus.disVec = ((MWNumericArray)result[1]).ToVector();
                CalculteSatus.timeDiff = ((MWNumericArray)result[2]).ToScalarDouble();
                CalculteSatus.disAs.Add(((MWNumericArray)result[3]).ToScalarDouble());
                CalculteSatus.disBs.Add(((MWNumericArray)result[4]).ToScalarDouble());
                HomePageViewModel.Instance.SNR = Math.Round(((MWNumericArray)result[5]).ToScalarDouble(), 2).ToString();
            }
            HomePageViewModel.Instance.TotalDistance = dis;
            HomePageViewModel.Instance.SpeedValue = Math.Round(velo, 2).ToString() + "m/s";
        }
        #endregion
    }
}
