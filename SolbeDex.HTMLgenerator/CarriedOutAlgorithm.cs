/*
 * Plain data holder for one algorithm: its text, type, error category, checked-element count and
 * collected messages.
 */
using System.Collections.Generic;

namespace SolbeDex.HTMLgenerator
{
    public class CarriedOutAlgorithm
    {
        public string Name { get; set; }
        public string Algorithm { get; set; }
        public AlgorithmType Identifier { get; set; }
        public Category ErrorLevel { get; set; }
        public int CheckedElements { get; set; }
        /// <summary>
        /// A public field, not a property, that starts as an empty list, so it is non-null unless
        /// reassigned.
        /// </summary>
        public List<MessageEntry> Messages = new List<MessageEntry>();
    }
}
