/*
 * Abstract base for a parsed record: an OID string, a declared length and the raw value bytes, all
 * settable after construction. The parameterless constructor leaves them null and 0.
 */
namespace PipeGallery.SensorHubTag
{
    public abstract class Tag
    {
        
        private string oid;
        private int len;
        private byte[] dataValue;

        public int Len
        {
            get { return len; }
            set { len = value; }
        }

        public byte[] DataValue
        {
            get { return dataValue; }
            set { dataValue = value; }
        }

        public string Oid
        {
            get { return oid; }
            set { oid = value; }
        }

        public Tag(string oid, int len, byte[] dataValue)
        {
            this.oid = oid;
            this.len = len;
            this.dataValue = dataValue;
        }

        public Tag()
        {
        }
    }
}
