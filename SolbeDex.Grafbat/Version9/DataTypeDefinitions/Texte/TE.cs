/*
 * Defines the TE record and the TB, TT, TX and TR records; each enum value is a field's zero-based
 * position. TB has two fields, TT and TX one each, and TR names elemlink and elemtyp like OR in
 * Objekte.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Texte
{
    /// <example>TE[ MB_120009,0.000,0.000,0.000,50.000,0.000,0,n,n,xyz,n,ab,n,0.000,0.000,0.000,0.000,0.000,0.000,n,1,1.000,r,l,200]</example>
    /// <example>TE[ MB_120009,0.000,0.000,0.000,50.000,0.000,0,n,n,xyz,n,ab,n,0.000,0.000,0.000,0.000,0.000,0.000,n,1,1.000,r,l,200]</example>
    /// <example>TE[ MB_120009,0.000,0.000,0.000,50.000,0.000,0,n,n,xyz,n,ab,n,0.000,0.000,0.000,0.000,0.000,0.000,y,1,1.000,r,l,200]</example>
    /// <example>TE[ MB_120009,0.000,0.000,0.000,50.000,0.000,0,n,n,xyz,n,ab,n,0.000,0.000,0.000,0.000,0.000,0.000,n,1,1.000,r,l,200]</example>
    /// <example>TE[ MB_120009,0.000,0.000,0.000,50.000,0.000,0,n,n,xyz,n,ab,n,0.000,0.000,0.000,0.000,0.000,0.000,n,1,1.000,r,l,200]</example>
    public class TE
    {
        private const string Identifier = "TE";

        public enum Attributes
        {
            /// <summary>
            /// TE has 24 fields, Text at 0 through geobezug at 23; Xbez and Ybez sit at 4 and 5,
            /// while TB names the same two at 0 and 1.
            /// </summary>
            Text, Art, Xnull, Ynull, Xbez, Ybez, Winkel, Rahmen, Frei, Position, Digflag, Size, Relflag, Xrel, Yrel, Winkelrel, Xoff, Yoff, Winkeloff, crossout, faktor, hoehe, geostand, geobezug
        }
    }

    public class TB
    {
        private const string Identifier = "TB";

        public enum Attributes
        {
            Xbez, Ybez
        }
    }

    public class TT
    {
        private const string Identifier = "TT";

        public enum Attributes
        {
            Textformel
        }
    }

    public class TX
    {
        private const string Identifier = "TX";

        public enum Attributes
        {
            Textinhalt
        }
    }

    public class TR
    {
        private const string Identifier = "TR";

        public enum Attributes
        {
            elemlink, elemtyp
        }
    }
}
