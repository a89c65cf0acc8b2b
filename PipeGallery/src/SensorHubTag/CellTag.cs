/*
 * Holds a tag whose constructor stores the first data byte as decimal text in Cell, so a byte of
 * 0x0C becomes "12".
 */
using System;

namespace PipeGallery.SensorHubTag
{
    public class CellTag : Tag
    {
        public static String CELL_TAG_OID = "60000020";

        private String cell;

        public CellTag()
        {
        }

        public CellTag(string oid, int len, byte[] dataValue) : base(oid, len, dataValue)
        {
            this.cell = dataValue[0].ToString();
        }

        public string Cell { get => cell; set => cell = value; }
    }
}
