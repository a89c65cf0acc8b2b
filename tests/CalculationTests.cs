/*
 * Runs the leak-location pipeline of ClassCalculate end to end on synthetic sensor data. It checks
 * the distances, band and filter state that the pipeline leaves in CalculteSatus,
 * CorrelatorDataSaveThread and HomePageViewModel. SetUp fills devDataValueMap with one block per
 * sensor and resets every static setting the calculation reads, so each test calls it before
 * execute or getFreWave. AssertLeakAt90m then checks the shared results. Two tests rewrite
 * number.json or config.json beside the assembly and restore or remove them in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using PipeGallery.Correlator;
using PipeGallery.Manage;
using PipeGallery.ViewModel;
using Xunit;

namespace PipeGallery.Tests
{
    /// <summary>
    /// ClassCalculate over devDataValueMap: sensor B hears the noise 0.1 s after A on one 300 m
    /// segment at 1200 m/s, so the leak is 90 m from A and 210 m from B. The custom-material
    /// branches of DataFactory read config.json beside the test assembly.
    /// </summary>
    [Collection("CorrelatorDataSaveThread")]
    public class CalculationTests
    {
        private static void SetUp(Func<int, double> extraA, int cutLow, int cutHigh)
        {
            // Both blocks are 3750 samples long. The shift of 750 samples is 0.1 s at the 7500 Hz
            // sample rate that the tones below assume.
            const int length = 3750, shift = 750;
            // A fixed seed keeps the noise, and so the located peak, the same on every run.
            Random random = new Random(3);
            double[] source = Enumerable.Range(0, length + shift).Select(i => random.NextDouble() - 0.5).ToArray();
            CorrelatorDataSaveThread.devDataValueMap.Clear();
            // Dev1 gets source[750..] and Dev2 gets source[0..3750], so sample i of Dev1 equals
            // sample i + 750 of Dev2 and B hears each sound 750 samples later. With 300 m at 1200
            // m/s, (300 - x) - x = 120 gives x = 90 m from A. extraA adds a signal to Dev1 alone.
            CorrelatorDataSaveThread.devDataValueMap[DevCode.Dev1] = new() { source.Skip(shift).Select((x, i) => x + extraA(i)).ToArray() };
            CorrelatorDataSaveThread.devDataValueMap[DevCode.Dev2] = new() { source.Take(length).ToArray() };
            // It is set to true here so a test can see whether execute changes it.
            CorrelatorDataSaveThread.isNoFilter = true;
            CalculteSatus.MaterialDatas.Clear();
            // This is the only material row. Its 300 m length and 1200 m/s speed drive the
            // expected distances, and its diameter of 100 falls in the 100-199 range set below.
            CalculteSatus.MaterialDatas.Add(new PipeMaterialData { Material = "球铁", Diameter = "100", Length = 300, Soundspeed = 1200 });
            CalculteSatus.MaterialData = "球铁";
            CalculteSatus.lowDiameter = 100;
            CalculteSatus.highDiameter = 199;
            // A value of -1 for both bounds leaves no band out; otherwise cutFreLow to cutFreHigh
            // Hz is the band left out.
            CalculteSatus.cutFreLow = cutLow;
            CalculteSatus.cutFreHigh = cutHigh;
            CalculteSatus.totalNum = 1;
            // disAs and disBs collect one entry per run of a series, so they are emptied here for
            // Single() in AssertLeakAt90m.
            CalculteSatus.disAs.Clear();
            CalculteSatus.disBs.Clear();
            ClassCalculate.Instance.Device1 = DevCode.Dev1;
            ClassCalculate.Instance.Device2 = DevCode.Dev2;
        }

        private static void AssertLeakAt90m()
        {
            Assert.InRange(CalculteSatus.disAs.Single(), 88, 92);
            Assert.InRange(CalculteSatus.disBs.Single(), 208, 212);
            double[] coeff = CalculteSatus.corrCoeffVecAbs;
            // The distance at the largest absolute correlation coefficient must also be the leak,
            // not only the reported distances.
            Assert.InRange(CalculteSatus.disVec[Array.IndexOf(coeff, coeff.Max())], 88, 92);
            // TotalDistance must equal the material row's length.
            Assert.Equal(300, HomePageViewModel.Instance.TotalDistance);
        }

        [Fact]
        public void ExecuteLocatesTheLeakAndKeepsTheBandUsed()
        {
            SetUp(i => 0, -1, -1);
            ClassCalculate.Instance.execute();
            AssertLeakAt90m();
            // With no band left out, execute clears isNoFilter and reports the 400 Hz band it used
            // in FilterValue in the form low-highHz.
            Assert.False(CorrelatorDataSaveThread.isNoFilter);
            Assert.Equal(400, CalculteSatus.maxFreHighIn - CalculteSatus.maxFreLowIn);
            Assert.Equal(CalculteSatus.maxFreLowIn + "-" + CalculteSatus.maxFreHighIn + "Hz", HomePageViewModel.Instance.FilterValue);
        }

        [Fact]
        public void ASeriesKeepsItsRunsAndTheNextSeriesStartsOverAtRunOne()
        {
            // number.json must already exist beside the assembly, because its contents are read
            // before the test changes them.
            string path = AppDomain.CurrentDomain.BaseDirectory + "number.json";
            string saved = File.ReadAllText(path);
            try
            {
                SetUp(i => 0, -1, -1);
                // Runs 1 and 2, then a stop: CalculteThread writes locate 1 for the next series.
                foreach (int locate in new[] { 1, 2, 1 })
                {
                    // Each pass writes locate into number.json before execute. Locate 2 adds a
                    // second entry to disAs, and locate 1 after it starts a new list of one, so
                    // the count equals locate on every pass.
                    File.WriteAllText(path, "{\"date\":\"\",\"pipe\":1,\"locate\":" + locate + ",\"listen\":1}");
                    ClassCalculate.Instance.execute();
                    Assert.Equal(locate, CalculteSatus.disAs.Count);
                }
                // The last series holds one run, which Single() in the check needs.
                AssertLeakAt90m();
            }
            finally
            {
                File.WriteAllText(path, saved);
            }
        }

        [Fact]
        public void ExecuteWithAnInterferenceBandLeavesItOutAndStillLocates()
        {
            // A tone both sensors hear at once sits inside the band that is left out.
            SetUp(i => 0, 1100, 1300);
            // A 1200 Hz tone of amplitude 3 goes into both sensors at the same index, so it
            // correlates at zero delay. It lies inside the 1100-1300 Hz band given to SetUp.
            CorrelatorDataSaveThread.devDataValueMap[DevCode.Dev2][0] = CorrelatorDataSaveThread.devDataValueMap[DevCode.Dev2][0].Select((x, i) => x + 3 * Math.Sin(2 * Math.PI * 1200 * i / 7500)).ToArray();
            CorrelatorDataSaveThread.devDataValueMap[DevCode.Dev1][0] = CorrelatorDataSaveThread.devDataValueMap[DevCode.Dev1][0].Select((x, i) => x + 3 * Math.Sin(2 * Math.PI * 1200 * i / 7500)).ToArray();
            ClassCalculate.Instance.execute();
            AssertLeakAt90m();
            // When a band is left out, isNoFilter stays as SetUp set it.
            Assert.True(CorrelatorDataSaveThread.isNoFilter);
        }

        [Fact]
        public void GetFreWavePutsTheSpectrumPeakAtTheTone()
        {
            // An 800 Hz tone of amplitude 2 goes to sensor A only.
            SetUp(i => 2 * Math.Sin(2 * Math.PI * 800 * i / 7500), -1, -1);
            ClassCalculate.Instance.getFreWave();
            // The frequency at the peak of A's spectrum must be within 2 Hz of the tone.
            Assert.InRange(CalculteSatus.fx[Array.IndexOf(CalculteSatus.freA, CalculteSatus.freA.Max())], 798, 802);
            Assert.Equal(CalculteSatus.fx.Length, CalculteSatus.freB.Length);
        }

        [Fact]
        public void CustomMaterialRangesAndSpeedsComeFromConfigJson()
        {
            string path = AppDomain.CurrentDomain.BaseDirectory + "config.json";
            string saved = File.Exists(path) ? File.ReadAllText(path) : null;
            try
            {
                // There are three custom materials, and only the first has ranges and speeds, two
                // of each, paired by position.
                File.WriteAllText(path, "{\"CustomMaterial\":[{\"name\":\"自定义材质1\",\"range\":[\"100-200\",\"200-300\"],\"speed\":[\"1100\",\"1000\"]},"
                    + "{\"name\":\"自定义材质2\",\"range\":[],\"speed\":[]},{\"name\":\"自定义材质3\",\"range\":[],\"speed\":[]}]}");
                DataFactory.InitalPipeRangeData("自定义材质1");
                Assert.Equal(new[] { "100-200mm", "200-300mm" }, SelectPipeRangeViewModel.Instance.PipeRangeInfos.Select(o => o.Range));
                // Rows are numbered from 1, and each range is split at '-' into MinRange and
                // MaxRange beside its speed.
                DataFactory.InitalSoundSpeedData(0);
                Assert.Equal(new[] { "1:100-200:1100", "2:200-300:1000" }, SoundSpeedEditViewModel.Instance.SoundSpeedInfos.Select(o => o.Order + ":" + o.MinRange + "-" + o.MaxRange + ":" + o.Speed));

                // Renaming the custom materials keeps their ranges.
                SelectPipeMaterialViewModel.Instance.PipeMaterialInfos.Clear();
                DataFactory.InitalPipeMaterialData();
                DataFactory.InitalCustomizedPipeMaterialData();
                DataFactory.UpdatePipeMaterialData();
                DataFactory.InitalPipeRangeData("自定义材质1");
                Assert.Equal(new[] { "100-200mm", "200-300mm" }, SelectPipeRangeViewModel.Instance.PipeRangeInfos.Select(o => o.Range));
            }
            finally
            {
                // config.json is removed if it did not exist before; otherwise its old text is
                // written back.
                if (saved == null)
                {
                    File.Delete(path);
                }
                else
                {
                    File.WriteAllText(path, saved);
                }
            }
        }
    }
}
