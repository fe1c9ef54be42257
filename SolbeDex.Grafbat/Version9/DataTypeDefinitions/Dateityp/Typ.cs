/*
 * Describes a Typ record, whose first field is typ and second is version, as in Typ[SKI,100].
 */
using SolbeDex.Grafbat.Version9.DataTypeDefinitions.Sachdaten;

namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Dateityp
{
    /// <example>Typ[SKI,100]</example>
    public class Typ
    {
        private const string Identifier = "Typ";

        public enum Attributes
        {
            typ, version
        }
    }
}
