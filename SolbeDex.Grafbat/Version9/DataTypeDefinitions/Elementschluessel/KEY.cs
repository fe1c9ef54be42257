/*
 * Defines the KEY and REF records; both enums name Schluessel at 0 and Akt at 1.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Elementschluessel
{
    /// <example>KEY[460,1]</example>
    /// <example>KEY[464,1]</example>
    public class KEY
    {
        private const string Identifier = "KEY";

        public enum Attributes
        {
            Schluessel, Akt
        }
    }

    /// <example>REF[1,460]</example>
    /// <example>REF[1,464]</example>
    public class REF
    {
        /// <summary>
        /// Other namespaces also declare a REF, so callers must qualify this one.
        /// </summary>
        private const string Identifier = "REF";

        public enum Attributes
        {
            Schluessel, Akt
        }
    }
}
