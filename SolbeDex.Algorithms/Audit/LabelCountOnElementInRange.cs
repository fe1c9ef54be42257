/*
 * Checks whether point, line or object elements of chosen styles carry a number of labels inside a
 * configured range. Run reads the parameters, gathers the IDs of elements whose style matches, and
 * gathers the numbers of TE commands whose style is one of the allowed label styles. For each
 * element it then counts the TR commands that name that element and share their number with one of
 * those TE entries, and compares that count with the bounds. Results go into the protocol entry
 * opened by MakeNewProtocolEntry, each failure also raises the error counter and calls MakeSTP,
 * and SummaryMessage ends the run.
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
    /// <summary>
    /// Parameters of one run as read from the configuration; MinLabelCount and MaxLabelCount stay
    /// as text, and an empty string marks a bound that is not set.
    /// </summary>
    public class LabelCountOnElementInRangeOIXData
    {
        public string ElementType { get; set; }
        public List<string> ElementStylesList = new List<string>();
        public string MinLabelCount { get; set; }
        public string MaxLabelCount { get; set; }

        public List<string> LabelStylesList = new List<string>();
    }
    public class LabelCountOnElementInRange : AuditAlgorithm
    {
        public LabelCountOnElementInRange(XElement configuration, Grafbat.Document grafbatDocument, IProgress<ProtocolEntry> protocol) : base(configuration, grafbatDocument, protocol) { }

        public override void Run()
        {
            try
            {
                MakeNewProtocolEntry();
                List<string> returnOUT = new List<string>();
                Protocol?.Report(new ProtocolEntry() { Level = ProtocolLevel.Information, Message = string.Format(Properties.Resources.StartWithoutElementType, Configuration.Name.ToString()) });

                LabelCountOnElementInRangeOIXData myOIXData = ReadOIXData();
                returnOUT = ReadOUTElements(myOIXData);
                // Label numbers are gathered once here, before any element is checked, and every
                // element's count uses the same list.
                List<string> returnTEWithValidStyle = ReadOUTTEsWithValidStyle(myOIXData);
                // With no matching element the check is skipped and CheckedElements is not set
                // here, but SummaryMessage still runs.
                if (returnOUT.Count > 0)
                {
                    Algorithm.ProtocolData[ProtocolIndex].CheckedElements = returnOUT.Count;//Anzahl Commands mit ElementType
                    LabelCountOnElementInRangeCheck(myOIXData, returnOUT, returnTEWithValidStyle);
                }                
                SummaryMessage();
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        private LabelCountOnElementInRangeOIXData ReadOIXData()
        {
            LabelCountOnElementInRangeOIXData myOIXData = new LabelCountOnElementInRangeOIXData();
            // ElementType, ElementStyles and LabelStyles must exist in the configuration, since
            // their Value is read without a null check; MinLabelCount and MaxLabelCount are
            // optional.
            myOIXData.ElementType = Configuration.XPathSelectElement("Parameters/ElementType").Value;
            string myStylesString = Configuration.XPathSelectElement("Parameters/ElementStyles").Value;
            string myLabelStyles = Configuration.XPathSelectElement("Parameters/LabelStyles").Value;
            if (Configuration.XPathSelectElement("Parameters/MinLabelCount") != null)
            {
                myOIXData.MinLabelCount = Configuration.XPathSelectElement("Parameters/MinLabelCount").Value;
            }
            else
            {
                myOIXData.MinLabelCount = "";
            }

            if (Configuration.XPathSelectElement("Parameters/MaxLabelCount") != null)
            {
                myOIXData.MaxLabelCount = Configuration.XPathSelectElement("Parameters/MaxLabelCount").Value;
            } 
            else
            {
                myOIXData.MaxLabelCount = "";
            }
            // The configured names are turned into the command names used in the document; any
            // other value is kept unchanged and is then compared with command names as written.
            if (myOIXData.ElementType == "Point") myOIXData.ElementType = "PK";
            if (myOIXData.ElementType == "Line") myOIXData.ElementType = "LI";
            if (myOIXData.ElementType == "Object") myOIXData.ElementType = "OO";
            myOIXData.ElementStylesList.Clear();
            // Comma lists are split and trimmed, so "A, B" gives the entries "A" and "B"; an empty
            // value gives one empty entry.
            foreach (string styles in myStylesString.Split(','))
            {
                myOIXData.ElementStylesList.Add(styles.Trim());
            }
            myOIXData.LabelStylesList.Clear();
            foreach (string labelstyles in myLabelStyles.Split(','))
            {
                myOIXData.LabelStylesList.Add(labelstyles.Trim());
            }
            return myOIXData;
        }
        private List<string> ReadOUTElements(LabelCountOnElementInRangeOIXData myOIXData)
        {
            List<string> returnList = new List<string>();
            string IDsOfCommand = "";
            // Each collected ID has the form Name=Number, for example "PK=12", which is the form
            // later compared with a TR command's first attribute.
            foreach (Command c in GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == myOIXData.ElementType))
            {
                if (c.ElementNumber != null && c.ElementNumber.Internal.Length != 0)
                {
                    IDsOfCommand = c.Name + "=" + c.ElementNumber.Internal;
                }
                string elementStyle = "";
                // The style sits in the second attribute of points and objects and in the third
                // attribute of lines; for any other type it stays empty.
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
                }
                foreach (string style in myOIXData.ElementStylesList)
                {
                    if (elementStyle == style)
                    {
                        returnList.Add(IDsOfCommand);
                    }
                }
            }
            return returnList;
        }

        private List<string> ReadOUTTEsWithValidStyle(LabelCountOnElementInRangeOIXData myOIXData)
        {
            List<string> returnList = new List<string>();
            string IDsOfTe = "";
            // Only the bare number of a TE command is stored, without a "TE=" prefix, because it
            // is later matched against the number of a TR command.
            foreach (Command te in GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "TE"))
            {
                if (te.ElementNumber != null && te.ElementNumber.Internal.Length != 0)
                {
                    IDsOfTe = te.ElementNumber.Internal;
                }
                foreach (string labelStyle in myOIXData.LabelStylesList)
                {
                    // The label style is the TE command's second attribute; a TE command with
                    // fewer attributes yields null and matches no configured style.
                    if (te.Attributes.ElementAtOrDefault(1)?.Text == labelStyle)
                    {                        
                        returnList.Add(IDsOfTe);
                    }
                }
            }
            return returnList;
        }

        private void LabelCountOnElementInRangeCheck(LabelCountOnElementInRangeOIXData myOIXData, List<string> elementsToCheck, List<string> teWithValidStyleList)
        {
            string labelNumber = "";
            // The TR query is lazy and is run again for each element.
            IEnumerable<Command> trList = GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "TR");
            foreach (string element in elementsToCheck)
            {
                int labelCount = 0;
                // Signification drops the equals sign, so "PK=12" is reported as "PK12" through
                // the {ElementNumber} placeholder.
                Signification = element.Replace("=", "");
                foreach (Command tr in trList)
                {
                    if (tr.ElementNumber != null && tr.ElementNumber.Internal.Length != 0)
                    {
                        labelNumber = tr.ElementNumber.Internal;
                    }
                    // A TR command links a label to an element: its first attribute names the
                    // element and its own number equals the TE number. Example: TE 7 with an
                    // allowed style and TR 7 holding "PK=12" add one to the count of PK=12.
                    if (tr.Attributes.ElementAtOrDefault(0)?.Text.Trim() == element)
                    {
                        foreach (string teElement in teWithValidStyleList)
                        {
                            if (teElement == labelNumber)
                            {                                    
                                labelCount++;
                            }
                        }
                    }
                }

                // Only the bounds that are set are checked: with Min "1" and Max "3" a count of 2
                // succeeds and a count of 0 fails; a bound that is not a whole number makes the
                // element fail.
                bool success = false;
                if (myOIXData.MinLabelCount != "" && myOIXData.MaxLabelCount == "")
                {
                    int minRequirement;
                    if (int.TryParse(myOIXData.MinLabelCount, out minRequirement) && labelCount >= minRequirement)
                    {
                        success = true;
                    }
                }
                if (myOIXData.MinLabelCount == "" && myOIXData.MaxLabelCount != "")
                {
                    int maxRequirement;
                    if (int.TryParse(myOIXData.MaxLabelCount, out maxRequirement) && labelCount <= maxRequirement)
                    {
                        success = true;
                    }
                }
                if (myOIXData.MinLabelCount != "" && myOIXData.MaxLabelCount != "")
                {
                    int minRequirement;
                    int maxRequirement;
                    bool parsedMin =  int.TryParse(myOIXData.MinLabelCount, out minRequirement);
                    bool parsedMax = int.TryParse(myOIXData.MaxLabelCount, out maxRequirement);
                    if (parsedMin && parsedMax && labelCount >= minRequirement && labelCount <= maxRequirement)
                    {
                        success = true;
                    }
                }
                if (success)
                {
                    ProtocolMessage = SuccessMessage;
                    ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                    Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new SolbeDex.HTMLgenerator.MessageEntry() { Success = true, Message = ProtocolMessage });
                }
                else if (myOIXData.MinLabelCount != "" || myOIXData.MaxLabelCount != "")
                {
                    // When neither bound is set, success stays false yet no message is written, so
                    // the element is counted as checked without any result.
                    MyErrorCounter++;
                    ProtocolMessage = FailureMessage;
                    ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                    Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new SolbeDex.HTMLgenerator.MessageEntry() { Success = false, Message = ProtocolMessage });
                    MakeSTP(ErrorLevel);
                }
            }
        }
    }
}
