/*
 * Names the ten fields of a DG record by position, Hor at 0 through B3 at 9.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.DGM
{
    /// <example>DG[n,n,n,n,6,6,2,l,l,l]</example>
    public class DG
    {
        private const string Identifier = "DG";

        public enum Attributes
        {
            Hor, D1, D2, D3, N1, N2, N3, B1, B2, B3
        }
    }
}
