/*
 * Checks that every command of one configured type (point, text, line or object) carries one of a
 * configured list of styles, and logs a success or failure message for each command into the
 * protocol entry opened at the start of Run. The type word and the comma-separated styles come
 * from the XML configuration. The style is read from attribute 1, or from attribute 2 for lines.
 * Each failure calls MakeSTP and is counted for its type, and that count is passed to
 * MyErrorCounter before SummaryMessage runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using GalvoLio.DotNet.Common;

namespace SolbeDex.Algorithms.Audit
{
    public class ElementHasStyle : AuditAlgorithm
    {
        public ElementHasStyle(XElement configuration, Grafbat.Document grafbatDocument, IProgress<ProtocolEntry> protocol) : base(configuration, grafbatDocument, protocol)
        {
        }


        /// <summary>
        /// prüfungsZähler counts audited commands and becomes CheckedElements, while the four ulong
        /// counters count failures by type.
        /// </summary>
        public override void Run()
        {
            ulong pointErrorCount = 0;
            ulong textErrorCount = 0;
            ulong lineErrorCount = 0;
            ulong objectErrorCount = 0;
            int prüfungsZähler = 0;
            try
            {
                MakeNewProtocolEntry();

                XElement elementType = Configuration.XPathSelectElement("Parameters/ElementType");
                string elementTypeValue = "";

                // An unrecognised type word leaves the code empty, so only commands with an empty
                // name could match.
                if (elementType.Value == "Point") elementTypeValue = "PK";
                if (elementType.Value == "Text") elementTypeValue = "TE";
                if (elementType.Value == "Line") elementTypeValue = "LI";
                if (elementType.Value == "Object") elementTypeValue = "OO";

                // The report shows the configured type word, not the command code.
                Protocol?.Report(new ProtocolEntry() { Level = ProtocolLevel.Information, Message = string.Format(Properties.Resources.StartWithElementType, Configuration.Name.ToString(), elementType.Value) });

                string[] styles = Configuration.XPathSelectElement("Parameters/ElementStyles").Value.Split(',');
                List<string> styleValues = new List<string>();

                foreach (string style in styles)
                {
                    styleValues.Add(style.Trim());
                }

                bool found = false;

                foreach (Grafbat.Command command in GrafbatDocument.Lines.OfType<Grafbat.Command>().Where(c => c.Name == elementTypeValue))
                {
                    if (command.ElementNumber != null && command.ElementNumber.Internal.Length != 0)
                    {
                        Signification = command.Name + command.ElementNumber.Internal;
                    }

                    string attribute = "";

                    switch (elementTypeValue)
                    {
                        case "PK":
                            prüfungsZähler += 1;
                            attribute = command.Attributes.ElementAtOrDefault(1)?.Text;
                            break;
                        case "TE":
                            prüfungsZähler += 1;
                            attribute = command.Attributes.ElementAtOrDefault(1)?.Text;
                            break;
                        // Lines keep their style in attribute 2, and points, text and objects keep
                        // it in attribute 1.
                        case "LI":
                            prüfungsZähler += 1;
                            attribute = command.Attributes.ElementAtOrDefault(2)?.Text;
                            break;
                        case "OO":
                            prüfungsZähler += 1;
                            attribute = command.Attributes.ElementAtOrDefault(1)?.Text;
                            break;
                        default:
                            throw new Exception(string.Format(Properties.Resources.WrongCommand, elementType.Value));
                    }

                    // Split always returns at least one entry, so this loop always runs and sets
                    // found for each command. It becomes true on the first matching style, which
                    // logs success and stops the loop, and false otherwise. With styles "A, B" and
                    // attribute "B", A sets found to false, then B sets it to true.
                    foreach (string styleValue in styleValues)
                    {
                        if (attribute == styleValue)
                        {
                            ProtocolMessage = SuccessMessage;
                            ProtocolMessage = ProtocolMessage.Replace("{ElementStyle}", attribute);
                            Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new HTMLgenerator.MessageEntry() { Success = true, Message = ProtocolMessage });
                            found = true;
                            break;

                        }
                        found = false;
                    }

                    // The {ElementStyle} placeholder of the failure message is filled with the
                    // style the element actually carries.
                    if (!found)
                    {
                        ProtocolMessage = FailureMessage;
                        ProtocolMessage = ProtocolMessage.Replace("{ElementStyle}", attribute);
                        if (elementTypeValue == "PK") pointErrorCount += 1;
                        if (elementTypeValue == "TE") textErrorCount += 1;
                        if (elementTypeValue == "LI") lineErrorCount += 1;
                        if (elementTypeValue == "OO") objectErrorCount += 1;
                        Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new HTMLgenerator.MessageEntry() { Success = false, Message = ProtocolMessage });
                        MakeSTP(ErrorLevel);
                    }
                }
                Algorithm.ProtocolData[ProtocolIndex].CheckedElements = prüfungsZähler;
                // All audited commands share one name, so only one of the four counters can be
                // nonzero and at most one of these assignments runs.
                if (pointErrorCount > 0UL) MyErrorCounter = pointErrorCount;
                if (textErrorCount > 0UL) MyErrorCounter = textErrorCount;
                if (lineErrorCount > 0UL) MyErrorCounter = lineErrorCount;
                if (objectErrorCount > 0UL) MyErrorCounter = objectErrorCount;
                SummaryMessage();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
