/*
 * Lists the field positions of a BE record, from Typ at 0 to Stab at 7.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Bedingungen
{
    /// <example>BE[ u,n,n,a1,e1,a2,e2,NODATA,NODATA]</example>
    public class BE
    {
        private const string Identifier = "BE";

        public enum Attributes
        {
            Typ, Wert, A1, E1, A2, E2, Art, Stab
        }
    }
}
