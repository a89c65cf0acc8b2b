using System;

namespace PipeGallery.SensorHubTag
{
    /// <summary>
    /// 系统日期: value is yy MM dd.
    /// </summary>
    public class SystemDateTag : Tag
    {
        public static String SYSTEM_DATE_OID = "10000050";

        public SystemDateTag(string oid, int len, byte[] dataValue) : base(oid, len, dataValue)
        {
        }
    }
}
