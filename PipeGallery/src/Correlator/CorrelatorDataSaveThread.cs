/*
 * Holds shared correlator state as public static fields: per-device data lists keyed by string,
 * filter settings, device status, flags such as isSound and isNoFilter, and a table of sound
 * velocities per pipe material and diameter band. The velocity table in materialVeloMaps stays
 * empty until initMaterialVeloMaps runs, which creates the single instance and fills it.
 * PipeMaterial works the same way: its first Init call fills MaterialMap with a numeric code for
 * each of the same material names plus "其它". FilterInfo, MaterialVelo and PipeMaterialData only
 * hold values. MaterialVelo is one diameter band of the velocity table, and PipeMaterialData holds
 * a material name, diameter text, length and sound speed.
 */
using System.Collections.Generic;
using log4net;
using PipeGallery.ViewModel;
using System.Windows;

namespace PipeGallery.Correlator
{
    /// <summary>
    /// Only initMaterialVeloMaps can create an instance, because the constructor is private. The
    /// instance carries no data, since every field is static. Code elsewhere reads and writes these
    /// statics directly, so a change made by one caller is seen by every other caller in the
    /// process.
    /// </summary>
    class CorrelatorDataSaveThread
    {
        /// <summary>
        /// Maps a string key to a list of double arrays. It starts empty, and nothing in this class
        /// adds to it or clears it, so its contents come from outside callers.
        /// </summary>
        public static Dictionary<string, List<double[]>> devDataValueMap = new Dictionary<string, List<double[]>>();
        /// <summary>
        /// Same shape as devDataValueMap, but it holds byte arrays instead of doubles. It also
        /// starts empty and is filled from outside this class.
        /// </summary>
        public static Dictionary<string, List<byte[]>> devRangingDataValueMap = new Dictionary<string, List<byte[]>>();
        ///滤波器
        public static bool isNoFilter = true;
        /// <summary>
        /// Starts with both LowPass and HighPass at 0.0, the double default in FilterInfo.
        /// isNoFilter is a separate flag, and nothing in this class keeps it in step with these
        /// values.
        /// </summary>
        public static FilterInfo filterInfo = new FilterInfo();

        //告警
        public static Dictionary<string, DevStatus> devStatusMaps = new Dictionary<string, DevStatus>();//设备ID，设备状态

        //声速表
        public static Dictionary<string, List<MaterialVelo>> materialVeloMaps = new Dictionary<string, List<MaterialVelo>>();//材料，声速

        /// <summary>
        /// Set once by initMaterialVeloMaps and never reset, so that method builds the velocity
        /// table at most once per process.
        /// </summary>
        private static CorrelatorDataSaveThread _instance = null;

        public static bool isSound = true;

        /// <summary>
        /// Starts as an empty string rather than null, so it can be used as text before anything
        /// assigns it.
        /// </summary>
        public static string Date = "";
        /// <summary>
        /// Pipe, Locate and Listen all start at zero. Like Date, they are public statics that any
        /// code may overwrite at any time.
        /// </summary>
        public static int Pipe = 0;
        public static int Locate = 0;
        public static int Listen = 0;

        /// <summary>
        /// It does no work, because all state lives in static fields.
        /// </summary>
        private CorrelatorDataSaveThread()
        {
        }

        

        /// <summary>
        /// Builds the shared sound-velocity table on the first call and returns the single instance
        /// on every call. For each of 13 material names it creates a list of MaterialVelo bands in
        /// ascending diameter order and adds it to materialVeloMaps under that name. Each band is
        /// an inclusive LowDiameter..HighDiameter range with its Velo. Call this before reading
        /// materialVeloMaps, because the map is empty until then.
        /// </summary>
        public static CorrelatorDataSaveThread initMaterialVeloMaps()
        {
            // This null check is what keeps the Dictionary.Add calls below from running twice. The
            // map is static and outlives the call, so a second fill would throw ArgumentException
            // on the first duplicate key.
            if (_instance == null)
            {
                // The instance is assigned before the table is filled. If any Add below throws,
                // later calls see a non-null instance and return without finishing the table.
                _instance = new CorrelatorDataSaveThread();
                // Bands for "球铁". Ranges are inclusive and follow on with no gaps: each
                // LowDiameter is one above the previous HighDiameter. For example, a diameter of
                // 150 lies in 100–199 and gets Velo 1250, while 99 still gets 1320.
                List<MaterialVelo> materialVeloBoQiu = new List<MaterialVelo>();
                MaterialVelo materialVeloBoQiu1 = new MaterialVelo();
                // Every list in this method starts its first band at 0 and has no gaps, so any
                // non-negative diameter falls into exactly one band.
                materialVeloBoQiu1.LowDiameter = 0;
                materialVeloBoQiu1.HighDiameter = 99;
                materialVeloBoQiu1.Velo = 1320;
                materialVeloBoQiu.Add(materialVeloBoQiu1);

                MaterialVelo materialVeloBoQiu2 = new MaterialVelo();
                materialVeloBoQiu2.LowDiameter = 100;
                materialVeloBoQiu2.HighDiameter = 199;
                materialVeloBoQiu2.Velo = 1250;
                materialVeloBoQiu.Add(materialVeloBoQiu2);

                MaterialVelo materialVeloBoQiu3 = new MaterialVelo();
                materialVeloBoQiu3.LowDiameter = 200;
                materialVeloBoQiu3.HighDiameter = 299;
                materialVeloBoQiu3.Velo = 1190;
                materialVeloBoQiu.Add(materialVeloBoQiu3);

                MaterialVelo materialVeloBoQiu4 = new MaterialVelo();
                materialVeloBoQiu4.LowDiameter = 300;
                materialVeloBoQiu4.HighDiameter = 399;
                materialVeloBoQiu4.Velo = 1160;
                materialVeloBoQiu.Add(materialVeloBoQiu4);

                MaterialVelo materialVeloBoQiu5 = new MaterialVelo();
                materialVeloBoQiu5.LowDiameter = 400;
                // This band is two hundred wide (400–599), while the earlier ones are a hundred
                // wide. Band widths are not uniform, so a lookup cannot find the band index by
                // dividing the diameter.
                materialVeloBoQiu5.HighDiameter = 599;
                materialVeloBoQiu5.Velo = 1130;
                materialVeloBoQiu.Add(materialVeloBoQiu5);

                MaterialVelo materialVeloBoQiu6 = new MaterialVelo();
                materialVeloBoQiu6.LowDiameter = 600;
                materialVeloBoQiu6.HighDiameter = 799;
                materialVeloBoQiu6.Velo = 1080;
                materialVeloBoQiu.Add(materialVeloBoQiu6);

                MaterialVelo materialVeloBoQiu7 = new MaterialVelo();
                materialVeloBoQiu7.LowDiameter = 800;
                materialVeloBoQiu7.HighDiameter = 999;
                materialVeloBoQiu7.Velo = 1060;
                materialVeloBoQiu.Add(materialVeloBoQiu7);

                MaterialVelo materialVeloBoQiu8 = new MaterialVelo();
                materialVeloBoQiu8.LowDiameter = 1000;
                // HighDiameter -1 appears only on the last band of each list, the one with no
                // upper diameter. A test such as diameter <= HighDiameter can never match it, so a
                // lookup has to treat -1 as open-ended. For example, a diameter of 1500 is above
                // 999 and can only land here, giving 1030.
                materialVeloBoQiu8.HighDiameter = -1;
                materialVeloBoQiu8.Velo = 1030;
                materialVeloBoQiu.Add(materialVeloBoQiu8);

                // PipeMaterial.MaterialMap maps this same string to code 1. The two tables share
                // their material names, so a name from one can be looked up in the other, except
                // "其它", which has a code but no velocity list.
                materialVeloMaps.Add("球铁", materialVeloBoQiu);


                // Bands for "铸铁" use the same layout, but the band 500–699 is two hundred wide and
                // the open band starts at 700.
                List<MaterialVelo> materialVeloZhuTieLists = new List<MaterialVelo>();
                MaterialVelo materialVeloZhuTieList0 = new MaterialVelo();
                materialVeloZhuTieList0.LowDiameter = 0;
                materialVeloZhuTieList0.HighDiameter = 99;
                materialVeloZhuTieList0.Velo = 1280;
                materialVeloZhuTieLists.Add(materialVeloZhuTieList0);

                MaterialVelo materialVeloZhuTieList1 = new MaterialVelo();
                materialVeloZhuTieList1.LowDiameter = 100;
                materialVeloZhuTieList1.HighDiameter = 199;
                materialVeloZhuTieList1.Velo = 1220;
                materialVeloZhuTieLists.Add(materialVeloZhuTieList1);

                MaterialVelo materialVeloZhuTieList2 = new MaterialVelo();
                materialVeloZhuTieList2.LowDiameter = 200;
                materialVeloZhuTieList2.HighDiameter = 299;
                materialVeloZhuTieList2.Velo = 1160;
                materialVeloZhuTieLists.Add(materialVeloZhuTieList2);

                MaterialVelo materialVeloZhuTieList3 = new MaterialVelo();
                materialVeloZhuTieList3.LowDiameter = 300;
                materialVeloZhuTieList3.HighDiameter = 399;
                materialVeloZhuTieList3.Velo = 1130;
                materialVeloZhuTieLists.Add(materialVeloZhuTieList3);

                MaterialVelo materialVeloZhuTieList4 = new MaterialVelo();
                materialVeloZhuTieList4.LowDiameter = 400;
                materialVeloZhuTieList4.HighDiameter = 499;
                materialVeloZhuTieList4.Velo = 1100;
                materialVeloZhuTieLists.Add(materialVeloZhuTieList4);

                MaterialVelo materialVeloZhuTieList5 = new MaterialVelo();
                materialVeloZhuTieList5.LowDiameter = 500;
                materialVeloZhuTieList5.HighDiameter = 699;
                materialVeloZhuTieList5.Velo = 1080;
                materialVeloZhuTieLists.Add(materialVeloZhuTieList5);

                MaterialVelo materialVeloZhuTieList6 = new MaterialVelo();
                materialVeloZhuTieList6.LowDiameter = 700;
                materialVeloZhuTieList6.HighDiameter = -1;
                materialVeloZhuTieList6.Velo = 1030;
                materialVeloZhuTieLists.Add(materialVeloZhuTieList6);

                materialVeloMaps.Add("铸铁", materialVeloZhuTieLists);


                // Bands for "钢" start with a narrower 0–19 band at 1400 before the 20–99 band.
                // Diameters 19 and 20 therefore fall in different bands with different speeds.
                List<MaterialVelo> materialVeloGangLists = new List<MaterialVelo>();
                MaterialVelo materialVeloGangList0 = new MaterialVelo();
                materialVeloGangList0.LowDiameter = 0;
                materialVeloGangList0.HighDiameter = 19;
                materialVeloGangList0.Velo = 1400;
                materialVeloGangLists.Add(materialVeloGangList0);

                MaterialVelo materialVeloGangList1 = new MaterialVelo();
                materialVeloGangList1.LowDiameter = 20;
                materialVeloGangList1.HighDiameter = 99;
                materialVeloGangList1.Velo = 1300;
                materialVeloGangLists.Add(materialVeloGangList1);

                MaterialVelo materialVeloGangList2 = new MaterialVelo();
                materialVeloGangList2.LowDiameter = 100;
                materialVeloGangList2.HighDiameter = 199;
                materialVeloGangList2.Velo = 1200;
                materialVeloGangLists.Add(materialVeloGangList2);

                MaterialVelo materialVeloGangList3 = new MaterialVelo();
                materialVeloGangList3.LowDiameter = 200;
                materialVeloGangList3.HighDiameter = 299;
                materialVeloGangList3.Velo = 1120;
                materialVeloGangLists.Add(materialVeloGangList3);

                MaterialVelo materialVeloGangList4 = new MaterialVelo();
                materialVeloGangList4.LowDiameter = 300;
                materialVeloGangList4.HighDiameter = 499;
                materialVeloGangList4.Velo = 1040;
                materialVeloGangLists.Add(materialVeloGangList4);

                MaterialVelo materialVeloGangList5 = new MaterialVelo();
                materialVeloGangList5.LowDiameter = 500;
                materialVeloGangList5.HighDiameter = 699;
                materialVeloGangList5.Velo = 1020;
                materialVeloGangLists.Add(materialVeloGangList5);

                MaterialVelo materialVeloGangList6 = new MaterialVelo();
                materialVeloGangList6.LowDiameter = 700;
                materialVeloGangList6.HighDiameter = 899;
                materialVeloGangList6.Velo = 970;
                materialVeloGangLists.Add(materialVeloGangList6);

                MaterialVelo materialVeloGangList7 = new MaterialVelo();
                materialVeloGangList7.LowDiameter = 900;
                materialVeloGangList7.HighDiameter = -1;
                materialVeloGangList7.Velo = 900;
                materialVeloGangLists.Add(materialVeloGangList7);

                materialVeloMaps.Add("钢", materialVeloGangLists);


                // Bands for "铜" are narrow and end early: 0–14, 15–24 and 25–59, then every
                // diameter from 60 up gets 1150.
                List<MaterialVelo> materialVeloTongLists = new List<MaterialVelo>();
                MaterialVelo materialVeloTongList0 = new MaterialVelo();
                materialVeloTongList0.LowDiameter = 0;
                materialVeloTongList0.HighDiameter = 14;
                materialVeloTongList0.Velo = 1260;
                materialVeloTongLists.Add(materialVeloTongList0);

                MaterialVelo materialVeloTongList1 = new MaterialVelo();
                materialVeloTongList1.LowDiameter = 15;
                materialVeloTongList1.HighDiameter = 24;
                materialVeloTongList1.Velo = 1230;
                materialVeloTongLists.Add(materialVeloTongList1);

                MaterialVelo materialVeloTongList2 = new MaterialVelo();
                materialVeloTongList2.LowDiameter = 25;
                materialVeloTongList2.HighDiameter = 59;
                materialVeloTongList2.Velo = 1180;
                materialVeloTongLists.Add(materialVeloTongList2);

                MaterialVelo materialVeloTongList3 = new MaterialVelo();
                materialVeloTongList3.LowDiameter = 60;
                materialVeloTongList3.HighDiameter = -1;
                materialVeloTongList3.Velo = 1150;
                materialVeloTongLists.Add(materialVeloTongList3);

                materialVeloMaps.Add("铜", materialVeloTongLists);


                // Bands for "铅" have only two entries: 0–19 at 1200, and 20 and above at 1150.
                List<MaterialVelo> materialVeloQianLists = new List<MaterialVelo>();
                MaterialVelo materialVeloQianList0 = new MaterialVelo();
                materialVeloQianList0.LowDiameter = 0;
                materialVeloQianList0.HighDiameter = 19;
                materialVeloQianList0.Velo = 1200;
                materialVeloQianLists.Add(materialVeloQianList0);

                MaterialVelo materialVeloQianList1 = new MaterialVelo();
                materialVeloQianList1.LowDiameter = 20;
                materialVeloQianList1.HighDiameter = -1;
                materialVeloQianList1.Velo = 1150;
                materialVeloQianLists.Add(materialVeloQianList1);

                materialVeloMaps.Add("铅", materialVeloQianLists);


                // Bands for "水泥". The 200–349 and 350–499 bands both carry 960, so crossing 350
                // does not change the result.
                List<MaterialVelo> materialVeloShuiNiLists = new List<MaterialVelo>();
                MaterialVelo materialVeloShuiNiList0 = new MaterialVelo();
                materialVeloShuiNiList0.LowDiameter = 0;
                materialVeloShuiNiList0.HighDiameter = 99;
                materialVeloShuiNiList0.Velo = 1100;
                materialVeloShuiNiLists.Add(materialVeloShuiNiList0);

                MaterialVelo materialVeloShuiNiList1 = new MaterialVelo();
                materialVeloShuiNiList1.LowDiameter = 100;
                materialVeloShuiNiList1.HighDiameter = 199;
                materialVeloShuiNiList1.Velo = 1000;
                materialVeloShuiNiLists.Add(materialVeloShuiNiList1);

                MaterialVelo materialVeloShuiNiList2 = new MaterialVelo();
                materialVeloShuiNiList2.LowDiameter = 200;
                materialVeloShuiNiList2.HighDiameter = 349;
                materialVeloShuiNiList2.Velo = 960;
                materialVeloShuiNiLists.Add(materialVeloShuiNiList2);

                MaterialVelo materialVeloShuiNiList3 = new MaterialVelo();
                materialVeloShuiNiList3.LowDiameter = 350;
                materialVeloShuiNiList3.HighDiameter = 499;
                materialVeloShuiNiList3.Velo = 960;
                materialVeloShuiNiLists.Add(materialVeloShuiNiList3);

                MaterialVelo materialVeloShuiNiList4 = new MaterialVelo();
                materialVeloShuiNiList4.LowDiameter = 500;
                materialVeloShuiNiList4.HighDiameter = 699;
                materialVeloShuiNiList4.Velo = 910;
                materialVeloShuiNiLists.Add(materialVeloShuiNiList4);

                MaterialVelo materialVeloShuiNiList5 = new MaterialVelo();
                materialVeloShuiNiList5.LowDiameter = 700;
                materialVeloShuiNiList5.HighDiameter = 899;
                materialVeloShuiNiList5.Velo = 900;
                materialVeloShuiNiLists.Add(materialVeloShuiNiList5);

                MaterialVelo materialVeloShuiNiList6 = new MaterialVelo();
                materialVeloShuiNiList6.LowDiameter = 900;
                materialVeloShuiNiList6.HighDiameter = -1;
                materialVeloShuiNiList6.Velo = 880;
                materialVeloShuiNiLists.Add(materialVeloShuiNiList6);

                materialVeloMaps.Add("水泥", materialVeloShuiNiLists);

                // Bands for "PVC" split small diameters finely (0–17, 18–22, 23–27, 28–49, 50–74,
                // 75–99). Their speeds are well below the metal lists, running from 650 down to
                // 440.
                List<MaterialVelo> materialVeloPVCLists = new List<MaterialVelo>();
                MaterialVelo materialVeloPVCList0 = new MaterialVelo();
                materialVeloPVCList0.LowDiameter = 0;
                materialVeloPVCList0.HighDiameter = 17;
                materialVeloPVCList0.Velo = 650;
                materialVeloPVCLists.Add(materialVeloPVCList0);

                MaterialVelo materialVeloPVCList1 = new MaterialVelo();
                materialVeloPVCList1.LowDiameter = 18;
                materialVeloPVCList1.HighDiameter = 22;
                materialVeloPVCList1.Velo = 630;
                materialVeloPVCLists.Add(materialVeloPVCList1);

                MaterialVelo materialVeloPVCList2 = new MaterialVelo();
                materialVeloPVCList2.LowDiameter = 23;
                materialVeloPVCList2.HighDiameter = 27;
                materialVeloPVCList2.Velo = 600;
                materialVeloPVCLists.Add(materialVeloPVCList2);

                MaterialVelo materialVeloPVCList3 = new MaterialVelo();
                materialVeloPVCList3.LowDiameter = 28;
                materialVeloPVCList3.HighDiameter = 49;
                materialVeloPVCList3.Velo = 540;
                materialVeloPVCLists.Add(materialVeloPVCList3);

                MaterialVelo materialVeloPVCList4 = new MaterialVelo();
                materialVeloPVCList4.LowDiameter = 50;
                materialVeloPVCList4.HighDiameter = 74;
                materialVeloPVCList4.Velo = 520;
                materialVeloPVCLists.Add(materialVeloPVCList4);

                MaterialVelo materialVeloPVCList5 = new MaterialVelo();
                materialVeloPVCList5.LowDiameter = 75;
                materialVeloPVCList5.HighDiameter = 99;
                materialVeloPVCList5.Velo = 480;
                materialVeloPVCLists.Add(materialVeloPVCList5);

                MaterialVelo materialVeloPVCList6 = new MaterialVelo();
                materialVeloPVCList6.LowDiameter = 100;
                materialVeloPVCList6.HighDiameter = 199;
                materialVeloPVCList6.Velo = 460;
                materialVeloPVCLists.Add(materialVeloPVCList6);

                MaterialVelo materialVeloPVCList7 = new MaterialVelo();
                materialVeloPVCList7.LowDiameter = 200;
                materialVeloPVCList7.HighDiameter = -1;
                materialVeloPVCList7.Velo = 440;
                materialVeloPVCLists.Add(materialVeloPVCList7);

                materialVeloMaps.Add("PVC", materialVeloPVCLists);

                // Bands for "HDPE". The last three bands, from 23 upward, all carry 300, so only
                // diameters below 23 change the result.
                List<MaterialVelo> materialVeloHDPELists = new List<MaterialVelo>();
                MaterialVelo materialVeloHDPEList0 = new MaterialVelo();
                materialVeloHDPEList0.LowDiameter = 0;
                materialVeloHDPEList0.HighDiameter = 17;
                materialVeloHDPEList0.Velo = 360;
                materialVeloHDPELists.Add(materialVeloHDPEList0);

                MaterialVelo materialVeloHDPEList1 = new MaterialVelo();
                materialVeloHDPEList1.LowDiameter = 18;
                materialVeloHDPEList1.HighDiameter = 22;
                materialVeloHDPEList1.Velo = 330;
                materialVeloHDPELists.Add(materialVeloHDPEList1);

                MaterialVelo materialVeloHDPEList2 = new MaterialVelo();
                materialVeloHDPEList2.LowDiameter = 23;
                materialVeloHDPEList2.HighDiameter = 74;
                materialVeloHDPEList2.Velo = 300;
                materialVeloHDPELists.Add(materialVeloHDPEList2);

                MaterialVelo materialVeloHDPEList3 = new MaterialVelo();
                materialVeloHDPEList3.LowDiameter = 75;
                materialVeloHDPEList3.HighDiameter = 199;
                materialVeloHDPEList3.Velo = 300;
                materialVeloHDPELists.Add(materialVeloHDPEList3);

                MaterialVelo materialVeloHDPEList4 = new MaterialVelo();
                materialVeloHDPEList4.LowDiameter = 200;
                materialVeloHDPEList4.HighDiameter = -1;
                materialVeloHDPEList4.Velo = 300;
                materialVeloHDPELists.Add(materialVeloHDPEList4);

                materialVeloMaps.Add("HDPE", materialVeloHDPELists);


                // Bands for "MDPE" use the same diameter boundaries as "HDPE". Velo falls from 300
                // to 240, then the open band from 200 up has 250. Of all the lists here, only this
                // one rises with diameter, so code reading the table must not assume speed only
                // drops as diameter grows.
                List<MaterialVelo> materialVeloMDPELists = new List<MaterialVelo>();
                MaterialVelo materialVeloMDPEList0 = new MaterialVelo();
                materialVeloMDPEList0.LowDiameter = 0;
                materialVeloMDPEList0.HighDiameter = 17;
                materialVeloMDPEList0.Velo = 300;
                materialVeloMDPELists.Add(materialVeloMDPEList0);

                MaterialVelo materialVeloMDPEList1 = new MaterialVelo();
                materialVeloMDPEList1.LowDiameter = 18;
                materialVeloMDPEList1.HighDiameter = 22;
                materialVeloMDPEList1.Velo = 270;
                materialVeloMDPELists.Add(materialVeloMDPEList1);

                MaterialVelo materialVeloMDPEList2 = new MaterialVelo();
                materialVeloMDPEList2.LowDiameter = 23;
                materialVeloMDPEList2.HighDiameter = 74;
                materialVeloMDPEList2.Velo = 240;
                materialVeloMDPELists.Add(materialVeloMDPEList2);

                MaterialVelo materialVeloMDPEList3 = new MaterialVelo();
                materialVeloMDPEList3.LowDiameter = 75;
                materialVeloMDPEList3.HighDiameter = 199;
                materialVeloMDPEList3.Velo = 240;
                materialVeloMDPELists.Add(materialVeloMDPEList3);

                MaterialVelo materialVeloMDPEList4 = new MaterialVelo();
                materialVeloMDPEList4.LowDiameter = 200;
                materialVeloMDPEList4.HighDiameter = -1;
                materialVeloMDPEList4.Velo = 250;
                materialVeloMDPELists.Add(materialVeloMDPEList4);

                materialVeloMaps.Add("MDPE", materialVeloMDPELists);


                // Bands for "玻璃钢" reach higher diameters than any other list, with the open band
                // starting at 2000.
                List<MaterialVelo> materialVeloBoLiGangLists = new List<MaterialVelo>();
                MaterialVelo materialVeloBoLiGangList0 = new MaterialVelo();
                materialVeloBoLiGangList0.LowDiameter = 0;
                materialVeloBoLiGangList0.HighDiameter = 49;
                materialVeloBoLiGangList0.Velo = 1300;
                materialVeloBoLiGangLists.Add(materialVeloBoLiGangList0);

                MaterialVelo materialVeloBoLiGangList1 = new MaterialVelo();
                materialVeloBoLiGangList1.LowDiameter = 50;
                materialVeloBoLiGangList1.HighDiameter = 99;
                materialVeloBoLiGangList1.Velo = 1280;
                materialVeloBoLiGangLists.Add(materialVeloBoLiGangList1);

                MaterialVelo materialVeloBoLiGangList2 = new MaterialVelo();
                materialVeloBoLiGangList2.LowDiameter = 100;
                materialVeloBoLiGangList2.HighDiameter = 199;
                materialVeloBoLiGangList2.Velo = 1210;
                materialVeloBoLiGangLists.Add(materialVeloBoLiGangList2);

                MaterialVelo materialVeloBoLiGangList3 = new MaterialVelo();
                materialVeloBoLiGangList3.LowDiameter = 200;
                materialVeloBoLiGangList3.HighDiameter = 399;
                materialVeloBoLiGangList3.Velo = 1180;
                materialVeloBoLiGangLists.Add(materialVeloBoLiGangList3);

                MaterialVelo materialVeloBoLiGangList4 = new MaterialVelo();
                materialVeloBoLiGangList4.LowDiameter = 400;
                materialVeloBoLiGangList4.HighDiameter = 799;
                materialVeloBoLiGangList4.Velo = 1160;
                materialVeloBoLiGangLists.Add(materialVeloBoLiGangList4);

                MaterialVelo materialVeloBoLiGangList5 = new MaterialVelo();
                materialVeloBoLiGangList5.LowDiameter = 800;
                materialVeloBoLiGangList5.HighDiameter = 1199;
                materialVeloBoLiGangList5.Velo = 1150;
                materialVeloBoLiGangLists.Add(materialVeloBoLiGangList5);

                MaterialVelo materialVeloBoLiGangList6 = new MaterialVelo();
                materialVeloBoLiGangList6.LowDiameter = 1200;
                materialVeloBoLiGangList6.HighDiameter = 1999;
                materialVeloBoLiGangList6.Velo = 1150;
                materialVeloBoLiGangLists.Add(materialVeloBoLiGangList6);

                MaterialVelo materialVeloBoLiGangList7 = new MaterialVelo();
                materialVeloBoLiGangList7.LowDiameter = 2000;
                materialVeloBoLiGangList7.HighDiameter = -1;
                materialVeloBoLiGangList7.Velo = 1140;
                materialVeloBoLiGangLists.Add(materialVeloBoLiGangList7);

                materialVeloMaps.Add("玻璃钢", materialVeloBoLiGangLists);


                // Bands for "混凝土" begin with one wide 0–499 band, so every diameter below 500 gets
                // 1160.
                List<MaterialVelo> materialVeloHunNingTuLists = new List<MaterialVelo>();
                MaterialVelo materialVeloHunNingTuList0 = new MaterialVelo();
                materialVeloHunNingTuList0.LowDiameter = 0;
                materialVeloHunNingTuList0.HighDiameter = 499;
                materialVeloHunNingTuList0.Velo = 1160;
                materialVeloHunNingTuLists.Add(materialVeloHunNingTuList0);

                MaterialVelo materialVeloHunNingTuList1 = new MaterialVelo();
                materialVeloHunNingTuList1.LowDiameter = 500;
                materialVeloHunNingTuList1.HighDiameter = 699;
                materialVeloHunNingTuList1.Velo = 1100;
                materialVeloHunNingTuLists.Add(materialVeloHunNingTuList1);

                MaterialVelo materialVeloHunNingTuList2 = new MaterialVelo();
                materialVeloHunNingTuList2.LowDiameter = 700;
                materialVeloHunNingTuList2.HighDiameter = 899;
                materialVeloHunNingTuList2.Velo = 1030;
                materialVeloHunNingTuLists.Add(materialVeloHunNingTuList2);

                MaterialVelo materialVeloHunNingTuList3 = new MaterialVelo();
                materialVeloHunNingTuList3.LowDiameter = 900;
                materialVeloHunNingTuList3.HighDiameter = 1199;
                materialVeloHunNingTuList3.Velo = 1020;
                materialVeloHunNingTuLists.Add(materialVeloHunNingTuList3);

                MaterialVelo materialVeloHunNingTuList4 = new MaterialVelo();
                materialVeloHunNingTuList4.LowDiameter = 1200;
                materialVeloHunNingTuList4.HighDiameter = 1799;
                materialVeloHunNingTuList4.Velo = 1010;
                materialVeloHunNingTuLists.Add(materialVeloHunNingTuList4);

                MaterialVelo materialVeloHunNingTuList5 = new MaterialVelo();
                materialVeloHunNingTuList5.LowDiameter = 1800;
                materialVeloHunNingTuList5.HighDiameter = -1;
                materialVeloHunNingTuList5.Velo = 1000;
                materialVeloHunNingTuLists.Add(materialVeloHunNingTuList5);

                materialVeloMaps.Add("混凝土", materialVeloHunNingTuLists);


                // Bands for "粘土" have seven entries that all carry 1100, so for this material the
                // result never depends on diameter.
                List<MaterialVelo> materialVeloZhanTuLists = new List<MaterialVelo>();
                MaterialVelo materialVeloZhanTuList0 = new MaterialVelo();
                materialVeloZhanTuList0.LowDiameter = 0;
                materialVeloZhanTuList0.HighDiameter = 99;
                materialVeloZhanTuList0.Velo = 1100;
                materialVeloZhanTuLists.Add(materialVeloZhanTuList0);

                MaterialVelo materialVeloZhanTuList1 = new MaterialVelo();
                materialVeloZhanTuList1.LowDiameter = 100;
                materialVeloZhanTuList1.HighDiameter = 199;
                materialVeloZhanTuList1.Velo = 1100;
                materialVeloZhanTuLists.Add(materialVeloZhanTuList1);

                MaterialVelo materialVeloZhanTuList2 = new MaterialVelo();
                materialVeloZhanTuList2.LowDiameter = 200;
                materialVeloZhanTuList2.HighDiameter = 349;
                materialVeloZhanTuList2.Velo = 1100;
                materialVeloZhanTuLists.Add(materialVeloZhanTuList2);

                MaterialVelo materialVeloZhanTuList3 = new MaterialVelo();
                materialVeloZhanTuList3.LowDiameter = 350;
                materialVeloZhanTuList3.HighDiameter = 499;
                materialVeloZhanTuList3.Velo = 1100;
                materialVeloZhanTuLists.Add(materialVeloZhanTuList3);

                MaterialVelo materialVeloZhanTuList4 = new MaterialVelo();
                materialVeloZhanTuList4.LowDiameter = 500;
                materialVeloZhanTuList4.HighDiameter = 699;
                materialVeloZhanTuList4.Velo = 1100;
                materialVeloZhanTuLists.Add(materialVeloZhanTuList4);

                MaterialVelo materialVeloZhanTuList5 = new MaterialVelo();
                materialVeloZhanTuList5.LowDiameter = 700;
                materialVeloZhanTuList5.HighDiameter = 899;
                materialVeloZhanTuList5.Velo = 1100;
                materialVeloZhanTuLists.Add(materialVeloZhanTuList5);

                MaterialVelo materialVeloZhanTuList6 = new MaterialVelo();
                materialVeloZhanTuList6.LowDiameter = 900;
                materialVeloZhanTuList6.HighDiameter = -1;
                materialVeloZhanTuList6.Velo = 1100;
                materialVeloZhanTuLists.Add(materialVeloZhanTuList6);

                materialVeloMaps.Add("粘土", materialVeloZhanTuLists);



                // Bands for "LDPE" share their first three upper bounds (17, 22, 74) with "HDPE"
                // and "MDPE", but the open band starts at 75 instead of 200.
                List<MaterialVelo> materialVeloLDPELists = new List<MaterialVelo>();
                MaterialVelo materialVeloLDPEList0 = new MaterialVelo();
                materialVeloLDPEList0.LowDiameter = 0;
                materialVeloLDPEList0.HighDiameter = 17;
                materialVeloLDPEList0.Velo = 310;
                materialVeloLDPELists.Add(materialVeloLDPEList0);

                MaterialVelo materialVeloLDPEList1 = new MaterialVelo();
                materialVeloLDPEList1.LowDiameter = 18;
                materialVeloLDPEList1.HighDiameter = 22;
                materialVeloLDPEList1.Velo = 290;
                materialVeloLDPELists.Add(materialVeloLDPEList1);

                MaterialVelo materialVeloLDPEList2 = new MaterialVelo();
                materialVeloLDPEList2.LowDiameter = 23;
                materialVeloLDPEList2.HighDiameter = 74;
                materialVeloLDPEList2.Velo = 230;
                materialVeloLDPELists.Add(materialVeloLDPEList2);

                MaterialVelo materialVeloLDPEList3 = new MaterialVelo();
                materialVeloLDPEList3.LowDiameter = 75;
                materialVeloLDPEList3.HighDiameter = -1;
                materialVeloLDPEList3.Velo = 230;
                materialVeloLDPELists.Add(materialVeloLDPEList3);

                // After this Add the map holds 13 keys, one for each name in
                // PipeMaterial.MaterialMap other than "其它".
                materialVeloMaps.Add("LDPE", materialVeloLDPELists);




            }
            // Every call returns this same instance, and calls after the first do no other work.
            return _instance;
        }
    }

    /// <summary>
    /// Holds two filter settings as plain doubles with no range checks, so any value, including a
    /// negative value or NaN, is stored as given.
    /// </summary>
    class FilterInfo
    {
        private double lowPass;
        private double highPass;

        public double LowPass
        {
            get
            {
                return lowPass;
            }

            set
            {
                lowPass = value;
            }
        }

        public double HighPass
        {
            get
            {
                return highPass;
            }

            set
            {
                highPass = value;
            }
        }
    }

    /// <summary>
    /// One diameter band of a material's velocity list: the inclusive range
    /// LowDiameter..HighDiameter and the Velo that applies inside it. The setters accept any int,
    /// so the ascending order and the -1 convention hold only because initMaterialVeloMaps sets
    /// them that way.
    /// </summary>
    class MaterialVelo
    {
        private int lowDiameter;
        
        /// <summary>
        /// Set to -1 on the last band of every list built by initMaterialVeloMaps, the band with no
        /// upper limit. Every other band holds a real inclusive upper bound.
        /// </summary>
        private int highDiameter;

        /// <summary>
        /// Whole-number speed, so fractional values cannot be stored.
        /// </summary>
        private int velo;
//值

        public int LowDiameter
        {
            get
            {
                return lowDiameter;
            }

            set
            {
                lowDiameter = value;
            }
        }

        public int HighDiameter
        {
            get
            {
                return highDiameter;
            }

            set
            {
                highDiameter = value;
            }
        }

        public int Velo
        {
            get
            {
                return velo;
            }

            set
            {
                velo = value;
            }
        }
    }

    /// <summary>
    /// Maps each material name to an integer code and is filled once through Init.
    /// </summary>
    class PipeMaterial
    {
        /// <summary>
        /// The 13 is only a starting capacity: the constructor adds 14 entries, codes 0 to 13, and
        /// the dictionary grows as needed. The map is static, so it exists before Init runs but
        /// stays empty until then.
        /// </summary>
        public static Dictionary<string, int> MaterialMap = new Dictionary<string, int>(13);

        private static PipeMaterial _instance = null;

        /// <summary>
        /// Fills the static map. Running it a second time would throw on the first duplicate key,
        /// so only Init calls it, and only once.
        /// </summary>
        private PipeMaterial()
        {
            // Code 0 goes to "其它", the one name here with no list in
            // CorrelatorDataSaveThread.materialVeloMaps. Codes 1 to 13 follow the same order in
            // which initMaterialVeloMaps adds its lists.
            MaterialMap.Add("其它", 0);
            MaterialMap.Add("球铁", 1);
            MaterialMap.Add("铸铁", 2);
            MaterialMap.Add("钢", 3);
            MaterialMap.Add("铜", 4);
            MaterialMap.Add("铅", 5);
            MaterialMap.Add("水泥", 6);
            MaterialMap.Add("PVC", 7);
            MaterialMap.Add("HDPE", 8);
            MaterialMap.Add("MDPE", 9);
            MaterialMap.Add("玻璃钢", 10);
            MaterialMap.Add("混凝土", 11);
            MaterialMap.Add("粘土", 12);
            MaterialMap.Add("LDPE", 13);
        }

        /// <summary>
        /// Creates the instance, and so fills MaterialMap, on the first call only. Later calls
        /// return the same instance and leave the map untouched.
        /// </summary>
        public static PipeMaterial Init()
        {
            if (_instance == null)
            {
                _instance = new PipeMaterial();
            }

            return _instance;
        }


    }

    /// <summary>
    /// Holds one pipe's material name, diameter, length and sound speed as settable properties with
    /// no checks.
    /// </summary>
    class PipeMaterialData
    {
        private string material = "";
        /// <summary>
        /// Diameter is stored as text, while the band bounds in MaterialVelo are ints, so it must
        /// be parsed to an integer before a band can be chosen.
        /// </summary>
        private string diameter = "";
        private double length = 0.0;
        /// <summary>
        /// Sound speed defaults to 1 rather than 0. It is an int like MaterialVelo.Velo, so a Velo
        /// from the table can be assigned to it directly.
        /// </summary>
        private int soundspeed = 1;

        public string Material
        {
            get
            {
                return material;
            }

            set
            {
                material = value;
            }
        }

        public string Diameter
        {
            get
            {
                return diameter;
            }

            set
            {
                diameter = value;
            }
        }

        public double Length
        {
            get
            {
                return length;
            }

            set
            {
                length = value;
            }
        }

        public int Soundspeed
        {
            get
            {
                return soundspeed;

            }

            set
            {
                soundspeed = value;
            }
        }

    }


}
