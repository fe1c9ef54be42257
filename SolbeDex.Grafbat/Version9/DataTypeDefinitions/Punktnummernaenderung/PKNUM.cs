/*
 * Names the two PKNUM fields, Alt at position 0 and Neu at 1.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Punktnummernaenderung
{
    /// <example>PKNUM[ 1001,1101]</example>
    public class PKNUM
    {
        private const string Identifier = "PKNUM";

        public enum Attributes
        {
            Alt, Neu
        }
    }
}
