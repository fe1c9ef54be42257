/*
 * Names the FTable fields Name, Nr, typtyp and attr0Typ0 at positions 0 to 3.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Sachdaten
{
    /// <example>FTable[ S,2,n,n,n]</example>
    public class FTable
    {
        private const string Identifier = "FTable";

        public enum Attributes
        {
            Name, Nr, typtyp, attr0Typ0
        }
    };
}
