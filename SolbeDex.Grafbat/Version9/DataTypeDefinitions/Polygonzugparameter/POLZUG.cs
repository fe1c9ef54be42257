/*
 * Names the six POLZUG fields l1, l2, l3, q1, q2 and q3 at positions 0 to 5.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Polygonzugparameter
{
    /// <example>POLZUG[2,0.2,0.35,0,0,0.2]</example>
    public class POLZUG
    {
        private const string Identifier = "POLZUG";

        public enum Attributes
        {
            l1, l2, l3, q1, q2, q3
        }
    }
}
