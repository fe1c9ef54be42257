/*
 * Names the single field of an OPT record, opti; the see tag links it to DBMODE in Sachdaten.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Optionen
{
    /// <example>OPT[ 100,1]</example>
    /// <see cref="SolbeDex.Grafbat.Version9.DataTypeDefinitions.Sachdaten.DBMODE"/>
    public class OPT
    {
        private const string Identifier = "OPT";

        public enum Attributes
        {
            opti
        }
    }
}
