/*
 * Names the FTypes fields Name, Dat and Arten at positions 0, 1 and 2.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Sachdaten
{
    /// <example>FTypes[ S,2,S,40,S,40]</example>
    public class FTypes
    {
        private const string Identifier = "FTypes";

        public enum Attributes
        {
            Name, Dat, Arten
        }
    };
}
