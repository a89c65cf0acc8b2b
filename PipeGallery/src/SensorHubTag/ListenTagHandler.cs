/*
 * Widens a listening upload's 2-byte samples into 3-byte slots for playback, resets
 * CalculteSatus.elapseTime and plays the buffer when isSound is set. It then appends the raw bytes
 * as hex text to a file named from Date, Pipe and Listen.
 */
using PipeGallery.Correlator;
using PipeGallery.Manage;
using System;
using System.IO;
using System.Text;

namespace PipeGallery.SensorHubTag
{
    public class ListenTagHandler : TagHandler
    {
        public override bool isThisTag(Tag tag)
        {
            return tag.Oid == ListenTag.LISTEN_TAG_OID;
        }
        public override void execute(Tag tag, string devCode, CellTag cellTag, SystemDateTag systemDateTag)
        {
            var upTag = tag as UploadTag;

            var datavalue = upTag.DataValue;
            byte[] listenbyte = new byte[7500 * 3];
            int sampleCount = Math.Min(7500, datavalue.Length / 2);
            for (int i = 0; i < sampleCount; i++)
            {
                // Each byte pair is swapped and preceded by a zero byte, so data 12 34 becomes the
                // slot 00 34 12; slots past the data stay zero.
                listenbyte[i * 3 + 2] = datavalue[i * 2];
                listenbyte[i * 3 + 1] = datavalue[i * 2 + 1];
                listenbyte[i * 3] = 0;
            }

            CalculteSatus.elapseTime = 0;

            if (CorrelatorDataSaveThread.isSound)
            {
                PlayWav.getInstance().listen(listenbyte);
            }

            FileStream stream0 = new FileStream("data\\listen\\听音数据" + CorrelatorDataSaveThread.Date + "." + CorrelatorDataSaveThread.Pipe + "." + CorrelatorDataSaveThread.Listen+".txt", FileMode.OpenOrCreate, FileAccess.ReadWrite);
            string str = BitConverter.ToString(datavalue).Replace("-", "");

            byte[] newdatavalue = Encoding.Default.GetBytes(str);
            // Moving to the end makes each call append, since OpenOrCreate alone would overwrite
            // the file from its start.
            stream0.Position = stream0.Length; //定位到文件结尾
            stream0.Write(newdatavalue, 0, newdatavalue.Length);
            stream0.Flush();
            stream0.Close();
        }

    }
}
