/*
 * Maps each of the ten BLATT fields to its position, blatt at 0 through farbe at 9, following the
 * enum order.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Blattfestlegung
{
    /// <example>BLATT[Blatt1,1,1,2,_,170001,6]</example>
    public class BLATT
    {
        private const string Identifier = "BLATT";

        public enum Attributes
        {
            blatt, arten, symbol, stift, macro, mass, rahmennr, rahmen, legende, farbe
        }
    }
}
