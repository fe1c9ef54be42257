/*
 * Names the one field of a PRJ record, name, at position 0.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Projekt
{
    /// <example>PRJ[""]</example>
    public class PRJ
    {
        private const string Identifier = "PRJ";

        public enum Attributes
        {
            name
        }
    }
}
