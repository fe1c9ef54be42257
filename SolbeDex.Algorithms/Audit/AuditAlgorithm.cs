/*
 * Base for audit checks: it adds a protocol record for the running audit, reads its pass and fail
 * texts from the configuration's Log element, and reports a closing summary. MakeNewProtocolEntry
 * must run before anything writes to ProtocolData[ProtocolIndex], because it sets that index.
 * SummaryMessage belongs after the checks have raised MyErrorCounter: it reports an error total
 * only when that counter is above zero, then the end message in every case.
 */
using System;
using System.Xml.Linq;
using System.Xml.XPath;
using GalvoLio.DotNet.Common;
using SolbeDex.Algorithms.Properties;
using SolbeDex.Grafbat;
using SolbeDex.HTMLgenerator;

namespace SolbeDex.Algorithms.Audit
{
    /// <summary>
    /// implmenets methods that are used by algorithms of type audit
    /// </summary>
    public abstract class AuditAlgorithm : Algorithm
    {
        public AuditAlgorithm(XElement configuration, Document grafbatDocument, IProgress<ProtocolEntry> protocol)             
        : base(configuration, grafbatDocument, protocol)
        {
        }

        /// <summary>
        ///  Message used to write into protocol
        /// </summary>
        public string SuccessMessage
        {
            get { return this.Configuration.XPathSelectElement("Log/SuccessMessage").Value; }
        }

        /// <summary>
        ///  Message used to write into protocol
        /// </summary>
        public string FailureMessage
        {
            // Read anew on each access; if Log/FailureMessage is missing, XPathSelectElement
            // returns null and .Value throws.
            get { return this.Configuration.XPathSelectElement("Log/FailureMessage").Value; }
        }


        /// <summary>
        /// make a new protocol entry
        /// </summary>
        public void MakeNewProtocolEntry()
        {
            ProtocolData.Add(new CarriedOutAlgorithm()
            {
                Name = this.Name,
                Algorithm = Configuration.Name.ToString(),
                Identifier = AlgorithmType.Audit,
                ErrorLevel = ErrorLevel,        // standard level
                CheckedElements = 0,
                Messages = new System.Collections.Generic.List<MessageEntry>()
            });
             // Points at the record just added, e.g. with two earlier records Count is 3 and the
             // index is 2.
             ProtocolIndex = ProtocolData.Count - 1;
        }

        /// <summary>
        /// send a final message in protocol (counter, failure/warning)
        /// </summary>
        public void SummaryMessage()
        {
            // Stays empty for an ErrorLevel other than Warning or Error, so the summary then gives
            // the count with no category word.
            string category = "";
            if (MyErrorCounter > 0)
            {
                if (ErrorLevel == Category.Warning)
                {
                    category = "Warnung(en)";
                }
                if (ErrorLevel == Category.Error)
                {
                    category = "Fehler";
                }
                EndErrorMessage = String.Format(Resources.ErrorsWithoutElementType, Configuration.Name.ToString(), MyErrorCounter, category);
                CheckEndErrorMessage();
            }

            EndMessage = String.Format(Resources.EndWithoutElementType, Configuration.Name.ToString());
            CheckEndMessage();
        }

        /// <summary>
        /// check ErrorMessage
        /// </summary>
        public void CheckEndErrorMessage()
        {
            // Every level except Warning, Error included, is reported as ProtocolLevel.Error.
            ProtocolLevel category = ProtocolLevel.Error;
            if (ErrorLevel == Category.Warning)
            {
                category = ProtocolLevel.Warning;
            }
            Protocol?.Report(new ProtocolEntry() { Level = category, Message = EndErrorMessage });
        }

    }
}
