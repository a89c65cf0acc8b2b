/*
 * Feeds hand-built byte frames into ManipulateSerialPort.receiveData and checks where their
 * contents land: voltage samples, status fields, listen and ranging files, and the statics of
 * CorrelatorDataSaveThread. Frame assembles a frame with its length and checksum, so a test can
 * alter one byte and adjust the checksum by hand. The constructor empties the three shared maps,
 * so no test sees data an earlier one left. Two tests drive WaveOutStream directly, one with a
 * fixed write-read sequence and one with a writer thread against a reading loop.
 */
using PipeGallery.Correlator;
using PipeGallery.ViewModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace PipeGallery.Tests
{
    // CorrelatorDataSaveThread's maps are static: every test that uses them belongs in this collection.
    [Collection("CorrelatorDataSaveThread")]
    public class SensorLinkTests
    {
        /// <summary>
        /// xUnit builds the class again for every test, so each test gets a fresh reader.
        /// </summary>
        private readonly ManipulateSerialPort msp = new ManipulateSerialPort();

        public SensorLinkTests()
        {
            CorrelatorDataSaveThread.devDataValueMap.Clear();
            CorrelatorDataSaveThread.devRangingDataValueMap.Clear();
            CorrelatorDataSaveThread.devStatusMaps.Clear();
        }

        // A5 | L | devCode, PDU (TrapRequest, 相关仪), tags (OID, length, value) | checksum | 5A
        private static byte[] Frame(string devCode, params (string oid, byte[] value)[] tags)
        {
            // The body holds the device code's bytes, then 4 and 0x82, then each tag as its OID
            // bytes, a two-byte big-endian value length and the value.
            var body = new List<byte>(Convert.FromHexString(devCode)) { 4, 0x82 };
            foreach (var (oid, value) in tags)
            {
                body.AddRange(Convert.FromHexString(oid));
                body.AddRange(new[] { (byte)(value.Length >> 8), (byte)value.Length });
                body.AddRange(value);
            }
            // The length after A5 counts the body only, high byte first.
            var frame = new List<byte> { 0xA5, (byte)(body.Count >> 8), (byte)body.Count };
            frame.AddRange(body);
            // The checksum is the low byte of the sum of the body bytes; the header and end marker
            // are not counted.
            frame.AddRange(new[] { (byte)body.Sum(b => b), (byte)0x5A });
            return frame.ToArray();
        }

        private static DevStatus Status(string devCode) => CorrelatorDataSaveThread.devStatusMaps[devCode];

        [Fact]
        public void CorrelatorBlockFromEachSensorLandsAsVoltageSamples()
        {
            // Each sample is three bytes, big-endian and signed: 00 01 00 is 256 and FF FF FF is
            // -1.
            msp.receiveData(Frame(DevCode.Dev1, ("C4410000", new byte[] { 0x00, 0x01, 0x00, 0x00, 0x00, 0x02 })));
            msp.receiveData(Frame(DevCode.Dev2, ("C4410000", new byte[] { 0x00, 0x00, 0x03, 0xFF, 0xFF, 0xFF })));

            double[] a = CorrelatorDataSaveThread.devDataValueMap[DevCode.Dev1].Single();
            double[] b = CorrelatorDataSaveThread.devDataValueMap[DevCode.Dev2].Single();
            // The block is 3750 samples long even though only two arrived.
            Assert.Equal(3750, a.Length);
            // A raw value v becomes v * 5 / 83.88607 / 100000; for 256 that is about 1.526e-4.
            Assert.Equal(256 * 5 / 83.88607 / 100000, a[0]);
            Assert.Equal(2 * 5 / 83.88607 / 100000, a[1]);
            Assert.Equal(3 * 5 / 83.88607 / 100000, b[0]);
            Assert.Equal(-1 * 5 / 83.88607 / 100000, b[1]);
        }

        [Fact]
        public void ASecondBlockFromSensorABeforeAnyFromBReplacesTheFirst()
        {
            msp.receiveData(Frame(DevCode.Dev1, ("C4410000", new byte[] { 0x00, 0x00, 0x01 })));
            msp.receiveData(Frame(DevCode.Dev1, ("C4410000", new byte[] { 0x00, 0x00, 0x02 })));
            msp.receiveData(Frame(DevCode.Dev2, ("C4410000", new byte[] { 0x00, 0x00, 0x03 })));

            // Until B sends a block, a new block from A replaces the one before, so the pair holds
            // A's second block and B's first.
            Assert.Equal(2 * 5 / 83.88607 / 100000, CorrelatorDataSaveThread.devDataValueMap[DevCode.Dev1].Single()[0]);
            Assert.Equal(3 * 5 / 83.88607 / 100000, CorrelatorDataSaveThread.devDataValueMap[DevCode.Dev2].Single()[0]);
        }

        [Fact]
        public void CellAndExceptionTagsSetStatusAndTheTickSetsTheFaultFlags()
        {
            // The cell tag sets Cell to 80 and the exception tag sets Status, and both tags share
            // one frame.
            msp.receiveData(Frame(DevCode.Dev1, ("60000020", new byte[] { 80 }), ("60000001", new byte[] { 0 })));
            msp.receiveData(Frame(DevCode.Dev2, ("60000001", new byte[] { 3 })));
            Assert.Equal("80", Status(DevCode.Dev1).Cell);
            Assert.Equal("0", Status(DevCode.Dev1).Status);
            Assert.Equal("3", Status(DevCode.Dev2).Status);

            // The flags start opposite to what the statuses imply, so the tick must change both of
            // them.
            HomePageViewModel.Instance.TransmitterAFault = true;
            HomePageViewModel.Instance.TransmitterBFault = false;
            // showSignal starts the timer. The loop waits up to 5 s, in 100 ms steps, for a tick
            // to clear collectData.
            msp.collectData = true;
            msp.showSignal();
            for (int i = 0; i < 50 && msp.collectData; i++)
            {
                Thread.Sleep(100);
            }
            // Stopping the timer keeps later ticks from touching the shared view model during
            // other tests.
            msp.timer.Stop();

            Assert.False(msp.collectData);
            Assert.False(HomePageViewModel.Instance.TransmitterAFault);
            Assert.True(HomePageViewModel.Instance.TransmitterBFault);
        }

        [Fact]
        public void ListenFramesAppendTheirHexToTheListenFile()
        {
            CorrelatorDataSaveThread.isSound = false; // no playback here
            // The listen file's name joins Date, Pipe and Listen. It is deleted first so the file
            // holds only these two frames.
            string path = "data\\listen\\听音数据" + CorrelatorDataSaveThread.Date + "." + CorrelatorDataSaveThread.Pipe + "." + CorrelatorDataSaveThread.Listen + ".txt";
            File.Delete(path);

            msp.receiveData(Frame(DevCode.Dev1, ("C4420000", new byte[] { 0x12, 0xAB })));
            msp.receiveData(Frame(DevCode.Dev1, ("C4420000", new byte[] { 0x0C, 0xD0 })));

            // Each frame's value is appended as upper-case hex with no separator, and listen
            // frames add nothing to devDataValueMap.
            Assert.Equal("12AB0CD0", File.ReadAllText(path));
            Assert.Empty(CorrelatorDataSaveThread.devDataValueMap);
            File.Delete(path);
        }

        // PlayWav.listen writes each block to the stream while the player's Filler reads on.
        [Fact]
        public void TheListenStreamGivesEachBlockOnceInOrder()
        {
            using (WaveOutStream stream = new WaveOutStream("listen.test"))
            {
                byte[] read = new byte[3];
                // The first block is read before two more are written, so the reads that follow
                // must give block 2 and then block 3, each whole and once.
                stream.Write(new byte[] { 1, 1, 1 }, 0, 3);
                stream.Read(read, 0, 3);
                stream.Write(new byte[] { 2, 2, 2 }, 0, 3);
                stream.Write(new byte[] { 3, 3, 3 }, 0, 3);
                Assert.Equal(3, stream.Read(read, 0, 3));
                Assert.Equal(new byte[] { 2, 2, 2 }, read);
                Assert.Equal(3, stream.Read(read, 0, 3));
                Assert.Equal(new byte[] { 3, 3, 3 }, read);
            }
            File.Delete("listen.test");
        }

        [Fact]
        public void TheListenStreamKeepsOrderWhileOneThreadWritesAndAnotherReads()
        {
            // There are 200 blocks of 22500 bytes, each filled with its own index, so any lost,
            // repeated or swapped block changes the bytes heard.
            const int blocks = 200, size = 22500;
            using (WaveOutStream stream = new WaveOutStream("listen.test"))
            {
                Thread writer = new Thread(() =>
                {
                    for (int i = 0; i < blocks; i++)
                    {
                        stream.Write(Enumerable.Repeat((byte)i, size).ToArray(), 0, size);
                    }
                });
                writer.Start();
                MemoryStream heard = new MemoryStream();
                byte[] buffer = new byte[size];
                bool writing;
                int get;
                do
                {
                    // IsAlive is read before Read. If the writer had already ended, a read of 0
                    // bytes means every block was taken, so the loop ends only in that case.
                    writing = writer.IsAlive;
                    get = stream.Read(buffer, 0, size);
                    heard.Write(buffer, 0, get);
                }
                while (writing || get > 0);
                Assert.Equal(Enumerable.Range(0, blocks).SelectMany(i => Enumerable.Repeat((byte)i, size)), heard.ToArray());
            }
            File.Delete("listen.test");
        }

        [Fact]
        public void TheTwentiethRangingFrameWritesTheRangingFile()
        {
            Func<string[]> files = () => Directory.GetFiles(".").Where(f => Path.GetFileName(f).StartsWith("data\\ranging\\" + DevCode.Dev2 + "-")).ToArray();
            foreach (string f in files())
            {
                File.Delete(f);
            }

            // No file may exist before the 20th frame, and each frame carries one byte, its own
            // index.
            for (int i = 0; i < 20; i++)
            {
                Assert.Empty(files());
                msp.receiveData(Frame(DevCode.Dev2, ("C4400000", new byte[] { (byte)i })));
            }

            string file = Assert.Single(files());
            // The file holds the 20 bytes as hex, 00 through 13, and Dev2's ranging buffer is
            // emptied once it is written.
            Assert.Equal(string.Concat(Enumerable.Range(0, 20).Select(i => i.ToString("X2"))), File.ReadAllText(file));
            Assert.Empty(CorrelatorDataSaveThread.devRangingDataValueMap[DevCode.Dev2]);
            File.Delete(file);
        }

        [Fact]
        public void AFrameSplitAcrossTwoReadsIsTaken()
        {
            byte[] frame = Frame(DevCode.Dev1, ("60000020", new byte[] { 55 }));

            // The first 5 bytes hold only the start of the frame, so nothing may be stored until
            // the rest arrives.
            msp.receiveData(frame[..5]);
            Assert.Empty(CorrelatorDataSaveThread.devStatusMaps);
            msp.receiveData(frame[5..]);

            Assert.Equal("55", Status(DevCode.Dev1).Cell);
        }

        [Fact]
        public void BytesBeforeAFrameAndAWrongChecksumAreSkipped()
        {
            byte[] bad = Frame(DevCode.Dev1, ("60000020", new byte[] { 1 }));
            // Raising the checksum by one makes Dev1's frame fail its check.
            bad[^2]++;

            // Junk bytes, including a lone 5A, come before the bad frame, and a good Dev2 frame
            // follows in the same read.
            msp.receiveData(new byte[] { 0x00, 0x5A, 0x13 }.Concat(bad).Concat(Frame(DevCode.Dev2, ("60000020", new byte[] { 2 }))).ToArray());

            Assert.False(CorrelatorDataSaveThread.devStatusMaps.ContainsKey(DevCode.Dev1));
            Assert.Equal("2", Status(DevCode.Dev2).Cell);
        }

        [Fact]
        public void AFrameThatThrowsIsDroppedAndTheNextIsTaken()
        {
            // A cell tag with no value byte throws in CellTag's constructor.
            msp.receiveData(Frame(DevCode.Dev1, ("60000020", new byte[0])).Concat(Frame(DevCode.Dev2, ("60000020", new byte[] { 2 }))).ToArray());

            // The failing first frame does not stop the second one in the same read.
            Assert.Equal("2", Status(DevCode.Dev2).Cell);
        }

        [Fact]
        public void AFrameFromAnotherDeviceTypeIsIgnored()
        {
            byte[] frame = Frame(DevCode.Dev1, ("60000020", new byte[] { 1 }));
            // The 0x82 byte at index 8 becomes 0x81, and the checksum is lowered by one to match,
            // so the frame still passes its check and differs only in that byte.
            frame[8] = 0x81;
            frame[^2]--;

            msp.receiveData(frame);

            Assert.Empty(CorrelatorDataSaveThread.devStatusMaps);
        }

        [Fact]
        public void TheRangingCommandParsesBackThroughTheReader()
        {
            // receiveData must read back a frame built by SenderClass. It leaves one ranging block
            // for Dev1 with no bytes in it.
            msp.receiveData(SenderClass.getFrame(DevCode.Dev1, 3, "C4400000"));

            Assert.Empty(CorrelatorDataSaveThread.devRangingDataValueMap[DevCode.Dev1].Single());
        }
    }
}
