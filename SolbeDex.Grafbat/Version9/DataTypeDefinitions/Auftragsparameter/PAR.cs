/*
 * Gives the field order of a PAR record as enum values, arten at 0 through mass at 3.
 */
using SolbeDex.Grafbat.Version9.DataTypeDefinitions.Plotparameter;

namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Auftragsparameter
{
    public class PAR
    {
        private const string Identifier = "PAR";

        public enum Attributes
        {
            arten, symbol, macro, mass
        }
    }
}
