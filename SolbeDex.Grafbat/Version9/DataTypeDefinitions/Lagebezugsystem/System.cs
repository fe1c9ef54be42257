/*
 * Names a System record's only field, name; inside this namespace, System means this class.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Lagebezugsystem
{
    /// <example>System[""]</example>
    public class System
    {
        private const string Identifier = "System";

        public enum Attributes
        {
            name
        }
    }
}
