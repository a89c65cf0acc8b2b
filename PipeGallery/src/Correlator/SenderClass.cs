using System;
using System.Collections.Generic;
using System.IO.Ports;
using PipeGallery.SensorHubTag;

namespace PipeGallery.Correlator
{
    /// <summary>
    /// Commands to the two correlator sensors. Each one is a frame to Dev1 and one to Dev2:
    /// A5 | L (2 bytes) | devCode (4) PDU (2) [OID (4) length (2)] | checksum | 5A.
    /// </summary>
    public static class SenderClass
    {
        //相关仪
        private const byte CORRELATOR_TYPE = 0x82;

        /// <summary>
        /// 唤醒 (WakeupRequest).
        /// </summary>
        public static void sendCorrelatorWakeUpCmd(SerialPort sp)
        {
            send(sp, getFrame(DevCode.Dev1, 10, null));
            send(sp, getFrame(DevCode.Dev2, 10, null));
        }

        /// <summary>
        /// 测距 (SetRequest with an empty ranging tag).
        /// </summary>
        public static void sendCorrelatorRangingCmd(SerialPort sp)
        {
            send(sp, getFrame(DevCode.Dev1, 3, "C4400000"));
            send(sp, getFrame(DevCode.Dev2, 3, "C4400000"));
        }

        /// <summary>
        /// 听音 (SetRequest with an empty listen tag).
        /// </summary>
        public static void sendCorrelatorListenCmd(SerialPort sp)
        {
            send(sp, getFrame(DevCode.Dev1, 3, ListenTag.LISTEN_TAG_OID));
            send(sp, getFrame(DevCode.Dev2, 3, ListenTag.LISTEN_TAG_OID));
        }

        /// <summary>
        /// One whole frame to devCode with operation opeType and, when oid is not null, one empty
        /// tag of that OID.
        /// </summary>
        public static byte[] getFrame(string devCode, byte opeType, string oid)
        {
            List<byte> body = new List<byte>();
            body.AddRange(Convert.FromHexString(devCode));
            body.Add(opeType);
            body.Add(CORRELATOR_TYPE);
            if (oid != null)
            {
                body.AddRange(Convert.FromHexString(oid));
                body.Add(0);
                body.Add(0);
            }

            int sum = 0;
            foreach (byte b in body)
            {
                sum += b;
            }

            List<byte> frame = new List<byte>();
            frame.Add(0xA5);
            frame.Add((byte)(body.Count >> 8));
            frame.Add((byte)body.Count);
            frame.AddRange(body);
            frame.Add((byte)(sum & 0xFF));
            frame.Add(0x5A);
            return frame.ToArray();
        }

        private static void send(SerialPort sp, byte[] frame)
        {
            sp.Write(frame, 0, frame.Length);
        }
    }
}
