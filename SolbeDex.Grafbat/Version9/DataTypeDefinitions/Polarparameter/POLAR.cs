/*
 * Names the POLAR record fields by position, v1 at 0 through maxpdiff at 23, twenty-four in all.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Polarparameter
{
    /// <example>POLAR[133.00, 20.00, 25, 20, 1.6, 30.00, 30.00, 10,600, 25, 0.1, 30,120, 0.1, 0.1,6378137.00, 300.00,0.001,200.00, 200.00,50.00,NODATA,n,d,0.100]</example>
    public class POLAR
    {
        private const string Identifier = "POLAR";

        public enum Attributes
        {
            v1, v2, ms, mr, mz, ak, rk, fangR1, fangR2, ph, fehler, dzm, dzo, el, eq, r0, maxdri, maxdzd, maxdhs, geraet, linmode, mess3d, messart, maxpdiff
        }
    }
}
