/*
 * Names the one DBMODE field, Mode; its see tags point to OPT in Optionen and back to this class.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Sachdaten
{
    /// <example>DBMODE[ S,2]</example>
    /// <see cref="SolbeDex.Grafbat.Version9.DataTypeDefinitions.Optionen.OPT"/>
    public class DBMODE
    {
        private const string Identifier = "DBMODE";

        /// <see cref="DBMODE"/>
        public enum Attributes
        {
            Mode
        }
    }
}
