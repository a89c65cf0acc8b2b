using System;

namespace PipeGallery.Correlator
{
    /// <summary>
    /// The two sensors' device codes, as the 8 upper-case hex digits of a frame's devCode.
    /// </summary>
    public class DevCode
    {
        //传感器A（红）
        public static String Dev1 = "00000001";
        //传感器B（蓝）
        public static String Dev2 = "00000002";
    }
}
