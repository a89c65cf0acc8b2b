using System;

namespace PipeGallery.SensorHubTag
{
    /// <summary>
    /// 传感器异常: state is the first value byte as text, "0" meaning normal.
    /// </summary>
    public class SensorExceptionTag : Tag
    {
        public static String SENSOR_EXCEP0_TAG_OID = "60000001";

        public String state;

        public SensorExceptionTag(string oid, int len, byte[] dataValue) : base(oid, len, dataValue)
        {
            this.state = dataValue[0].ToString();
        }
    }
}
