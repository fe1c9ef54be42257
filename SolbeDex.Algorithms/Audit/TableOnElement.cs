/*
 * Checks that each point, line or object element of the required styles carries the right set of
 * FInfo table entries in the lines that follow it. Run collects all FTable commands once, then for
 * each required style picks the matching elements, sets Signification for the messages and calls
 * CheckTheElement on each. CheckTheElement finds the element's command, gathers the FInfo values
 * of its block, and keeps those whose FTable has "E" as its third attribute. It then demands that
 * every mandatory entry is present and that nothing outside the mandatory and optional lists
 * remains. A found element gets one success or failure message, and SummaryMessage ends the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using GalvoLio.DotNet.Common;
using SolbeDex.Grafbat;

namespace SolbeDex.Algorithms.Audit
{
    public class TableOnElement : AuditAlgorithm
    {
        /// <summary>
        /// One selected element: its command name and its number as text.
        /// </summary>
        public class ElementOfTableOnElement
        {
            public string ElementType { get; set; }
            public string ElementNumber { get; set; }
        }

        /// <summary>
        /// Parameters of one run; each list holds the trimmed entries of a comma-separated setting.
        /// </summary>
        public class TableOnElementOIXData
        {
            public string ElementType { get; set; }
            public List<string> RequiredElementStyles = new List<string>();
            public List<string> Mandatory = new List<string>();
            public List<string> Optional = new List<string>();
        }
        public TableOnElement(XElement configuration, Grafbat.Document grafbatDocument, IProgress<ProtocolEntry> protocol) : base(configuration, grafbatDocument, protocol) { }

        public override void Run()
        {
            try
            {
                // Local count, summed over all styles and stored in the protocol entry after the
                // loop.
                int CheckedElements = 0;
                MakeNewProtocolEntry();
                TableOnElementOIXData myOIXData = ReadOIXData();
                Protocol?.Report(new ProtocolEntry() { Level = ProtocolLevel.Information, Message = string.Format(Properties.Resources.StartWithElementType, Configuration.Name.ToString(), myOIXData.ElementType) });

                // FTable commands are read once and shared by every element check.
                List<Command> myFTables = GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "FTable").ToList();

                foreach (string requiredElementStyleString in myOIXData.RequiredElementStyles)
                {
                    List<ElementOfTableOnElement> myOutData = ReadOutData(myOIXData, requiredElementStyleString);
                    if (myOutData.Count > 0)
                    {
                        foreach (ElementOfTableOnElement relevantElement in myOutData)
                        {
                            // Signification must be set before CheckTheElement, which fills the
                            // message placeholder from it; type and number are joined without a
                            // separator, for example "PK12".
                            Signification = relevantElement.ElementType + relevantElement.ElementNumber;
                            CheckedElements++;
                            CheckTheElement(myOIXData, myFTables, relevantElement);
                        }
                    }
                    myOutData.Clear();
                }
                Algorithm.ProtocolData[ProtocolIndex].CheckedElements = CheckedElements;

                SummaryMessage();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private TableOnElementOIXData ReadOIXData()
        {
            TableOnElementOIXData myOIXData = new TableOnElementOIXData();

            // All four parameters must exist, since their Value is read without a null check; an
            // empty Mandatory or Optional setting gives a list with one empty entry.
            myOIXData.ElementType = Configuration.XPathSelectElement("Parameters/ElementType").Value;
            string myStyles = Configuration.XPathSelectElement("Parameters/ElementStyles").Value;

            string myMandatorys = Configuration.XPathSelectElement("Parameters/Mandatory").Value;
            
            string myOptionals = Configuration.XPathSelectElement("Parameters/Optional").Value;

            // Other element types are kept unchanged and make ReadOutData throw if the document
            // holds a numbered command of that name.
            if (myOIXData.ElementType == "Point") myOIXData.ElementType = "PK";
            if (myOIXData.ElementType == "Line") myOIXData.ElementType = "LI";
            if (myOIXData.ElementType == "Object") myOIXData.ElementType = "OO";

            foreach (string mystyles in myStyles.Split(','))
            {
                myOIXData.RequiredElementStyles.Add(mystyles.Trim());
            }
            foreach (string mymandatory in myMandatorys.Split(','))
            {
                myOIXData.Mandatory.Add(mymandatory.Trim());
            }

            foreach (string mymandatory in myOptionals.Split(','))
            {
                myOIXData.Optional.Add(mymandatory.Trim());
            }

            return myOIXData;
        }

        private List<ElementOfTableOnElement> ReadOutData(TableOnElementOIXData myOIXData, string requiredElementStyle)
        {
            string myElementType = "";
            string myElementNumber = "0";
            List<ElementOfTableOnElement> returnList = new List<ElementOfTableOnElement>();

            foreach (Command c in GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == myOIXData.ElementType))
            {
                if (c.ElementNumber != null)
                {
                    if (c.ElementNumber.Internal.Length != 0)
                    {
                        myElementType = c.Name;
                        myElementNumber = c.ElementNumber.Internal;
                    }

                    string elementStyle = "";
                    // The style sits in the second attribute for points and objects and in the
                    // third for lines.
                    switch (myOIXData.ElementType)
                    {
                        case "PK":
                            elementStyle = c.Attributes.ElementAtOrDefault(1)?.Text;
                            break;
                        case "LI":
                            elementStyle = c.Attributes.ElementAtOrDefault(2)?.Text;
                            break;
                        case "OO":
                            elementStyle = c.Attributes.ElementAtOrDefault(1)?.Text;
                            break;
                        default:
                            throw new Exception(string.Format(Properties.Resources.WrongCommand, myOIXData.ElementType));
                    }

                    // Each call returns the elements of one style; Run calls it for every required
                    // style in turn.
                    if (elementStyle == requiredElementStyle)
                    {
                        ElementOfTableOnElement myElement = new ElementOfTableOnElement()
                        {
                            ElementType = myElementType,
                            ElementNumber = myElementNumber
                        };
                        returnList.Add(myElement);
                    }
                }
            }
            return returnList;
        }

        private void CheckTheElement(TableOnElementOIXData myOIXData, List<Command> myFTables, ElementOfTableOnElement relevantElement)
        {
            bool lineFollows = false;
            bool myReturn = true;
            List<string> myFinfo = new List<string>();

            List<string> mFinfos = new List<string>(); 

            // Line indexes are kept alongside the lines, so the block after the element's own
            // command can be walked by position.
            foreach (var x in GrafbatDocument.Lines.Select((line, index) => new { line = line, index = index }).Where(c => c.line.GetType() == typeof(Command)).Where(c => ((Command)c.line).Name == relevantElement.ElementType))
            {
                // Only the command whose number equals the element's number is examined, and the
                // method returns after handling it.
                if (relevantElement.ElementNumber == ((Command)x.line).ElementNumber?.Internal)
                {
                    int lineIndex = x.index;

                    // The loop bound only caps the walk; it ends when the index passes the last
                    // line or when a command outside the element's block is reached.
                    for (int i = 1; i <= GrafbatDocument.Lines.Count<Line>(); ++i)
                    {
                        ++lineIndex;

                        // Because the index grows by one per pass and the bound equals the line
                        // count, the end of the document is always reached, so lineFollows is
                        // always set once the element is found.
                        if (lineIndex >= GrafbatDocument.Lines.Count<Line>())
                        {
                            lineFollows = true;
                            break;
                        }

                        // A line that is not a command, such as a comment, has no name and so
                        // closes the element's block.
                        string myLineName = (GrafbatDocument.Lines[lineIndex] as Command)?.Name;

                        bool wrongCommand = false;

                        // Each type allows its own detail commands plus FTable, FTypes, FInfo and
                        // FText; the first command outside that set ends the block.
                        switch (relevantElement.ElementType)
                        {
                            case "PK":
                                wrongCommand = myLineName != "PA" && myLineName != "FTable" && myLineName != "FTypes" && myLineName != "FInfo" && myLineName != "FText";
                                break;
                            case "LI":
                                wrongCommand = myLineName != "POS" && myLineName != "PNR" && myLineName != "REF" && myLineName != "FTable" && myLineName != "FTypes" && myLineName != "FInfo" && myLineName != "FText";
                                break;
                            case "OO":
                                wrongCommand = myLineName != "OOX" && myLineName != "OR" && myLineName != "OG" && myLineName != "OS" && myLineName != "OC" && myLineName != "OE" && myLineName != "OCX" && myLineName != "FTable" && myLineName != "FTypes" && myLineName != "FInfo" && myLineName != "FText";
                                break;
                            default:
                                break;
                        }

                        if (wrongCommand)
                        {
                            lineFollows = true;
                            break;
                        }

                        if (myLineName == "FInfo")
                        {
                            // The FInfo's trimmed first attribute names the table entry used by
                            // this element.
                            myFinfo.Add(((Command)GrafbatDocument.Lines[lineIndex]).Attributes[0].Text.Trim());
                        }
                    }
                }

                if (lineFollows)
                {
                    // An FInfo counts only if some FTable has the same first attribute and "E" as
                    // its third; FInfo values without such an FTable are ignored, neither
                    // fulfilling nor breaking the rules.
                    foreach (string fT in myFinfo)
                    {
                        foreach (Command c in myFTables)
                        {
                            if (c.Attributes.ElementAtOrDefault(0)?.Text.Trim() == fT)
                            {
                                if (c.Attributes.ElementAtOrDefault(2)?.Text.Trim() == "E")    mFinfos.Add(fT);
                            }
                        }
                    }

                    // Mandatory entries found among the counted FInfo values are removed from a
                    // copy; whatever is left is missing.
                    List<string> tmpMandatory = myOIXData.Mandatory.ToList();
                    foreach (string mFinfo in mFinfos)
                    {
                        // Stepping backwards, so that RemoveAt skips no entry.
                        for (int i = tmpMandatory.Count - 1; i >= 0; i--)
                        {
                            if (mFinfo == tmpMandatory[i]) { tmpMandatory.RemoveAt( i ); }
                        }
                    }
                    // A single empty leftover comes from an empty Mandatory setting and is not a
                    // missing entry. Example: Mandatory "A,B" with only A counted leaves B, and
                    // the element fails.
                    if (tmpMandatory.Count() != 0 && !(tmpMandatory.Count() == 1 & tmpMandatory[0] == "")) myReturn = false;

                    // Mandatory and then optional entries are removed from the counted FInfo
                    // values; any value left is not allowed. Example: Optional "C" and counted
                    // values A, C and D leave D, which fails the element.
                    foreach (string mandatory in myOIXData.Mandatory)
                    {
                        for (int i = mFinfos.Count - 1; i >= 0; i--)
                        {
                            if (mandatory == mFinfos[i]) { mFinfos.RemoveAt( i ); }
                        }
                    }

                    foreach (string optional in myOIXData.Optional)
                    {
                        for (int i = mFinfos.Count - 1; i >= 0; i--)
                        {
                            if (optional == mFinfos[i]) { mFinfos.RemoveAt( i ); } 
                        }
                    }

                    if (mFinfos.Count() != 0 ) myReturn = false;  

                    if (!myReturn)
                    {
                        MyErrorCounter++;
                        ProtocolMessage = FailureMessage;
                        ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                        Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new SolbeDex.HTMLgenerator.MessageEntry() { Success = false, Message = ProtocolMessage });

                        MakeSTP(ErrorLevel);

                        return;
                    }
                    
                    ProtocolMessage = SuccessMessage;
                    ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                    Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new SolbeDex.HTMLgenerator.MessageEntry() { Success = true, Message = ProtocolMessage });

                    return;
                }
            }
        }
    }
}
