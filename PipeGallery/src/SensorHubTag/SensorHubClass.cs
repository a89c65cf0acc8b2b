/*
 * Static helpers that turn header fields into type names. getDeviceTypeByPdu parses a hex string
 * and keeps its low seven bits, while getOpeTypeByPdu takes an operation code from a byte array.
 * Codes with no matching case return an "undefined" marker string.
 */
using System;
using System.Linq;

namespace PipeGallery.SensorHubTag
{
    class SensorHubClass
    {
        public static string getDeviceTypeByPdu(string pduType)
        {

            var typeToShort = short.Parse(pduType, System.Globalization.NumberStyles.HexNumber);
            // Masking with 0x7F keeps only the low seven bits, so "0082" gives 0x82 & 0x7F = 2.
            // short.Parse throws on text that is not hex.
            var type = typeToShort & 0x7F;

            var deviceTypeName = "";
            switch (type)
            {
                case 0:
                    deviceTypeName = "未知设备";
                    break;
                case 2:
                    deviceTypeName = "相关仪";
                    break;
                default:
                    deviceTypeName = "undefiend";
                    break;
            }

            return deviceTypeName
                ;
        }

        public static string getOpeTypeByPdu(byte[] pduType)
        {
            //翻转数组 前后颠倒
            pduType = pduType.Reverse().ToArray();
            // On a little-endian machine, reversing and then reading an Int16 puts the
            // second-to-last original byte in the high half, and >> 8 with & 0xFF returns it.
            // Example: {0x02, 0x03} reverses to {0x03, 0x02}, reads as 0x0203, and yields 2,
            // GetResponse. Fewer than two bytes makes ToInt16 throw, and Reverse().ToArray()
            // builds a new array, so the caller's array keeps its order.
            var type = (BitConverter.ToInt16(pduType, 0) >> 8) & 0xFF;

            var deviceTypeName = "";
            switch (type)
            {
                case 1:
                    deviceTypeName = "GetRequest";
                    break;
                case 2:
                    deviceTypeName = "GetResponse";
                    break;
                case 3:
                    deviceTypeName = "SetRequest";
                    break;

                case 4:
                    deviceTypeName = "TrapRequest";
                    break;

                case 5:
                    deviceTypeName = "TrapResponse";
                    break;

                case 6:
                    deviceTypeName = "OnlineRequest";
                    break;

                case 7:
                    deviceTypeName = "OnlineResponse";
                    break;

                case 8:
                    deviceTypeName = "StartupRequest";
                    break;

                case 9:
                    deviceTypeName = "StartupResponse";
                    break;

                case 10:
                    deviceTypeName = "WakeupRequest";
                    break;

                case 11:
                    deviceTypeName = "WakeupResponse";
                    break;

                case 13:
                    deviceTypeName = "ClientRequest";
                    break;
                case 12:
                    deviceTypeName = "SetResponse";
                    break;
                default:
                    deviceTypeName = "undefined";
                    break;
            }

            return deviceTypeName;
        }
    }
}
