/*
 * Pairs a success flag with message text; CarriedOutAlgorithm.Messages collects these.
 */
namespace SolbeDex.HTMLgenerator
{
    public class MessageEntry
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
