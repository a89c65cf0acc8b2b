/*
 * Checks parts of the shell outside the correlator: how AudioListViewModel orders its files, how
 * its file list is built from a folder, how SaveWav writes a WAV file, and whether the pipe ranges
 * DataFactory offers for a built-in material match CorrelatorDataSaveThread's sound-speed table.
 * Tests that create files or folders delete them when done.
 */
using System;
using System.IO;
using System.Linq;
using PipeGallery.Correlator;
using PipeGallery.Manage;
using PipeGallery.View;
using PipeGallery.ViewModel;
using Xunit;

// The view models and the correlator's maps are static and shared by every test class.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PipeGallery.Tests
{
    public class ShellTests
    {
        [Fact]
        public void AudioListOrdersByTheChosenFieldBothWays()
        {
            var list = AudioListViewModel.Instance;
            list.FileInfos.Clear();
            string[] names = { "b", "c", "a" };
            long[] sizes = { 300, 100, 200 };
            for (int i = 0; i < 3; i++)
            {
                // Creation times fall from b to a, one day apart, so descending creation order is
                // b, c, a.
                list.FileInfos.Add(new Model.FileInfo { Order = i + 1, FileName = names[i], FileSize = sizes[i], CreationTimeUtc = new DateTime(2026, 1, 3 - i) });
            }

            list.OrderField = OrderField.FileSize;
            // false sorts ascending and true sorts descending, for whichever OrderField is set.
            list.RefreshShowFileInfos(false);
            Assert.Equal(new long[] { 100, 200, 300 }, list.ShowFileInfos.Select(o => o.FileSize));
            list.RefreshShowFileInfos(true);
            Assert.Equal(new long[] { 300, 200, 100 }, list.ShowFileInfos.Select(o => o.FileSize));

            list.OrderField = OrderField.FileName;
            list.RefreshShowFileInfos(false);
            Assert.Equal(new[] { "a", "b", "c" }, list.ShowFileInfos.Select(o => o.FileName));

            list.OrderField = OrderField.CreationTimeUtc;
            list.RefreshShowFileInfos(true);
            Assert.Equal(new[] { "b", "c", "a" }, list.ShowFileInfos.Select(o => o.FileName));
        }

        [Fact]
        public void AudioListDataPointsEachFileAtItsOwnFolder()
        {
            // The file sits in a subfolder of File\audio, so FullPath must keep that subfolder.
            string path = Directory.GetCurrentDirectory() + "\\File\\audio";
            Directory.CreateDirectory(Path.Combine(path, "2026"));
            try
            {
                File.WriteAllText(Path.Combine(path, "2026", "音频_1.wav"), "");
                DataFactory.InitalAudioListData("audio");
                Assert.True(File.Exists(AudioListViewModel.Instance.FileInfos.Single().FullPath));
            }
            finally
            {
                Directory.Delete(path, true);
            }
        }

        [Fact]
        public void SavedAudioIsSixteenBitStereoOfBothSensorsInAFreshFile()
        {
            string path = "audio.test.wav";
            // The 1000 bytes already in the file show that CreateEmpty starts it afresh: the final
            // size is a 44-byte header plus 12 bytes of data.
            File.WriteAllBytes(path, new byte[1000]);
            SaveWav save = new SaveWav();
            FileStream fs = save.CreateEmpty(path);
            // Samples of A and B interleave per frame. ±5 maps to ±32767 with the fraction
            // dropped, so 2.5 gives 16383 and 1.0 gives 6553.
            save.WriteFilestream(fs, new[] { 2.5, -5.0 }, new[] { -2.5, 0.0 });
            save.WriteFilestream(fs, new[] { 5.0 }, new[] { 1.0 });
            // The header is written after all the data is in the file.
            save.WriteHeader(fs, 7500, 2);

            using (var reader = new NAudio.Wave.WaveFileReader(path))
            {
                Assert.Equal(new NAudio.Wave.WaveFormat(7500, 16, 2), reader.WaveFormat);
                byte[] data = new byte[100];
                Assert.Equal(12, reader.Read(data, 0, data.Length));
                Assert.Equal(new short[] { 16383, -16383, -32767, 0, 32767, 6553 }, Enumerable.Range(0, 6).Select(i => BitConverter.ToInt16(data, i * 2)));
            }
            Assert.Equal(44 + 12, new FileInfo(path).Length);
            File.Delete(path);
        }

        [Fact]
        public void PipeRangeDataListsTheRangesOfABuiltInMaterial()
        {
            DataFactory.InitalPipeRangeData("球铁");

            var ranges = SelectPipeRangeViewModel.Instance.PipeRangeInfos.Select(o => o.Range).ToList();
            // There are eight ranges, from 0-99mm up to the open-ended 1000+mm.
            Assert.Equal(8, ranges.Count);
            Assert.Equal("0-99mm", ranges[0]);
            Assert.Equal("1000+mm", ranges[7]);

            // The list offers the rows of the sound-speed table, which leave no diameter out.
            CorrelatorDataSaveThread.initMaterialVeloMaps();
            var rows = CorrelatorDataSaveThread.materialVeloMaps["球铁"];
            // A HighDiameter of -1 marks the open-ended last row and prints as '+'.
            Assert.Equal(ranges, rows.Select(v => v.LowDiameter + (v.HighDiameter == -1 ? "+" : "-" + v.HighDiameter) + "mm"));
            // Zip pairs each row with the one before it, so 100-199 must follow 0-99, and so on
            // down the table.
            Assert.All(rows.Skip(1).Zip(rows), p => Assert.Equal(p.Second.HighDiameter + 1, p.First.LowDiameter));
        }
    }
}
