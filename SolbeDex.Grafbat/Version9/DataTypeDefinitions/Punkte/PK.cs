namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Punkte
{
    /// <example>PK[ 121,s,86.6025403784,50.0000000000, 0.7075, n,l, 2, 2,2.0000000000,2.0000000000,0.000000,20120907-094754,1,61,NODATA,NODATA,NODATA,NODATA,NODATA,0.00000,b,NODATA,NODATA,Kaufbrunnen, 1.000000]</example>
    /// <example>PK[ ST101,e,50.0000000000,50.0000000000, NODATA, n,l, 2, 2,2.0000000000,2.0000000000,0.000000,20120907-094945,1,61,NODATA,NODATA,NODATA,NODATA,NODATA,0.00000,b,NODATA,NODATA,Stadt, 1.000000]</example>
    /// <example>PK[ ST102,eh,68.8317609446,41.5681907012, NODATA, n,l, 2, 2,2.0000000000,2.0000000000,0.000000,20120907-095113,1,61,NODATA,NODATA,NODATA,NODATA,NODATA,0.00000,b,NODATA,NODATA,Stadt, 1.000000]</example>
    /// <example>PK[ ST103,eon,41.5682092988,31.1682390591, NODATA, n,l, 2, 2,2.0000000000,2.0000000000,0.000000,20120907-095031,1,61,NODATA,NODATA,NODATA,NODATA,NODATA,0.00000,b,NODATA,NODATA,Stadt, 1.000000]</example>
    /// <example>PK[ ST104,e,31.1682390591,18.8317609409, NODATA, n,l, 2, 2,2.0000000000,2.0000000000,0.000000,20120907-095014,1,61,NODATA,NODATA,NODATA,NODATA,NODATA,0.00000,b,NODATA,NODATA,Stadt, 1.000000]</example>
    /// <example>PK[ ST105,e,18.8317609446,11.4637829309, NODATA, n,l, 2, 2,2.0000000000,2.0000000000,0.000000,20120907-094450,1,61,NODATA,NODATA,NODATA,NODATA,NODATA,0.00000,b,NODATA,NODATA,Stadt, 1.000000]</example>
    /// <example>PK[ ST106,eo,11.4637829309,23.8317609446, NODATA, n,l, 2, 2,2.0000000000,2.0000000000,0.000000,20120907-094928,1,61,NODATA,NODATA,NODATA,NODATA,NODATA,0.00000,b,NODATA,NODATA,Stadt, 1.000000]</example>
    /// <example>PK[ ST107,e,23.8317609446,36.1682390591, NODATA, n,l, 2, 2,2.0000000000,2.0000000000,0.000000,20120907-094941,1,61,NODATA,NODATA,NODATA,NODATA,NODATA,0.00000,b,NODATA,NODATA,Stadt, 1.000000]</example>
    /// <example>PK[ ST108,e,36.1682390591,48.5362170645, NODATA, n,l, 2, 2,2.0000000000,2.0000000000,0.000000,20120907-094851,1,61,NODATA,NODATA,NODATA,NODATA,NODATA,0.00000,b,NODATA,NODATA,Stadt, 1.000000]</example>
    /// <example>PK[ ST109,e,50.0000000000,50.0000000000, NODATA, n,l, 2, 2,2.0000000000,2.0000000000,0.000000,20120907-094459,1,61,NODATA,NODATA,NODATA,NODATA,NODATA,0.00000,b,NODATA,NODATA,Stadt, 1.000000]</example>
    /// <example>PK[ ST110,e,50.0000000000,50.0000000000, NODATA, n,l, 2, 2,2.0000000000,2.0000000000,0.000000,20120907-094411,1,61,NODATA,NODATA,NODATA,NODATA,NODATA,0.00000,b,NODATA,NODATA,Stadt, 1.000000]</example>
    /// <example>PK[ ST111,e,50.0000000000,50.0000000000, NODATA, n,l, 2, 2,2.0000000000,2.0000000000,0.000000,20120907-094438,1,61,NODATA,NODATA,NODATA,NODATA,NODATA,0.00000,b,NODATA,NODATA,Stadt, 1.000000]</example>
    /// <example>PK[ ST112,e,50.0000000000,50.0000000000, NODATA, n,l, 2, 2,2.0000000000,2.0000000000,0.000000,20120907-094422,1,61,NODATA,NODATA,NODATA,NODATA,NODATA,0.00000,b,NODATA,NODATA,Stadt, 1.000000]</example>
    /// <example>PK[ ST113,e,50.0000000000,50.0000000000, NODATA, n,l, 2, 2,2.0000000000,2.0000000000,0.000000,20120907-094428,1,61,NODATA,NODATA,NODATA,NODATA,NODATA,0.00000,b,NODATA,NODATA,Stadt, 1.000000]</example>
    public class PK
    {
        /// <summary>
        /// Values carry leading spaces, e.g. " 121" and " 0.7075", so a value read by position may
        /// need trimming.
        /// </summary>
        private const string Identifier = "PK";

        public enum Attributes
        {
            /// <summary>
            /// Declaration order is field order, 26 fields from Nr = 0 to Faktor = 25. In the first
            /// example Nr (0) is 121, X (2) is 86.6025403784, Y (3) is 50.0000000000, Z (4) is
            /// 0.7075, Name (24) is Kaufbrunnen and Faktor (25) is 1.000000. The other examples
            /// have NODATA at Z while X and Y are set. Inserting a member shifts every later index.
            /// </summary>
            Nr, Art, X, Y, Z, Winkel, Statl, Stath, Xoff, Yoff, Size, ansatz, Datum, Digtrafo, Digdot, Digaus, Verzerr, Diggew, Digsoll, Zoff, lgew, hgew, lctrl, hctrl, Name, Faktor
        }
    }

    /// <example>PA[a,NODATA,0.200,1]</example>
    /// <example>PA[2,NODATA,0.200,1]</example>
    public class PA
    {
        private const string Identifier = "PA";

        public enum Attributes
        {
            /// <summary>
            /// ArtW = 0, Winkel = 1, Size = 2, Faktor = 3; the examples put NODATA at Winkel and
            /// 0.200 at Size.
            /// </summary>
            ArtW, Winkel, Size, Faktor
        }
    }
}
