using System;

namespace PipeGallery.SensorHubTag
{
    /// <summary>
    /// 听音数据: 7500 samples of 2 bytes each.
    /// </summary>
    public class ListenTag : UploadTag
    {
        public static String LISTEN_TAG_OID = "C4420000";

        public ListenTag(string oid, int len, byte[] dataValue) : base(oid, len, dataValue)
        {
        }
    }
}
