/*
 * Plays audio by feeding a wave-out player from a stream opened on the file "listen" in the
 * current working directory. One shared instance comes from getInstance. initWaveOut opens the
 * stream, takes its format and creates the player, which pulls data through Filler, while listen
 * writes incoming bytes into the same stream. Stop releases the player and then the stream;
 * Dispose and the finalizer release only the player.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace PipeGallery.Correlator
{
    public class PlayWav
    {
        private WaveOut m_Player;
        private WaveFormat m_Format;

        bool isPlaying;

        WaveOutStream waveOutStream;

        static PlayWav instance;

        private PlayWav() { 
        
        }

        public static PlayWav getInstance() {
            if (instance == null) {
                instance = new PlayWav();
            }

            return instance;
        }

        public void initWaveOut()
        {
            try
            {
                // The path is built from the process's current working directory, so it moves if
                // that directory changes.
                WaveOutStream os = new WaveOutStream(System.IO.Directory.GetCurrentDirectory()+"\\listen");
                this.m_Format = os.Format;
                this.waveOutStream = os;
            }
            catch (Exception)
            {
                // If the constructor throws, the stream field keeps its earlier value, which
                // CloseFile closes and clears, so no player is created below.
                CloseFile();
            }

            if (this.waveOutStream != null)
            {
                this.waveOutStream.Position = 0;
                // Filler is passed to the player here as its callback for filling audio buffers.
                this.m_Player = new WaveOut(-1, this.m_Format, this.m_Format.nAvgBytesPerSec, 20, new BufferFillEventHandler(this.Filler));
                this.isPlaying = true;
            }
        }

        public void Stop()
        {
            if (this.m_Player != null)
            {
                try
                {
                    this.m_Player.Dispose();
                }
                finally
                {
                    this.m_Player = null;
                }
            }
            CloseFile();
        }

        private void CloseFile()
        {
            if (this.waveOutStream != null)
            {
                try
                {
                    this.waveOutStream.Close();
                }
                finally
                {
                    this.waveOutStream = null;
                }
            }
        }

        public void listen(byte[] bytesData)
        {
            int currsize = bytesData.Length;
            if (this.waveOutStream != null)
            {
                // Writes are serialized on this instance, so listen calls from different threads
                // do not interleave within one block.
                lock (this)
                {
                    this.waveOutStream.Write(bytesData, 0, currsize);
                }
            }
        }

        /// <summary>
        /// Always hands the player exactly size bytes: stream data, or zeros when no stream is
        /// open or it has nothing to read yet.
        /// </summary>
        private void Filler(IntPtr data, int size)
        {
            byte[] header = new byte[size];

            if (this.waveOutStream != null)
            {
                int pos = 0;
                while (pos < size)
                {
                    int readySize = size - pos;
                    int get = this.waveOutStream.Read(header, pos, readySize);
                    if (get <= 0)
                    {
                        // When nothing can be read yet, the rest of the block stays silent and the
                        // position stays where the next data will be written.
                        break;
                    }
                    if (get < readySize)
                    {
                        // After a short read the position goes back to 0, and the loop reads from
                        // the start of the stream to fill the rest of the block.
                        this.waveOutStream.Position = 0;
                    }
                    pos += get;
                }
            }
            else
            {
                for (int i = 0; i < header.Length; i++)
                {
                    header[i] = 0;
                }
            }
            Marshal.Copy(header, 0, data, size);
        }

        public void Dispose()
        {
            if (this.m_Player != null)
            {
                try
                {
                    this.m_Player.Dispose();
                }
                finally
                {
                    this.m_Player = null;
                }
            }
        }

        ~PlayWav()
        {
            Dispose();
        }
    }
}
