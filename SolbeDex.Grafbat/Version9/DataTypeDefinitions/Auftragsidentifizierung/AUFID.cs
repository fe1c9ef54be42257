/*
 * Names, in order, the three comma-separated fields of an AUFID record: name, mode and server.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Auftragsidentifizierung
{
    /// <example>AUFID[SA170005,B,-]</example>
    public class AUFID
    {
        private const string Identifier = "AUFID";

        public enum Attributes
        {
            name, mode, server
        }
    }
}
