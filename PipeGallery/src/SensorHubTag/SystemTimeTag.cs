using System;

namespace PipeGallery.SensorHubTag
{
    /// <summary>
    /// 系统时间: value is HH mm ss, shown as "HH:mm:ss".
    /// </summary>
    public class SystemTimeTag : Tag
    {
        public static String SYSTEM_TIME_OID = "10000051";

        private String sysTime;

        public SystemTimeTag(string oid, int len, byte[] dataValue) : base(oid, len, dataValue)
        {
            this.sysTime = dataValue[0].ToString("00") + ":" + dataValue[1].ToString("00") + ":" + dataValue[2].ToString("00");
        }

        public string SysTime { get => sysTime; set => sysTime = value; }
    }
}
