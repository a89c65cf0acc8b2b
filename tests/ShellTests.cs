using System;
using System.Linq;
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
                list.FileInfos.Add(new Model.FileInfo { Order = i + 1, FileName = names[i], FileSize = sizes[i], CreationTimeUtc = new DateTime(2026, 1, 3 - i) });
            }

            list.OrderField = OrderField.FileSize;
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
        public void PipeRangeDataListsTheRangesOfABuiltInMaterial()
        {
            DataFactory.InitalPipeRangeData("球铁");

            var ranges = SelectPipeRangeViewModel.Instance.PipeRangeInfos.Select(o => o.Range).ToList();
            Assert.Equal(8, ranges.Count);
            Assert.Equal("0-99mm", ranges[0]);
            Assert.Equal("1000+mm", ranges[7]);
        }
    }
}
