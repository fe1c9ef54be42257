/*
 * Defines the SCH record, seven fields from Art at 0 to Assoziativ at 6, and the POS, PNR and REF
 * records used with it.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Schraffuren
{
    /// <example>@SCH[1,e,0.500,70.0,1,j]</example>
    public class SCH
    {
        private const string Identifier = "SCH";

        public enum Attributes
        {
            Art, Typ, Abstand, Winkel, Subtyp, Farbe, Assoziativ
        }
    }

    /// <example>POS[12.0,10.0]</example>
    public class POS
    {
        private const string Identifier = "POS";

        public enum Attributes
        {
            Xi, Yi
        }
    }

    /// <example>PNR[1]</example>
    public class PNR
    {
        private const string Identifier = "PNR";

        public enum Attributes
        {
            pnri
        }
    }

    /// <example>REF[390002,GO]</example>
    public class REF
    {
        /// <summary>
        /// Unlike the REF in Linien, this REF names a second field, elemtypi, at position 1.
        /// </summary>
        private const string Identifier = "REF";

        public enum Attributes
        {
            elemlinki, elemtypi
        }
    }
}
