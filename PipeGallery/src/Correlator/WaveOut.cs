/*
 * Plays PCM sound by letting NAudio pull each buffer from a caller's fill callback. It also keeps
 * a file that one thread appends to while another reads it. WaveOut sets up and starts playback in
 * its constructor. NAudio then calls FillWaveProvider.Read, which has fill write into a pinned
 * array and copies that array out. WaveFormat carries the PCM parameters used for both the buffer
 * length and NAudio's format.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace PipeGallery.Correlator
{
    /// <summary>
    /// 声音输出：bufferCount个各bufferSize字节的缓冲，由fill填充后经NAudio.WinMM播放
    /// </summary>
    public class WaveOut : IDisposable
    {
        private NAudio.Wave.WaveOut m_Player;

        /// <param name="device">设备号，-1为默认设备</param>
        public WaveOut(int device, WaveFormat format, int bufferSize, int bufferCount, BufferFillEventHandler fill)
        {
            m_Player = new NAudio.Wave.WaveOut();
            m_Player.DeviceNumber = device;
            m_Player.NumberOfBuffers = bufferCount;
            // Buffer length in milliseconds is bytes over bytes per second. The long keeps
            // bufferSize * 1000 from overflowing; 22500 bytes at 22500 bytes/s gives 1000 ms.
            m_Player.BufferMilliseconds = (int)((long)bufferSize * 1000 / format.nAvgBytesPerSec);
            m_Player.Init(new FillWaveProvider(format, fill));
            m_Player.Play();
        }

        public void Dispose()
        {
            if (m_Player != null)
            {
                m_Player.Dispose();
                // Clearing the field makes a second Dispose do nothing.
                m_Player = null;
            }
        }

        /// <summary>
        /// 每次读取都交给fill填充一块固定的内存
        /// </summary>
        private class FillWaveProvider : NAudio.Wave.IWaveProvider
        {
            private NAudio.Wave.WaveFormat _waveFormat;
            private BufferFillEventHandler _fill;

            public FillWaveProvider(WaveFormat format, BufferFillEventHandler fill)
            {
                _waveFormat = new NAudio.Wave.WaveFormat(format.nSamplesPerSec, format.wBitsPerSample, format.nChannels);
                _fill = fill;
            }

            public NAudio.Wave.WaveFormat WaveFormat
            {
                get { return _waveFormat; }
            }

            public int Read(Span<byte> buffer)
            {
                byte[] data = new byte[buffer.Length];
                // Pinning keeps the array from moving while fill writes through the raw address.
                // The finally block frees the handle even if fill throws.
                GCHandle handle = GCHandle.Alloc(data, GCHandleType.Pinned);
                try
                {
                    _fill(handle.AddrOfPinnedObject(), data.Length);
                }
                finally
                {
                    handle.Free();
                }
                data.CopyTo(buffer);
                // The full length is always reported, so playback never sees an end of data.
                return data.Length;
            }
        }
    }

    /// <summary>
    /// PCM声音格式
    /// </summary>
    public class WaveFormat
    {
        public int nChannels;
        public int nSamplesPerSec;
        public int nAvgBytesPerSec;
        public int wBitsPerSample;

        public WaveFormat(int rate, int bits, int channels)
        {
            nChannels = channels;
            nSamplesPerSec = rate;
            wBitsPerSample = bits;
            // For 7500 Hz, 24 bits and one channel: 7500 × 1 × 24 / 8 = 22500 bytes per second.
            nAvgBytesPerSec = rate * channels * bits / 8;
        }
    }

    /// <summary>
    /// 听音数据文件：可读可写，内容为7500Hz、24位、单声道的PCM（与ListenTagHandler拼出的字节一致）。
    /// 写入追加到文件末尾，不动读取位置；读、写与定位互斥（串口线程写，播放线程读）
    /// </summary>
    public class WaveOutStream : FileStream
    {
        private WaveFormat _format = new WaveFormat(7500, 24, 1);

        /// <summary>
        /// FileMode.Create empties any file already at path.
        /// </summary>
        public WaveOutStream(string path) : base(path, FileMode.Create, FileAccess.ReadWrite)
        {
        }

        public WaveFormat Format
        {
            get { return _format; }
        }

        public override long Position
        {
            get { lock (this) { return base.Position; } }
            set { lock (this) { base.Position = value; } }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (this)
            {
                return base.Read(buffer, offset, count);
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            lock (this)
            {
                // Saving and restoring the position lets the reader continue where it was, while
                // the new bytes land at the end.
                long readPosition = base.Position;
                base.Position = base.Length;
                base.Write(buffer, offset, count);
                base.Position = readPosition;
            }
        }
    }
}
