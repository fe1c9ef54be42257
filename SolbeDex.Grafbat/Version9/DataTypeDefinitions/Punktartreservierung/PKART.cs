/*
 * Names a PKART record's field, EbeneArt, which is the enum's only member at 0.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Punktartreservierung
{
    /// <example>PKART[ S,ST]</example>
    public class PKART
    {
        private const string Identifier = "PKART";

        public enum Attributes
        {
            EbeneArt
        }
    }
}
