/*
 * Lists the RECH record fields by position, flred at 0 through verfahren at 14; moving a member
 * changes every later position.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Rechenparameter
{
    /// <example>RECH[y,y,2.000e+006, n, 0.000, n, 1.5708e+100, 0, 0,1.5708e+100, 4.581e+100, 5.0000,180.0000000, 0.0010,1,5]</example>
    public class RECH
    {
        private const string Identifier = "RECH";

        public enum Attributes
        {
            flred, fldok, erdrad, rechts, Z0, massred, orthoV1, orthoV2, orthoV3, fluchtV, distdevlim, heidevlim, y0, rundung, verfahren
        }
    }
}
