/*
 * Buffers ranging uploads per device in the shared devRangingDataValueMap. Once a device holds 20
 * frames, all of them are written to one new hex text file and the device's list is emptied.
 */
using PipeGallery.Correlator;
using PipeGallery.Manage;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PipeGallery.SensorHubTag
{
    public class RangingTagHandler : TagHandler
    {
        public override bool isThisTag(Tag tag)
        {
            return tag.Oid == "C4400000";
        }
        public override void execute(Tag tag, string devCode, CellTag cellTag, SystemDateTag systemDateTag)
        {

            UploadTag upTag = tag as UploadTag;

            var datavalue = upTag.DataValue;
            // The first frame for a device opens its list with a count of 1, so the file is
            // written when the 20th frame arrives, and after each further 20.
            if (CorrelatorDataSaveThread.devRangingDataValueMap.ContainsKey(devCode))
            {
                CorrelatorDataSaveThread.devRangingDataValueMap[devCode].Add(datavalue);
                if (CorrelatorDataSaveThread.devRangingDataValueMap[devCode].Count >= 20)
                {
                    // The millisecond timestamp in the name gives each batch its own file, in the
                    // form devCode-yyyyMMddHHmmssfff.txt under data\ranging.
                    FileStream stream = new FileStream("data\\ranging\\"+devCode+"-"+DateTime.Now.ToString("yyyyMMddHHmmssfff")+".txt", FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    foreach (byte[] ranging  in CorrelatorDataSaveThread.devRangingDataValueMap[devCode])
                    {
                        // Frames are written back to back with no separator, with each byte as two
                        // hex digits.
                        string str = BitConverter.ToString(ranging).Replace("-", "");
                        byte[] newdatavalue = Encoding.Default.GetBytes(str);
                        stream.Position = stream.Length; //定位到文件结尾
                        stream.Write(newdatavalue, 0, newdatavalue.Length);
                        stream.Flush();
                    }
                    stream.Close();
                    CorrelatorDataSaveThread.devRangingDataValueMap[devCode].Clear();
                    
                }
            }
            else
            {
                CorrelatorDataSaveThread.devRangingDataValueMap.Add(devCode,new List<byte[]>());
                CorrelatorDataSaveThread.devRangingDataValueMap[devCode].Add(datavalue);
            }
        }
    }
}
