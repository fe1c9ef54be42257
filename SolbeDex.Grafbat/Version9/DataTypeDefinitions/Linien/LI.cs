/*
 * Defines the LI record and the POS, PNR and REF records seen with it; each enum value is a
 * field's zero-based position.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Linien
{
    /// <example>LI[3,1,_,0,0,0,n,r,0.800,n,0.000,32]</example>
    public class LI
    {
        private const string Identifier = "LI";

        /// <summary>
        /// Twelve fields, PNr1 at 0 through farbe at 11, so breite sits at 8.
        /// </summary>
        public enum Attributes
        {
            PNr1, PNr2, Art, par1, par2, par3, umdrehen, richtung, breite, dummy, patoff, farbe
        }
    }

    /// <example>POS[69.708,99.372]</example>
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

    /// <example>REF[390076,LN]</example>
    public class REF
    {
        /// <summary>
        /// POS, PNR and REF also exist in the Schraffuren and Splines namespaces, where REF has a
        /// second field, elemtypi.
        /// </summary>
        private const string Identifier = "REF";

        public enum Attributes
        {
            elemlinki
        }
    }
}
