/*
 * Names the twelve MODEL fields by position, nr at 0 through name at 11, so a, b, c and d sit at 5
 * to 8.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Systeme
{
    /// <example>@MODEL[ 2,0,NODATA,NODATA,NODATA,24131.00, 0.0000000,0.0000000,2.0000000,2.0000000,n,H1,Hauptsystem 1]</example>
    public class MODEL
    {
        private const string Identifier = "MODEL";

        public enum Attributes
        {
            nr, ix0, iy0, sx0, sy0, a, b, c, d, Ansatz, helm, name
        }
    }
}
