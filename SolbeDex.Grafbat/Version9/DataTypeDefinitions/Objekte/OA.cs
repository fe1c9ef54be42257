/*
 * Defines the field layouts of the O-prefixed records, one class per record tag; each enum value
 * is the zero-based field position. OO extends OA's eleven fields with areaart, nametyp and sort
 * at 11 to 13, while OAX and OOX keep a subset of OA and OO. OD, OT and OE carry only their tag
 * and no field enum.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Objekte
{
    /// <example>OA[ mb_190001,V,NODATA,NODATA,m,n,0.0,0,0,0,0]</example>
    /// <example>OA[ tor_0_1,V,NODATA,NODATA,m,n,0.0,0,0,0,0]</example>
    /// <example>OA[ tor_0_2,V,NODATA,NODATA,m,n,0.0,0,0,0,0]</example>
    /// <example>OA[ tor_0_3,V,NODATA,NODATA,m,n,0.0,0,0,0,0]</example>
    /// <example>OA[ tor_0_4,V,NODATA,NODATA,m,n,0.0,0,0,0,0]</example>
    /// <example>OA[ ca0_01,V,NODATA,NODATA,m,n,0.0,0,0,0,0]</example>
    /// <example>OA[ ca0_02,V,NODATA,NODATA,m,n,0.0,0,0,0,0]</example>
    /// <example>OA[ mb9_03,V,NODATA,NODATA,m,c,0.0,0,0,0,0]</example>
    public class OA
    {
        private const string Identifier = "OA";

        public enum Attributes
        {
            Name, Art, X, Y, typ, Datum, ansatz, xoff, yoff, statl, ober
        }
    }

    /// <example>@OAX[L001,T,ANKERPKT,20120719-084748,M00001]</example>
    public class OAX
    {
        private const string Identifier = "OAX";

        /// <summary>
        /// In OAX, typ is at 2 and Datum at 3, not at 4 and 5 as in OA, so the OA enum cannot be
        /// used to read an OAX record.
        /// </summary>
        public enum Attributes
        {
            Name, Art, typ, Datum
        }
    }

    public class OD
    {
        private const string Identifier = "OD";

    }

    public class OT
    {
        private const string Identifier = "OT";

    }

    public class OO
    {
        private const string Identifier = "OO";

        public enum Attributes
        {
            Name, Art, X, Y, typ, Datum, ansatz, xoff, yoff, statl, ober, areaart, nametyp, sort

        }
    }
    public class OOX
    {
        private const string Identifier = "OOX";

        public enum Attributes
        {
            /// <summary>
            /// OOX drops X, Y and the offset fields of OO, moving ober to 4 and sort to 7 instead
            /// of 10 and 13.
            /// </summary>
            Name, Art, typ, Datum, ober, areaart, nametyp, sort
        }
    }
    public class OR
    {
        private const string Identifier = "OR";

        public enum Attributes
        {
            /// <summary>
            /// OR names elemlink at 0 and elemtyp at 1, the same pair TR uses in Texte.
            /// </summary>
            elemlink, elemtyp
        }
    }
    public class OG
    {
        private const string Identifier = "OG";

        public enum Attributes
        {
            RefElNum, elemtyp, LArt
        }
    }
    public class OS
    {
        private const string Identifier = "OS";

        public enum Attributes
        {
            Schraffart, AbstandR, Winkel, Subtyp, Farbe
        }
    }
    public class OC
    {
        private const string Identifier = "OC";

        public enum Attributes
        {
            /// <summary>
            /// OC and OCX both name a single field, HeadElnum, at position 0.
            /// </summary>
            HeadElnum
        }
    }
    public class OE
    {
        private const string Identifier = "OE";

    }
    public class OCX
    {
        private const string Identifier = "OCX";

        public enum Attributes
        {
            HeadElnum
        }
    }
}
