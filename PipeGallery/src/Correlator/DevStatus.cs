namespace PipeGallery.Correlator
{
    /// <summary>
    /// One device's last cell and sensor exception values, kept in devStatusMaps.
    /// </summary>
    public class DevStatus
    {
        private string cell;
        private string status;

        //电量
        public string Cell
        {
            get { return cell; }
            set { cell = value; }
        }

        //传感器状态，"0"为正常
        public string Status
        {
            get { return status; }
            set { status = value; }
        }
    }
}
