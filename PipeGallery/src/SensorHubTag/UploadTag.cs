using System;

namespace PipeGallery.SensorHubTag
{
    /// <summary>
    /// A data upload: any OID that starts "C4". The third hex digit is the business type (4 for
    /// the correlator's blocks) and the last four the collect interval.
    /// </summary>
    public class UploadTag : Tag
    {
        private int bizType;
        private int collectInter;

        public UploadTag(string oid, int len, byte[] dataValue) : base(oid, len, dataValue)
        {
            this.bizType = Convert.ToInt32(oid.Substring(2, 1), 16);
            this.collectInter = Convert.ToInt32(oid.Substring(4, 4), 16);
        }

        public static bool isUploadTag(string oid)
        {
            return oid.StartsWith("C4");
        }

        public int BizType { get => bizType; set => bizType = value; }

        public int CollectInter { get => collectInter; set => collectInter = value; }
    }
}
