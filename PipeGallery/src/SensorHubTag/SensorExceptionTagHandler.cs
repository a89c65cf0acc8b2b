/*
 * Handles sensor-exception tags by storing the tag's state string in the shared devStatusMaps
 * under the device code. It updates the entry if the device is already present; otherwise it logs
 * and adds a new DevStatus. isThisTag declines other tags, so the chain passes them on.
 */
using PipeGallery.Correlator;
using PipeGallery.Manage;

namespace PipeGallery.SensorHubTag
{
    class SensorExceptionTagHandler : TagHandler
    {

        public override bool isThisTag(Tag tag)
        {
            if (!(tag is SensorExceptionTag))
            {
                return false;
            }
            return true;
        }

        public override void execute(Tag tag, string devCode, CellTag cellTag, SystemDateTag systemDateTag)
        {
            var sensorExceptionTag = tag as SensorExceptionTag;
            //解析放到map中
            string status = sensorExceptionTag.state;
            if (CorrelatorDataSaveThread.devStatusMaps.ContainsKey(devCode))
            {
                CorrelatorDataSaveThread.devStatusMaps[devCode].Status = status;
            }
            else
            {
                LogHelper.Info("SensorHubTag devStatusMaps add:" + devCode);
                DevStatus devStatus = new DevStatus();
                devStatus.Status = status;
                CorrelatorDataSaveThread.devStatusMaps.Add(devCode, devStatus);
            }
        }
    }
}
