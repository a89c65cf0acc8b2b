/*
 * Recognises SystemTimeTag in the handler chain and only logs its OID and SysTime; nothing is
 * stored.
 */
using PipeGallery.Correlator;
using PipeGallery.Manage;

namespace PipeGallery.SensorHubTag
{
    public class SystemTimeTagHandler : TagHandler
    {
        public override bool isThisTag(Tag tag)
        {
            if (!(tag is SystemTimeTag))
            {
                return false;
            }
            return true;
        }

        public override void execute(Tag tag, string devCode, CellTag cellTag, SystemDateTag systemDateTag)
        {

            // handleTag calls execute only after isThisTag has matched, so on that path the cast
            // succeeds.
            var systemTimeTag = tag as SystemTimeTag;
            LogHelper.Info("系统时间TAG：oid：" + systemTimeTag.Oid + "系统时间：" + systemTimeTag.SysTime);
        }
    }
}
