/*
 * Names the fields of an MA record, name to neu at 0 to 4, and of an MR record, whose one field is
 * elemlink.
 */
using SolbeDex.Grafbat.Version9.DataTypeDefinitions.Punkte;

namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Mengen
{
    /// <example>MA[T0.0,1,Tor,0.500,n]</example>
    public class MA
    {
        private const string Identifier = "MA";

        public enum Attributes
        {
            name, Pen, Bez, Width, neu
        }
    }

    /// <example>MR[390004]</example>
    public class MR
    {
        private const string Identifier = "MR";

        public enum Attributes
        {
            elemlink
        }
    }
}
