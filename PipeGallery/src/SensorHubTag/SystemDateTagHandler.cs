/*
 * Recognises SystemDateTag in the handler chain and accepts it without taking any action.
 */
using PipeGallery.Correlator;

namespace PipeGallery.SensorHubTag
{
    public class SystemDateTagHandler : TagHandler
    {
        public override bool isThisTag(Tag tag)
        {
            if (!(tag is SystemDateTag))
            {
                return false;
            }
            return true;
        }

        public override void execute(Tag tag, string devCode, CellTag cellTag, SystemDateTag systemDateTag)
        {
        }
    }
}
