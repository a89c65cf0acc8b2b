/*
 * Chooses the Tag subclass for an OID. Upload OIDs are tested first through UploadTag.isUploadTag,
 * then exact matches against each known tag's OID constant, and anything else becomes a NormalTag,
 * so create never returns null.
 */
namespace PipeGallery.SensorHubTag
{
    public class TagFactory
    {
        public static  Tag create(string oid, int len, byte[] value)
        {
            Tag tag;
            if (UploadTag.isUploadTag(oid))
            {
                tag = new UploadTag(oid, len, value);
            }else if (oid == SystemDateTag.SYSTEM_DATE_OID)
            {
                tag = new SystemDateTag(oid, len, value); 
            }
             else if (oid == SystemTimeTag.SYSTEM_TIME_OID)
            {
                tag = new SystemTimeTag(oid, len, value);
            } else if (oid == CellTag.CELL_TAG_OID)
            {
                tag = new CellTag(oid, len, value);
            }else if (oid == ListenTag.LISTEN_TAG_OID)
            {
                tag = new ListenTag(oid, len, value);
            }else if (oid == SensorExceptionTag.SENSOR_EXCEP0_TAG_OID)
            {
                tag = new SensorExceptionTag(oid, len, value);
            }
            else
            {
                tag = new NormalTag(oid, len, value);
            }

            return tag;


        }

    }
}
