/*
 * Names the single field of an ELNUM record, linknr, at position 0.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Elementnummer
{
    /// <example>ELNUM[ 390003]</example>
    public class ELNUM
    {
        private const string Identifier = "ELNUM";

        public enum Attributes
        {
            linknr
        }
    }
}
