/*
 * Copies a cell tag's Cell value into the shared per-device status map, and creates a DevStatus
 * entry for a device seen for the first time.
 */
using PipeGallery.Correlator;
using PipeGallery.Manage;

namespace PipeGallery.SensorHubTag
{
    public class CellTagHandler : TagHandler
    {
        public override bool isThisTag(Tag tag)
        {
            if (!(tag is CellTag))
            {
                return false;
            }

            return true;
        }

        public override void execute(Tag tag, string devCode, CellTag cellTag, SystemDateTag systemDateTag)
        {
            var cell = tag as CellTag;
            // A known device keeps its existing status object, and only its Cell is overwritten;
            // its other fields are left as they were.
            if (CorrelatorDataSaveThread.devStatusMaps.ContainsKey(devCode))
            {
                CorrelatorDataSaveThread.devStatusMaps[devCode].Cell = cell.Cell;
            }
            else
            {
                LogHelper.Info("Cell devStatusMaps add:"+devCode);
                DevStatus status = new DevStatus();
                status.Cell = cell.Cell;
                CorrelatorDataSaveThread.devStatusMaps.Add(devCode, status);
            }
        }

    }
}
