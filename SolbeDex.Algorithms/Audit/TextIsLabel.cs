/*
 * Checks that each text element (TE command) whose style is among the configured TextStyles has a
 * TR command with the same element number. Run reads the styles, collects the labels of the
 * matching TEs and the numbers of all TRs, then TEIsRef writes one success or failure message per
 * collected TE.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

using GalvoLio.DotNet.Common;

using SolbeDex.Grafbat;
using SolbeDex.Grafbat.Version9.DataTypeDefinitions.Sachdaten;

namespace SolbeDex.Algorithms.Audit
{
    /// <summary>
    /// TextIsLabel OIX data
    /// </summary>
    public class TextIsLabelOIXData
    {
        /// <summary>
        /// The TextStyles element from the configuration; if it is missing this is null and
        /// ReadOIXData throws on .Value.
        /// </summary>
        public XElement TextStyles { get; set; }

        /// <summary>
        /// Trimmed style names split from TextStyles.
        /// </summary>
        public List<string> TextStylesList = new List<string>() { };
    }

    /// <summary>
    /// Inspektion. Algorithmus prüft, dass Text Labels sind.
    /// </summary>
    public class TextIsLabel : AuditAlgorithm
    {
        #region construction

        public TextIsLabel(System.Xml.Linq.XElement configuration
            , SolbeDex.Grafbat.Document grafbatDocument
            , IProgress<GalvoLio.DotNet.Common.ProtocolEntry> protocol)
            : base(configuration, grafbatDocument, protocol)
        {
        }

        #endregion construction

        //Inherited properties

        //Inherited methods

        #region public methods

        public override void Run()
        {
            try
            {
                List<string> foundTEs = new List<string>() { };

                MakeNewProtocolEntry();
                Protocol?.Report(new ProtocolEntry { Level = ProtocolLevel.Information
                    , Message = string.Format(Properties.Resources.StartWithoutElementType
                    , Configuration.Name.ToString()) });

                TextIsLabelOIXData myOIXData = ReadOIXData();

                foundTEs = ReadOUTTEs(myOIXData);

                // Assigned, not added; a TE is counted once for each configured style it matches.
                Algorithm.ProtocolData[ProtocolIndex].CheckedElements = foundTEs.Count;

                List<string> foundTRs = ReadOUTTRs();

                TEIsRef(foundTEs, foundTRs);

                SummaryMessage();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// TextStyles is a comma list, e.g. "A, B" gives "A" and "B"; trimmed because ReadOUTTEs
        /// compares styles with ==.
        /// </summary>
        private TextIsLabelOIXData ReadOIXData()
        {
            TextIsLabelOIXData result = new TextIsLabelOIXData()
            {
                //OIX Attribute
                TextStyles = Configuration.XPathSelectElement("Parameters/TextStyles")
            };

            result.TextStylesList.Clear();

            string[] mySplit = result.TextStyles.Value.Split(',');

            foreach (string style in mySplit)
            {
                result.TextStylesList.Add(style.Trim());
            }

            return result;
        }

        /// <summary>
        /// Returns "TE=" plus the number for each TE whose attribute at index 1 equals a configured
        /// style. A TE without a number reuses the label of the previous numbered TE, or "" if
        /// there was none; a style listed twice adds the TE twice.
        /// </summary>
        private List<string> ReadOUTTEs(TextIsLabelOIXData myOIXData)
        {
            string mySign = "";
            List<string> result = new List<string>() { };

            foreach (SolbeDex.Grafbat.Command myCommand in GrafbatDocument.Lines.OfType<SolbeDex.Grafbat.Command>()
                .Where(c => c.Name == "TE"))
            {
                if (myCommand.ElementNumber != null)
                {
                    if (myCommand.ElementNumber.Internal.Length > 0)
                    {
                        mySign = "TE=" + myCommand.ElementNumber.Internal;
                    }
                }

                foreach (string style in myOIXData.TextStylesList)
                {
                    if (myCommand.Attributes.ElementAtOrDefault(1)?.Text == style)
                    {
                        result.Add(mySign);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Collects the element numbers of all TR commands that have one, as raw text.
        /// </summary>
        private List<string> ReadOUTTRs()
        {
            List<string> result = new List<string>() { };

            foreach (SolbeDex.Grafbat.Command myCommand in GrafbatDocument.Lines.OfType<SolbeDex.Grafbat.Command>()
                .Where(c => c.Name == "TR"))
            {
                if (myCommand.ElementNumber != null)
                {
                    if (myCommand.ElementNumber.Internal.Length > 0)
                    {
                        result.Add(myCommand.ElementNumber.Internal);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// For each label, e.g. "TE=15", Signification becomes "TE15" and "15" is compared as text
        /// with each TR number. The first match writes a success message; no match counts an error,
        /// writes the failure message and calls MakeSTP. Both messages replace {TextNumber} with
        /// Signification.
        /// </summary>
        private void TEIsRef(List<string> elementsToCheck, List<string> trList)
        {
            bool found = false;

            foreach (var myElement in elementsToCheck)
            {
                Signification = myElement.Replace("=", "");

                foreach (var myTR in trList)
                {
                    if (myElement.Replace("TE=", "") == myTR)
                    {
                        found = true;
                        ProtocolMessage = SuccessMessage;
                        ProtocolMessage = ProtocolMessage.Replace("{TextNumber}", Signification);
                        // add message to protocol
                        Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new SolbeDex.HTMLgenerator.MessageEntry { Success = true, Message = ProtocolMessage });
                        break;
                    }
                }

                // found is reset so the next TE starts unmatched.
                if (found)
                {
                    found = false;
                }
                else
                {
                    MyErrorCounter += 1;
                    ProtocolMessage = FailureMessage;
                    ProtocolMessage = ProtocolMessage.Replace("{TextNumber}", Signification);
                    // add message to protocol
                    Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new SolbeDex.HTMLgenerator.MessageEntry { Success = false, Message = ProtocolMessage });
                    MakeSTP(ErrorLevel);
                }
            }
        }
        #endregion private methods
    }
}
