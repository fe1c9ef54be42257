/*
 * Gives PB field positions: name 0, Art 1, LUX to RUY 2 to 5, Hoehe 6, part 7.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Plotboxen
{
    /// <example>PB[UB410.41,a4,36.40,4.85,431.80,290.50,0,4]</example>
    public class PB
    {
        private const string Identifier = "PB";

        public enum Attributes
        {
            name, Art, LUX, LUY, RUX, RUY, Hoehe, part
        }
    }
}
