/*
 * Defines field layouts for the KO and KS records; each enum member's value is its zero-based
 * field position, so GewX is 2 in KO.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Koordinate
{
    /// <example>KO[SKSys,GEW,86.602,50.000,NODATA,NODATA,NODATA,NODATA,NODATA,NODATA,NODATA,NODATA,NODATA,NODATA]</example>
    public class KO
    {
        private const string Identifier = "KO";

        public enum Attributes
        {
            System, Typ, GewX, GewY, GewZ, DigX, DigY, DigZ, VerX, VerY, VerZ, Diggew, Digtrafo, Digaus
        }
    }

    /// <example>KS[S,NODATA,NODATA,NODATA,68.8318,41.5682,0.1246,0.5000,0.5000,10,10,10,10,NODATA,NODATA,NODATA]</example>
    public class KS
    {
        const string Identifier = "KS";

        /// <summary>
        /// KS has sixteen fields, Ansatz at 0 through Diggew at 15; its last three names appear in
        /// KO in a different order.
        /// </summary>
        public enum Attributes
        {
            Ansatz, Digx, Digy, Digz, Verx, Very, Verz, Lgew, Hgew, Lklasse, Hklasse, Lent, Hent, Digtrafo, Digaus, Diggew
        }
    }
}
