/*
 * Claims every tag through isThisTag and ignores it in execute, so it leaves all shared state
 * unchanged.
 */
namespace PipeGallery.SensorHubTag
{
    public class DefaultTagHandler : TagHandler
    {
        public override void execute(Tag tag, string devCode, CellTag cellTag, SystemDateTag systemDateTag)
        {

        }

        public override bool isThisTag(Tag tag)
        {
            return true;
        }
    }
}
