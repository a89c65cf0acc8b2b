/*
 * Tag for any OID that TagFactory does not map to a more specific type.
 */
namespace PipeGallery.SensorHubTag {
	public class NormalTag : Tag {
		public NormalTag () {
		}

		public NormalTag (string oid, int len, byte [] dataValue) : base (oid, len, dataValue) {
			
		}
	}
}
