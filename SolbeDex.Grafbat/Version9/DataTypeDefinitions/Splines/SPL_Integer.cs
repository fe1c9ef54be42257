/*
 * Defines three layouts for SPL records and the POS, PNR and REF records used with them, each enum
 * value being a field's zero-based position. SPL_Integer, SPL_og and SPL_t all carry the tag SPL,
 * so the tag alone does not select the layout, and reading a record with the wrong enum gives
 * shifted fields.
 */
using SolbeDex.Grafbat.Version9.DataTypeDefinitions.Objekte;

namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Splines
{
    /// <example>SPL[ 2,f,1,j,n]</example>
    public class SPL_Integer
    {
        private const string Identifier = "SPL";

        public enum Attributes
        {
            /// <summary>
            /// Five fields here; Hoehe sits at 2, while in SPL_og it is at 4 and in SPL_t at 6.
            /// </summary>
            Art, Typ, Hoehe, Subtyp, Farbe
        }
    }

    /// <example>SPL[ Z,o,1.8,G,360.00,1,j,32]</example>
    public class SPL_og
    {
        private const string Identifier = "SPL";

        public enum Attributes
        {
            Art, Typ, Gamma, Par, Hoehe, Subtyp, Farbe
        }
    }

    /// <example>SPL[ G,X,1.8,1.0,0.05,T,360.00,1,j,32]</example>
    public class SPL_t
    {
        private const string Identifier = "SPL";

        /// <summary>
        /// SPL_t adds Wan and Wen between Gamma and Par, moving Par from 3 to 5 and every later
        /// field by two compared with SPL_og.
        /// </summary>
        public enum Attributes
        {
            Art, Typ, Gamma, Wan, Wen, Par, Hoehe, Subtyp, Farbe
        }
    }

    /// <example>POS[99.89,100.16]</example>
    /// <example>POS[99.9,113.3]</example>
    /// <example>POS[104.8,108.53]</example>
    /// <example>POS[108.62,108.49]</example>
    /// <example>POS[113.27,104.23]</example>
    /// <example>POS[113.28,100.04]</example>
    /// <example>POS[108.53,99.9]</example>
    /// <example>POS[104.87,103.78]</example>
    public class POS
    {
        private const string Identifier = "POS";

        public enum Attributes
        {
            Xi, Yi
        }
    }

    /// <example>PNR[1]</example>
    /// <example>PNR[2]</example>
    /// <example>PNR[3]</example>
    /// <example>PNR[4]</example>
    /// <example>PNR[5]</example>
    /// <example>PNR[6]</example>
    /// <example>PNR[7]</example>
    /// <example>PNR[8]</example>
    public class PNR
    {
        private const string Identifier = "PNR";

        public enum Attributes
        {
            pnri
        }
    }

    /// <example>REF[390004,SO]</example>
    public class REF
    {
        private const string Identifier = "REF";

        /// <summary>
        /// Names elemlinki at 0 and elemtypi at 1, the same layout as the REF in Schraffuren.
        /// </summary>
        public enum Attributes
        {
            elemlinki, elemtypi
        }
    }
}
