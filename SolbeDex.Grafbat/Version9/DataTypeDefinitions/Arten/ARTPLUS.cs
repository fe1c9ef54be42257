/*
 * Names the fields of an ARTPLUS record by position, name first and nummer second.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Arten
{
    /// <example>ARTPLUS[Granit, 12]</example>
    public class ARTPLUS
    {
        private const string Identifier = "ARTPLUS";

        public enum Attributes
        {
            name, nummer
        }
    }
}
