using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using SolbeDex.Algorithms.Properties;
using GalvoLio.DotNet.Common;
using SolbeDex.Grafbat;
using SolbeDex.HTMLgenerator;

namespace SolbeDex.Algorithms.Audit
{
    /// <summary>
    /// cutted out data from grafbat document
    /// </summary>
    public class ElementOfAttributeOnElementExists
    {
        public string ElementType { get; set; }
        public int ElementNumber { get; set; }
    }

    /// <summary>
    /// cutted out data from OIX config
    /// </summary>
    public class AttributeOnElementExistsOIXData
    {
        public string ElementType { get; set; }
        public List<string> RequiredStylesList = new List<string>();
    }

    /// <summary>
    ///  Element of type {ElementType} with style {ElementStyle} may not have attribute of type {AttributeType}. (5.1.2)
    /// </summary>
    public class AttributeOnElementExists : AuditAlgorithm
    {
        public AttributeOnElementExists(XElement configuration, Document grafbatDocument, IProgress<ProtocolEntry> protocol)
        : base(configuration, grafbatDocument, protocol)
        {
        }

        public override void Run()
        {
            // The catch rethrows with throw e, which resets the stack trace to this method.
            try // local exception handling (is implemented in this place to exchange error file for further processing)
            {
                // required for output
                MakeNewProtocolEntry();
                // read data from OIX config
                AttributeOnElementExistsOIXData myOIXData = ReadOIXData();
                // read data from Grafbat document
                Protocol?.Report(new ProtocolEntry() { Level = ProtocolLevel.Information, Message = String.Format(Resources.StartWithElementType, Configuration.Name.ToString(), myOIXData.ElementType) });
                // Each style is searched separately, so an element that matches two listed styles
                // is checked twice.
                foreach (string requiredStyle in myOIXData.RequiredStylesList)
                {
                    var myElements = ReadOutData(myOIXData, requiredStyle);
                    if (myElements.Count > 0)
                    {
                        // number of compared objects
                        ProtocolData[ProtocolIndex].CheckedElements += myElements.Count;
                        foreach (var element in myElements)
                        {
                            string elementNumberToCheck = element.ElementNumber.ToString();
                            string elementTypeToCheck = element.ElementType;
                            // real reason for failure
                            Signification = elementTypeToCheck + elementNumberToCheck;
                            CheckAttribute(elementTypeToCheck, elementNumberToCheck);
                        }
                    }
                    // The list is rebuilt by ReadOutData for each style, so clearing it here
                    // affects nothing else.
                    myElements.Clear();
                }
                // final message in protocol
                SummaryMessage();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// read relevant data from OIX config
        /// </summary>
        /// <returns>elementType with required styles</returns>
        private AttributeOnElementExistsOIXData ReadOIXData()
        {
            // required data from OIX config
            AttributeOnElementExistsOIXData oixData = new AttributeOnElementExistsOIXData();


            // The configured names Point, Line and Object are mapped to the command names PK, LI
            // and OO. Any other value is used as written, and ReadOutData then throws in its
            // switch when a style is given.
            oixData.ElementType = Configuration.XPathSelectElement("Parameters/ElementType").Value;
            if (oixData.ElementType == "Point") oixData.ElementType = "PK";
            if (oixData.ElementType == "Line") oixData.ElementType = "LI";
            if (oixData.ElementType == "Object") oixData.ElementType = "OO";
            // A trailing comma or an empty config value adds an empty style. ReadOutData treats an
            // empty style as no filter and takes every element of the type.
            string[] styles = Configuration.XPathSelectElement("Parameters/ElementStyles").Value.Split(',');
            foreach (string style in styles)
            {
                oixData.RequiredStylesList.Add(style.Trim());
            }

            return oixData;
        }

        /// <summary>
        /// read relevant data from OIX-document
        /// </summary>
        /// <param name="myOIXData"> config data</param>
        /// <returns></returns>
        private List<ElementOfAttributeOnElementExists> ReadOutData(AttributeOnElementExistsOIXData myOIXData, string requiredStyle)
        {
            // name of found element
            string elementType = string.Empty;
            // number of found element
            int number = 0;
            // list of relevant data (cutted out (search criteria, number of elements) data from OI-Graph document)
            var myElementList = new List<ElementOfAttributeOnElementExists>();

            // search criteria see OIX-document   
            foreach (var line in GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == myOIXData.ElementType))
            {
                #region numbering
                // A command without an element number, or with an empty internal number, keeps the
                // type and number of the previous numbered command, or an empty type and 0 if none
                // came before.
                // Convert.ToInt32 throws on text that is not numeric.
                if (line.ElementNumber != null && line.ElementNumber.Internal.Length != 0)
                {
                    elementType = line.Name;
                    number = Convert.ToInt32(line.ElementNumber.Internal);
                }
                #endregion

                #region GET
                // filtering based on element style
                if (!string.IsNullOrEmpty(requiredStyle))
                {
                    var style = "";
                    switch (myOIXData.ElementType)
                    {
                        case "PK":
                            // The style is read from attribute index 1 for PK and OO and index 2
                            // for LI. If that attribute is missing, style becomes null and never
                            // equals a non-empty required style.
                            style = line.Attributes.ElementAtOrDefault(1)?.Text;
                            break;
                        case "LI":
                            style = line.Attributes.ElementAtOrDefault(2)?.Text;
                            break;
                        case "OO":
                            style = line.Attributes.ElementAtOrDefault(1)?.Text;
                            break;
                        default:
                            throw new Exception(string.Format(Resources.WrongCommand, myOIXData.ElementType));
                    }

                    if (style == requiredStyle)
                    {
                        // hold search parameters, number of found element objects
                        myElementList.Add(new ElementOfAttributeOnElementExists() { ElementNumber = number, ElementType = elementType });
                    }
                }
                else
                {
                    // hold search parameters, number of found element objects
                    myElementList.Add(new ElementOfAttributeOnElementExists() { ElementNumber = number, ElementType = elementType });
                }
                #endregion
            }
            return myElementList;
        }

        /// <summary>
        /// check search criteria (element types) in Linkmodifikatoren and wiedergabetopografie
        /// </summary>
        /// <param name="elementTypeToCheck">element type, which is required (by element number) </param>
        /// <param name="elementNumberToCheck">element number, which needs to be checked in Linkattributes and Bildgabetopografie</param>
        private void CheckAttribute(string elementTypeToCheck, string elementNumberToCheck)
        {
            // flag for a found category that ends the check
            bool existCategoryFound = false;
            bool fcodeInfoExists = false;
            // iterate over the commands of the element type to check
            foreach (var line in GrafbatDocument.Lines.Select((line, index) => new { index, line }).Where(c => c.line.GetType() == typeof(Command)).Where(c => ((Command)c.line).Name == elementTypeToCheck))
            {
                // The internal number is compared as a string, so a leading zero, as in 012 versus
                // 12 after ToInt32, will not match.
                if (elementNumberToCheck == ((Command)line.line).ElementNumber?.Internal)
                {
                    //iteration over next lines
                    int index = line.index;
                    // This walks the lines after the element until it reaches a disallowed
                    // command, an FInfo, or the end of the document.
                    for (int i = 1; i <= GrafbatDocument.Lines.Count(); i++)
                    {
                        index = index + 1;
                        if (index >= GrafbatDocument.Lines.Count())
                        {
                            // Reaching the end of the document without meeting FInfo counts as a
                            // violation.
                            existCategoryFound = true;
                            break;
                        }
                        // A following line that is not a command, such as a comment, has no
                        // name and so ends the element's attribute block.
                        string attributeType = (GrafbatDocument.Lines[index] as Command)?.Name;
                        bool rulebreaker = false;
                        switch (elementTypeToCheck)
                        {
                            case "PK":
                                // An unknown command ends the element's attribute block. If no
                                // FInfo has appeared by then, the element is reported as a
                                // violation.
                                rulebreaker = (attributeType != "PA" && attributeType != "FTable" && attributeType != "FTypes" && attributeType != "FInfo" && attributeType != "FAttr" && attributeType != "FText");
                                break;
                            case "LI":
                                rulebreaker = (attributeType != "POS" && attributeType != "PNR" && attributeType != "REF" && attributeType != "FTable" && attributeType != "FTypes" && attributeType != "FInfo" && attributeType != "FAttr" && attributeType != "FText");
                                break;
                            case "OO":
                                rulebreaker = (attributeType != "OOX" && attributeType != "OR" && attributeType != "OG" && attributeType != "OS" && attributeType != "OC" && attributeType != "OE" && attributeType != "OCX" && attributeType != "FTable" && attributeType != "FTypes" && attributeType != "FInfo" && attributeType != "FAttr" && attributeType != "FText");
                                break;
                            default:
                                break;
                        }

                        if (rulebreaker)
                        {
                            existCategoryFound = true;
                            break;
                        }
                        // Finding FInfo before any other command passes the element and stops the
                        // search over further matching commands.
                        if (attributeType == "FInfo")
                        {
                            fcodeInfoExists = true;
                            existCategoryFound = true;
                            break;
                        }
                    }
                }
                // Only the first element whose number matches is evaluated, because the break ends
                // the outer loop after it.
                if (existCategoryFound)
                {
                    if (fcodeInfoExists)
                        break;

                    // Each violation adds one error and one protocol message, and MakeSTP is given
                    // the configured error level.
                    MyErrorCounter++;
                    ProtocolMessage = FailureMessage;
                    ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                    ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry()
                    {
                        Success = false, Message = ProtocolMessage
                    });
                    MakeSTP(ErrorLevel);
                    break;
                }
            }
        }
    }
}
