/*
 * Audits whether both end points of selected lines have an allowed point style. Run reads
 * comma-separated line and point style lists from the configuration and walks every LI command of
 * the Grafbat document. Each line whose third attribute matches a configured line style passes
 * both point numbers to StyleOK. StyleOK resolves each point's style through GetPointStyle, which
 * scans the PK commands for a matching element number, and records a success or failure message in
 * the protocol entry at ProtocolIndex. Signification is shared state: Run sets it per line and
 * StyleOK puts it into the messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using GalvoLio.DotNet.Common;
using SolbeDex.Algorithms.Helper;
using SolbeDex.Algorithms.Properties;
using SolbeDex.Grafbat;
using SolbeDex.HTMLgenerator;

namespace SolbeDex.Algorithms.Audit
{
    public class PointOnLine : AuditAlgorithm
    {
        public PointOnLine(XElement configuration, Document grafbatDocument, IProgress<ProtocolEntry> protocol) : base(configuration, grafbatDocument, protocol)
        {
        }
        /// <summary>
        /// Prüft whelcher Punkt auf welcher Strassenart liegt.
        /// </summary>
        public override void Run()
        {
            try
            {
                // Counts only lines whose style matched a configured line style, not every LI, and
                // becomes the checked-elements total.
                int elementCounter = 0;
                MakeNewProtocolEntry();//Schreibt den Start des Algos in die Statusleiste
                                       //Schreibt den Start des Algos in das Protokoll:
                string elementName = "\"" + Name + "\"";
                Protocol?.Report(new ProtocolEntry { Level = ProtocolLevel.Information, Message = string.Format(Resources.StartWithElementType, Configuration.Name.ToString(), elementName) });

                // Entries are trimmed below so that a list like "A, B" matches the styles "A" and
                // "B".
                string[] lineStylesRequired = Configuration.XPathSelectElement("Parameters/LineStyles").Value.Split(',');//auslesen der Strassenart
                List<string> lineStyleRequiredList = new List<string>();
                foreach (string line in lineStylesRequired)
                {
                    lineStyleRequiredList.Add(line.Trim());
                }

                string[] pointStylesList = Configuration.XPathSelectElement("Parameters/PointStyles").Value.Split(',');//auslesen der Kreuzungart
                List<string> pointStylesRequiredList = new List<string>();
                foreach (string point in pointStylesList)
                {
                    pointStylesRequiredList.Add(point.Trim());
                }
                // LI attributes are read by position: index 0 and 1 are the two point numbers and
                // index 2 is the line style, and an absent attribute gives null.
                IEnumerable<Command> LI_Command = GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "LI");//Alle LI auslesen
                foreach (Command myLi in LI_Command)
                {
                    // Signification is only updated when the line has a non-empty internal element
                    // number; otherwise the label from the previous line stays in place.
                    if (myLi.ElementNumber != null && myLi.ElementNumber.Internal.Length != 0)
                    {
                        Signification = myLi.Name + myLi.ElementNumber.Internal;
                    }

                    string pointNumber1 = myLi.Attributes.ElementAtOrDefault(0)?.Text;
                    string pointNumber2 = myLi.Attributes.ElementAtOrDefault(1)?.Text;
                    string lineStyle = myLi.Attributes.ElementAtOrDefault(2)?.Text;

                    // The break stops at the first matching style, so a line is counted and
                    // checked once even if its style is listed twice.
                    foreach (string line in lineStyleRequiredList)
                    {
                        if (lineStyle == line)
                        {
                            elementCounter++;
                            //Zuteilung der Punkte
                            StyleOK(pointNumber1, pointStylesRequiredList, lineStyle);
                            StyleOK(pointNumber2, pointStylesRequiredList, lineStyle);
                            break;
                        }
                    }
                }
                // The count goes into the same ProtocolData entry at ProtocolIndex that StyleOK
                // fills with messages, before SummaryMessage reports the totals.
                Algorithm.ProtocolData[ProtocolIndex].CheckedElements = elementCounter; //Anzahl der geprüften Elemente
                SummaryMessage();  //Summenausgabe Element und Regelverstöße
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Appends exactly one message per point: a success for the first matching allowed style,
        /// or else a failure that also raises MyErrorCounter and writes a status bar entry.
        /// </summary>
        public void StyleOK(string pnr, List<string> pointStylesList, string lineStyle)
        {
            bool result = false;
            string pointStyle = GetPointStyle(pnr);
            // Only the message text loses the "="; GetPointStyle has already received the raw
            // value, so "=17" is looked up as 17 and reported as "17".
            pnr = pnr.Trim().Replace("=", "");
            foreach (string point in pointStylesList)
            {
                if (pointStyle == point)
                {
                    ProtocolMessage = SuccessMessage;
                    ProtocolMessage = ProtocolMessage.Replace("{LineNumber}", Signification);
                    ProtocolMessage = ProtocolMessage.Replace("{LineStyle}",  lineStyle);
                    ProtocolMessage = ProtocolMessage.Replace("{PointStyle}", pointStyle);
                    ProtocolMessage = ProtocolMessage.Replace("{PointNumber}",pnr);
                    Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry { Success = true, Message = ProtocolMessage });
                    result = true;
                    break;
                }
                result = false;
            }
            // An empty style list or an unresolved point, for which GetPointStyle returns an empty
            // string, also ends up here unless an empty string is among the allowed styles.
            if (result == false)
            {
                ProtocolMessage = FailureMessage;
                ProtocolMessage = ProtocolMessage.Replace("{LineNumber}", Signification);
                ProtocolMessage = ProtocolMessage.Replace("{LineStyle}", lineStyle);
                ProtocolMessage = ProtocolMessage.Replace("{PointStyle}", pointStyle);
                ProtocolMessage = ProtocolMessage.Replace("{PointNumber}", pnr);
                Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry { Success = false, Message = ProtocolMessage });
                MyErrorCounter++;
                MakeSTP(ErrorLevel);//Meldung in Statusleiste
            }
        }
        /// <summary>
        /// Methode welche zu einer PNR die Punktart zurüxkliefert.
        /// </summary>
        /// <param name="pnr"></param>
        /// <returns></returns>
        private string GetPointStyle(string pnr)
        {
            int pnKZ = 0;

            IEnumerable<Command> PK_Command = GrafbatDocument.Lines.OfType<Command>().Where(n => n.Name == "PK");//Alle PK auslesen
            // The part after the first "=" is parsed, so "=17" gives 17; text without "=" or with
            // a non-numeric part makes this throw.
            int pnrTest = Convert.ToInt32(pnr.Split('=')[1]);
            foreach (Command myPK in PK_Command)
            {
                // pnKZ keeps its last value when a PK has no element number, so the comparison
                // below then uses the number of the previous numbered PK.
                if (myPK.ElementNumber != null && myPK.ElementNumber.Internal.Length != 0)
                {
                    pnKZ = Convert.ToInt32(myPK.ElementNumber.Internal);
                }

                if (pnrTest == pnKZ)
                {
                    // The second PK attribute holds the point style handed back to StyleOK.
                    return myPK.Attributes.ElementAtOrDefault(1)?.Text;
                }
            }
            // An empty string means no PK carries this point number.
            return "";
        }
    }
}
