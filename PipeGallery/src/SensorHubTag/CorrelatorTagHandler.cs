/*
 * Turns a correlator upload (an UploadTag with BizType 4) into up to 3750 scaled samples and files
 * them in the shared devDataValueMap. Each 3-byte big-endian two's-complement sample goes through
 * bytesToDouble. execute then appends, replaces or drops the frame by comparing the device's list
 * length with its partner's, so Dev1 leads each pair and Dev2 follows.
 */
using PipeGallery.Correlator;
using PipeGallery.Manage;
using System;
using System.Collections.Generic;

namespace PipeGallery.SensorHubTag
{
    class CorrelatorTagHandler : TagHandler
    {
        public override bool isThisTag(Tag tag)
        {
            if (!(tag is UploadTag))
            {
                return false;
            }
            var upTag = tag as UploadTag;

            return upTag.BizType == 4;
        }

        public override void execute(Tag tag, string devCode, CellTag cellTag, SystemDateTag systemDateTag)
        {
            double[] arr = new double[3750];

            var upTag = tag as UploadTag;

            Int32 len = upTag.Len;

            var datavalue = upTag.DataValue;
            //数据长度
            Int32 sampleCount = Math.Min(len / 3, Math.Min(arr.Length, datavalue.Length / 3));
            // The count is capped by the declared length, the buffer size and the bytes present:
            // Len 9000 with 9000 bytes gives 3000, which leaves arr[3000] onward at zero.
            for (int i = 0; i < sampleCount; i++)
            {
                byte[] sampleBytes = new byte[3];
                Array.Copy(datavalue, i * 3, sampleBytes, 0, 3);
                arr[i] = (bytesToDouble(sampleBytes));
            }

            string otherDev;
            // Any code other than Dev1 is paired with Dev1.
            if (devCode == DevCode.Dev1)
            {
                otherDev = DevCode.Dev2;
            }
            else
            {
                otherDev = DevCode.Dev1;
            }

            if (CorrelatorDataSaveThread.devDataValueMap.ContainsKey(devCode))
            {

                int devCodeCount = CorrelatorDataSaveThread.devDataValueMap[devCode].Count;
                int otherDevCount = CorrelatorDataSaveThread.devDataValueMap.ContainsKey(otherDev) ? CorrelatorDataSaveThread.devDataValueMap[otherDev].Count : 0;

                // Equal counts let only Dev1 start a new pair, so an equal-count Dev2 frame is not
                // stored. A device behind its partner appends, and a device ahead replaces its own
                // last frame.
                if (devCodeCount == otherDevCount && devCode == DevCode.Dev1)
                {
                    //自己是Dev1
                    CorrelatorDataSaveThread.devDataValueMap[devCode].Add(arr);
                }
                else if (devCodeCount < otherDevCount)
                {
                    CorrelatorDataSaveThread.devDataValueMap[devCode].Add(arr);
                }
                else if (devCodeCount > otherDevCount)
                {
                    CorrelatorDataSaveThread.devDataValueMap[devCode].RemoveAt(devCodeCount - 1);
                    CorrelatorDataSaveThread.devDataValueMap[devCode].Add(arr);
                }

            }
            else
            {
                // A first frame opens a list for Dev1 at once, but for Dev2 only when Dev1 already
                // has a list.
                if (devCode == DevCode.Dev1 || (devCode == DevCode.Dev2 && CorrelatorDataSaveThread.devDataValueMap.ContainsKey(otherDev)))
                {
                    List<double[]> list = new List<double[]>();
                    list.Add(arr);
                    CorrelatorDataSaveThread.devDataValueMap.Add(devCode, list);
                }
            }
        }
        private double bytesToDouble(byte[] src)
        {
            if (src.Length != 3)
            {
                return 0.0;
            }

            //补码实现
            Int16 high = src[0];
            Int16 mid = src[1];
            Int16 low = src[2];

            // The sign bit of the top byte makes high negative, so bytes FF FF FF give -65536 +
            // 65280 + 255 = -1.
            if ((high & 0x80) == 0x80)
            {
                high = Convert.ToInt16(high-(0x100));
            }

            Int64 sample = high * 65536 + mid * 256 + low;

            return sample * 5 / 83.88607 / 100000; //先转成0-5之间的电压数值 再除以增益倍数 1 12 48
        }
    }
}
