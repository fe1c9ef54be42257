/*
 * Defines FText, with Name and Format at 0 and 1, and FInfo, with Name and Attr0Wert0 at 0 and 1.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Sachdaten
{
    /// <example>FText[ S,2,S,255]</example>
    public class FText
    {
        private const string Identifier = "FText";

        public enum Attributes
        {
            Name, Format
        }
    };

    /// <example>FInfo[ S,2,S,255]</example>
    public class FInfo
    {
        private const string Identifier = "FInfo";

        public enum Attributes
        {
            Name, Attr0Wert0
        }
    };
}
