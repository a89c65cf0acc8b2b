using PipeGallery.Manage;
using PipeGallery.SensorHubTag;
using PipeGallery.ViewModel;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Timers;

namespace PipeGallery.Correlator
{
    /// <summary>
    /// The serial link to the two sensors. Frames read from sp are taken apart here and every
    /// tag of a 相关仪's frame goes down the tag handler chain; timer checks the sensors' status
    /// once a second.
    /// </summary>
    public class ManipulateSerialPort
    {
        #region 字段

        public SerialPort sp = new SerialPort();

        //为true时CalculteThread每10s发送一次唤醒命令
        public bool collectData = false;

        public System.Timers.Timer timer = new System.Timers.Timer(1000);

        //收到但还没组成整帧的字节
        private List<byte> buffer = new List<byte>();

        private TagHandler tagHandler;

        #endregion

        public ManipulateSerialPort()
        {
            // 听音、测距在相关数据之前：三者都是BizType 4的上传
            TagHandler[] handlers = { new CellTagHandler(), new SensorExceptionTagHandler(), new SystemDateTagHandler(), new SystemTimeTagHandler(), new ListenTagHandler(), new RangingTagHandler(), new CorrelatorTagHandler() };
            for (int i = 0; i < handlers.Length - 1; i++)
            {
                handlers[i].NextHandler = handlers[i + 1];
            }
            tagHandler = handlers[0];

            sp.DataReceived += new SerialDataReceivedEventHandler(sp_DataReceived);
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
        }

        /// <summary>
        /// 开始每秒刷新传感器状态
        /// </summary>
        public void showSignal()
        {
            timer.Start();
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // 没有状态，或状态不为"0"，即为故障
            HomePageViewModel.Instance.TransmitterAFault = !CorrelatorDataSaveThread.devStatusMaps.ContainsKey(DevCode.Dev1) || CorrelatorDataSaveThread.devStatusMaps[DevCode.Dev1].Status != "0";
            HomePageViewModel.Instance.TransmitterBFault = !CorrelatorDataSaveThread.devStatusMaps.ContainsKey(DevCode.Dev2) || CorrelatorDataSaveThread.devStatusMaps[DevCode.Dev2].Status != "0";
            collectData = false;
        }

        private void sp_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            lock (buffer)
            {
                byte[] data = new byte[sp.BytesToRead];
                int count = sp.Read(data, 0, data.Length);
                Array.Resize(ref data, count);
                receiveData(data);
            }
        }

        /// <summary>
        /// Buffers the bytes read and handles every whole frame in the buffer:
        /// A5 | L (2 bytes) | body (L bytes) | checksum (sum of body &amp; 0xFF) | 5A.
        /// Anything else is skipped up to the next A5; a part of a frame waits for the next read.
        /// </summary>
        public void receiveData(byte[] data)
        {
            buffer.AddRange(data);
            while (buffer.Count > 0)
            {
                if (buffer[0] != 0xA5)
                {
                    buffer.RemoveAt(0);
                    continue;
                }
                if (buffer.Count < 3)
                {
                    return;
                }
                int len = (buffer[1] << 8) | buffer[2];
                if (buffer.Count < len + 5)
                {
                    return;
                }
                byte[] body = buffer.GetRange(3, len).ToArray();
                int sum = 0;
                foreach (byte b in body)
                {
                    sum += b;
                }
                if ((sum & 0xFF) != buffer[len + 3] || buffer[len + 4] != 0x5A)
                {
                    buffer.RemoveAt(0);
                    continue;
                }
                buffer.RemoveRange(0, len + 5);
                try
                {
                    handleFrame(body);
                }
                catch (Exception ex)
                {
                    LogHelper.Info("串口数据处理出错：" + ex.ToString());
                }
            }
        }

        /// <summary>
        /// body: devCode (4 bytes) | PDU type (2 bytes) | tags, each OID (4 bytes) | length (2 bytes) | value.
        /// </summary>
        private void handleFrame(byte[] body)
        {
            string devCode = BitConverter.ToString(body, 0, 4).Replace("-", "");
            string pduType = BitConverter.ToString(body, 4, 2).Replace("-", "");
            if (SensorHubClass.getDeviceTypeByPdu(pduType) != "相关仪")
            {
                return;
            }

            List<Tag> tags = new List<Tag>();
            CellTag cellTag = null;
            SystemDateTag systemDateTag = null;
            int i = 6;
            while (i < body.Length)
            {
                string oid = BitConverter.ToString(body, i, 4).Replace("-", "");
                int len = (body[i + 4] << 8) | body[i + 5];
                byte[] value = new byte[len];
                Array.Copy(body, i + 6, value, 0, len);
                Tag tag = TagFactory.create(oid, len, value);
                if (tag is CellTag)
                {
                    cellTag = tag as CellTag;
                }
                if (tag is SystemDateTag)
                {
                    systemDateTag = tag as SystemDateTag;
                }
                tags.Add(tag);
                i += 6 + len;
            }

            foreach (Tag tag in tags)
            {
                tagHandler.handleTag(tag, devCode, cellTag, systemDateTag);
            }
        }
    }
}
