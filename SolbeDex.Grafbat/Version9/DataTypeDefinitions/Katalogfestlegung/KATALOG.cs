/*
 * Names the only field of a KATALOG record, nr, at position 0.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Katalogfestlegung
{
    /// <example>KATALOG[1]</example>
    public class KATALOG
    {
        private const string Identifier = "KATALOG";

        public enum Attributes
        {
            nr
        }
    }
}
