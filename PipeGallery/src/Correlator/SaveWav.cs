using System;
using System.IO;
using System.Text;

namespace PipeGallery.Correlator
{
    public class SaveWav
    {
        /// <summary>
        /// Reserves HEADER_SIZE zero bytes so sample data start at offset 44, and WriteHeader fills
        /// them in later. An older file at the same path is emptied first.
        /// </summary>
        public FileStream CreateEmpty(string filepath)
        {
            FileStream fileStream = new FileStream(filepath, FileMode.Create);
            byte emptyByte = new byte();

            for (int i = 0; i < HEADER_SIZE; i++)//准备文件头
                fileStream.WriteByte(emptyByte);

            return fileStream;
        }

        public void WriteFilestream(FileStream fileStream, double[] dataArray, double[] dataArray1)
        {
            // dataArray1 must be at least as long as dataArray. Otherwise the exception is
            // swallowed and nothing from this call is written.
            try
            {
                // Each index yields 4 bytes: dataArray[i] and then dataArray1[i] as 16-bit PCM,
                // with the sensors' full scale of ±5 V at ±32767. For example, 1000 samples give
                // 4000 bytes.
                byte[] block = new byte[dataArray.Length * 4];

                for (int i = 0; i < dataArray.Length; ++i)
                {
                    byte[] samplePair = new byte[4];

                    BitConverter.GetBytes((short)(dataArray[i] / 5 * 32767)).CopyTo(samplePair, 0);
                    BitConverter.GetBytes((short)(dataArray1[i] / 5 * 32767)).CopyTo(samplePair, 2);

                    samplePair.CopyTo(block, i * 4);
                }
                fileStream.Write(block, 0, block.Length);//将二进制数据写入 wav 文件
                fileStream.Flush();
            }
            catch (System.Exception)
            { }

        }

        /// 根据数据的具体参数写文件头 
        public void WriteHeader(FileStream fileStream, int hz, int channels)
        {
            // Call this after all data writes, because the sizes come from fileStream.Length. It
            // also closes the stream.
            try
            {
                fileStream.Seek(0, SeekOrigin.Begin);//起始写入位置
                byte[] riff = Encoding.UTF8.GetBytes("RIFF");//资源交换文件标志
                fileStream.Write(riff, 0, 4);
                // GetBytes of a long gives 8 bytes, and only the low four are written.
                byte[] fileSize = BitConverter.GetBytes(fileStream.Length - 8);//文件的长度（不包括文件头）
                fileStream.Write(fileSize, 0, 4);
                byte[] wave = Encoding.UTF8.GetBytes("WAVE");//所有WAV都有固定的值
                fileStream.Write(wave, 0, 4);
                byte[] fmt = Encoding.UTF8.GetBytes("fmt ");//波形格式标志
                fileStream.Write(fmt, 0, 4);
                byte[] fmtSize = BitConverter.GetBytes(16);//过滤字节（一般为00000010H）
                fileStream.Write(fmtSize, 0, 4);
                byte[] type = BitConverter.GetBytes((short)1);//格式种类（值为1时，表示数据为线性PCM编码）
                fileStream.Write(type, 0, 2);
                byte[] channel = BitConverter.GetBytes((short)channels);//通道
                fileStream.Write(channel, 0, 2);
                byte[] sample_rate = BitConverter.GetBytes(hz);// 采样率
                fileStream.Write(sample_rate, 0, 4);
                byte[] avg_bytes_per_sec = BitConverter.GetBytes(hz * channels * 2 * 8 / 8);//传输速率
                fileStream.Write(avg_bytes_per_sec, 0, 4);
                byte[] block_align = BitConverter.GetBytes((ushort)(channels * 8 * 2 / 8));//数据块的调整数（按字节算的），其值为通道数×每样本的数据位值／8
                fileStream.Write(block_align, 0, 2);
                byte[] bits_per_sample = BitConverter.GetBytes((ushort)16);// 采样大小
                fileStream.Write(bits_per_sample, 0, 2);
                byte[] data = Encoding.UTF8.GetBytes("data");//数据标记
                fileStream.Write(data, 0, 4);
                // Worked example: a 4044-byte file gives 4044 - 44 = 4000.
                byte[] len = BitConverter.GetBytes((int)(fileStream.Length - HEADER_SIZE));//文件的长度（不包括文件头）
                fileStream.Write(len, 0, 4);
                fileStream.Close();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 4+4+4+4+4+2+2+4+4+2+2+4+4 = 44 bytes are written by WriteHeader, which matches this
        /// constant.
        /// </summary>
        const int HEADER_SIZE = 44;
    }
}
