/*
 * Checks that elements of one configured kind (PK, LI or OO commands) with a listed style carry a
 * configured attribute in an FInfo line of their block, and that its value fits a configured
 * pattern or list of allowed values. Run reads the parameters once, gathers all FInfo and FTable
 * commands, selects the elements for each style and calls CheckAttribute for each one.
 * CheckAttribute scans the element's block. GetFirstFTable finds the FTable column naming the
 * attribute and may follow a '#' reference through GetReferencedFTableFInfo.
 * CheckRequiredAttribute writes the success or failure message, using Signification, which Run
 * sets per element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Text.RegularExpressions;

using GalvoLio.DotNet.Common;

using SolbeDex.Grafbat;
using SolbeDex.Grafbat.Version9.DataTypeDefinitions.Sachdaten;

namespace SolbeDex.Algorithms.Audit
{
    /// <summary>
    /// Inspektion. Prüft, ob an speziellen Elementen (Punkte, Linien, Objekte, ...) ein bestimmtes Attribut vorhanden ist.
    /// </summary>
    public class AttributeOnElement : AuditAlgorithm
    {
        #region construction

        /// <summary>
        /// Only stores what the base class takes; the parameters are read when Run starts.
        /// </summary>
        public AttributeOnElement(XElement configuration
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
                MakeNewProtocolEntry();
                Protocol?.Report(new ProtocolEntry { Level = ProtocolLevel.Information
                    , Message = string.Format(Properties.Resources.StartWithoutElementType
                    , Configuration.Name.ToString()) });

                // A missing parameter element makes XPathSelectElement return null, so the .Value
                // access in ReadOIXData throws.
                AttributeOnElementOIXData myOIXData = ReadOIXData();

                // FInfo and FTable commands of the whole document are collected once and passed
                // down, so each element's check reuses them instead of rescanning Lines.
                List<SolbeDex.Grafbat.Command> myFInfos = GrafbatDocument.Lines.OfType<SolbeDex.Grafbat.Command>()
                    .Where(c => c.Name == "FInfo")
                    .ToList();

                List<SolbeDex.Grafbat.Command> myFTables = GrafbatDocument.Lines.OfType<SolbeDex.Grafbat.Command>()
                    .Where(c => c.Name == "FTable")
                    .ToList();

                // Each style gets its own pass, so a style listed twice has its elements checked
                // and counted twice.
                foreach (string myStyle in myOIXData.RequiredStylesList)
                {
                    List<ElementOfAttributeOnElement> myElements = ReadOutData(myOIXData, myStyle);

                    if (myElements.Count > 0)
                    {
                        // CheckedElements adds up over all styles.
                        Algorithm.ProtocolData[ProtocolIndex].CheckedElements += myElements.Count;

                        foreach (ElementOfAttributeOnElement myElement in myElements)
                        {
                            string myElementNr = myElement.ElementNumber.ToString();
                            string myElementType = myElement.ElementType;

                            // Signification is the element label, e.g. type "PK" and number 42
                            // give "PK42"; every message replaces {ElementNumber} with it.
                            Signification = myElementType + myElementNr;

                            // The number goes in as the string form of the parsed int, and
                            // CheckAttribute compares it as text with ElementNumber.Internal.
                            CheckAttribute(myOIXData, myFInfos, myFTables, myElementType, myElementNr);
                        }
                    }

                    myElements.Clear();
                }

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
        /// Builds the parameter set from the Parameters children ElementType, ElementStyles, Table,
        /// Attribute, Pattern and Range. Point, Line and Object become the command names PK, LI and
        /// OO; any other value is kept as given.
        /// </summary>
        private AttributeOnElementOIXData ReadOIXData()
        {
            AttributeOnElementOIXData result = new AttributeOnElementOIXData();

            result.ElementType = Configuration.XPathSelectElement("Parameters/ElementType").Value;

            if (result.ElementType == "Point")
            {
                result.ElementType = "PK";
            }

            if (result.ElementType == "Line")
            {
                result.ElementType = "LI";
            }

            if (result.ElementType == "Object")
            {
                result.ElementType = "OO";
            }

            // ElementStyles is a comma list, e.g. "A, B" gives "A" and "B"; trimming matters
            // because ReadOutData compares styles with ==.
            string[] requiredStyles = Configuration.XPathSelectElement("Parameters/ElementStyles").Value.Split(',');

            foreach (string style in requiredStyles)
            {
                result.RequiredStylesList.Add(style.Trim());
            }

            result.Table = Configuration.XPathSelectElement("Parameters/Table").Value;

            result.Attribute = Configuration.XPathSelectElement("Parameters/Attribute").Value;

            // Pattern and Range may be empty; CheckRequiredAttribute then skips that test.
            result.Pattern = Configuration.XPathSelectElement("Parameters/Pattern").Value;

            result.Range = Configuration.XPathSelectElement("Parameters/Range").Value;

            return result;
        }

        /// <summary>
        /// Returns the type and number of each command named like the configured element type whose
        /// style attribute equals requiredStyle. The style sits at attribute index 1 for PK and OO
        /// and at index 2 for LI; a missing attribute gives null, which equals no style.
        /// </summary>
        private List<ElementOfAttributeOnElement> ReadOutData(AttributeOnElementOIXData myOIXData, string requiredStyle)
        {
            string myElementType = "";
            int myElementNumber = 0;

            List<ElementOfAttributeOnElement> result = new List<ElementOfAttributeOnElement>() { };

            foreach (SolbeDex.Grafbat.Command myCommand in GrafbatDocument.Lines.OfType<SolbeDex.Grafbat.Command>()
                .Where(c => c.Name == myOIXData.ElementType))
            {
                // Commands without an element number are skipped entirely.
                if (myCommand.ElementNumber != null)
                {
                    if (myCommand.ElementNumber.Internal.Length > 0)
                    {
                        myElementType = myCommand.Name;

                        // Convert.ToInt32 throws for a non-numeric number. When Internal is empty,
                        // type and number keep the values set for an earlier command.
                        myElementNumber = Convert.ToInt32(myCommand.ElementNumber.Internal);
                    }

                    string myAttributeToCheck = "";

                    switch (myOIXData.ElementType)
                    {
                        case "PK":
                            myAttributeToCheck = myCommand.Attributes.ElementAtOrDefault(1)?.Text;
                            break;
                        case "LI":
                            myAttributeToCheck = myCommand.Attributes.ElementAtOrDefault(2)?.Text;
                            break;
                        case "OO":
                            myAttributeToCheck = myCommand.Attributes.ElementAtOrDefault(1)?.Text;
                            break;

                        // Any other element type throws, but only once a command of that name with
                        // an element number exists; otherwise the result is simply empty.
                        default:
                            throw new Exception(string.Format(Properties.Resources.WrongCommand, myOIXData.ElementType));
                    }

                    if (myAttributeToCheck == requiredStyle)
                    {
                        result.Add(new ElementOfAttributeOnElement { ElementType = myElementType, ElementNumber = myElementNumber });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the element's command and walks the following lines while they are follow-up
        /// commands allowed for its type. In an FInfo line it looks for the configured table name
        /// and, later in the same line, an attribute whose text contains the configured attribute
        /// name, both ignoring case; that attribute goes to GetFirstFTable for the value check. A
        /// failure is reported here only when the block ends without both being found.
        /// </summary>
        private void CheckAttribute(AttributeOnElementOIXData myOIXData
             , List<SolbeDex.Grafbat.Command> myFInfos, List<SolbeDex.Grafbat.Command> myFTables
            , string elementTypeToCheck, string elementNumberToCheck)
        {
            // attributeNotFound is set whenever the block scan ends, and also when the table name
            // is met, so after a scan it is true; tableCorrect and attributeCorrect decide the
            // outcome.
            bool attributeNotFound = false;
            bool tableCorrect = false;
            bool attributeCorrect = false;

            List<string> lineAttributes = new List<string>() { };
            string attributeToCheck = "";
            string foundCorrectFTable = "";
            string foundDBid = "";

            // Pairs each line with its position so the scan can continue after the element;
            // GetType() == typeof(Command) admits exact Command instances only, unlike OfType.
            foreach (var line in GrafbatDocument.Lines
                .Select((line, index) => new { index, line })
                .Where(c => c.line.GetType() == typeof(Command))
                .Where(c => ((Command)c.line).Name == elementTypeToCheck))
            {
                // Elements with another number are passed over; a command without a number yields
                // null here, which equals no number string.
                if (elementNumberToCheck == ((Command)line.line).ElementNumber?.Internal)
                {
                    int index = line.index;
                    // The bound is never reached: index passes the last line within Count steps,
                    // and the end-of-document check breaks first.
                    for (int i = 1; i <= GrafbatDocument.Lines.Count(); i++)
                    {
                        index++;

                        // Reaching the end of the document ends the block.
                        if (index >= GrafbatDocument.Lines.Count())
                        {
                            attributeNotFound = true;
                            break;
                        }

                        // A line that is not a command, such as a comment, has no name and so
                        // ends the element's block.
                        string commandName = (GrafbatDocument.Lines[index] as Command)?.Name;

                        bool wrongCommand = false;

                        // Each type admits its own follow-up commands plus FTable, FTypes, FInfo
                        // and FText; the first other command, such as the next element, ends the
                        // block.
                        switch (elementTypeToCheck)
                        {
                            case "PK":
                                wrongCommand = commandName != "PA"
                                    && commandName != "FTable"
                                    && commandName != "FTypes"
                                    && commandName != "FInfo"
                                    && commandName != "FText";
                                break;
                            case "LI":
                                wrongCommand = commandName != "POS"
                                    && commandName != "PNR"
                                    && commandName != "REF"
                                    && commandName != "FTable"
                                    && commandName != "FTypes"
                                    && commandName != "FInfo"
                                    && commandName != "FText";
                                break;
                            case "OO":
                                wrongCommand = commandName != "OOX"
                                    && commandName != "OR"
                                    && commandName != "OG"
                                    && commandName != "OS"
                                    && commandName != "OC"
                                    && commandName != "OE"
                                    && commandName != "OCX"
                                    && commandName != "FTable"
                                    && commandName != "FTypes"
                                    && commandName != "FInfo"
                                    && commandName != "FText";
                                break;
                        }

                        if (wrongCommand)
                        {
                            attributeNotFound = true;
                            break;
                        }

                        // Only FInfo lines are searched; other allowed commands are stepped over.
                        if (commandName == "FInfo")
                        {
                            foreach (SolbeDex.Grafbat.Attribute attribute in ((Command)GrafbatDocument.Lines[index]).Attributes)
                            {
                                lineAttributes.Add(attribute.Text.Trim());
                            }

                            // skipFTable keeps the attribute test off until the table name has
                            // appeared in this line, so an attribute listed before it is ignored.
                            // E.g. attributes "T1" then "Farbe: rot", with Table "t1" and
                            // Attribute "farbe", match because both tests ignore case.
                            bool skipFTable = true;
                            foreach (string attribute in lineAttributes)
                            {
                                if (attribute.ToUpper() == myOIXData.Table.ToUpper())
                                {
                                    tableCorrect = true;
                                    attributeNotFound = true;
                                    skipFTable = false;
                                }

                                if (attribute.ToUpper().Contains(myOIXData.Attribute.ToUpper()) && !skipFTable)
                                {
                                    attributeCorrect = true;
                                    attributeToCheck = attribute;

                                    GetFirstFTable(myOIXData, myFInfos, myFTables, attributeToCheck
                                        , ref foundCorrectFTable, ref foundDBid);

                                    // Only the first fitting attribute of the line is checked; the
                                    // scan of later lines goes on.
                                    break;
                                }
                            }

                            // The buffer is shared by all FInfo lines and must be emptied so the
                            // next line's attributes are not mixed with these.
                            lineAttributes.Clear();
                        }
                    }
                }

                // With both flags set, the outcome rests with the value check started from
                // GetFirstFTable, so no error is added here and the search stops.
                if (attributeNotFound)
                {
                    if (tableCorrect && attributeCorrect)
                    {
                        break;
                    }

                    // Otherwise one failure is counted and reported; the break means only the
                    // first element with this number is examined.
                    MyErrorCounter += 1;
                    ProtocolMessage = FailureMessage;
                    ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                    Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new SolbeDex.HTMLgenerator.MessageEntry { Success = false, Message = ProtocolMessage });
                    MakeSTP(ErrorLevel);
                    break;
                }
            }
        }

        /// <summary>
        /// Searches all FTable commands for the first that lists the configured table (exact case)
        /// and, after it in the same line, a column whose text contains the attribute name (any
        /// case). A column with a '#' inside brackets is a reference followed through
        /// GetReferencedFTableFInfo; any other column leads straight to CheckRequiredAttribute on
        /// the FInfo text. When no FTable fits, nothing is checked and no message is written for
        /// the element.
        /// </summary>
        private void GetFirstFTable(AttributeOnElementOIXData myOIXData
            , List<SolbeDex.Grafbat.Command> myFInfos, List<SolbeDex.Grafbat.Command> myFTables
             , string attributeToCheck, ref string ftableReference, ref string dbId)
        {
            List<string> lineAttributes = new List<string>() { };
            // tableCorrect is not reset per FTable; skipFTable, reset per line, is what requires
            // the table name in the current line.
            bool tableCorrect = false;
            string attributesRecordName = "";

            foreach (var line in myFTables)
            {
                lineAttributes.Clear();

                foreach (SolbeDex.Grafbat.Attribute attribute in line.Attributes)
                {
                    lineAttributes.Add(attribute.Text.Trim());
                }

                bool skipFTable = true;
                foreach (string attribute in lineAttributes)
                {
                    if (attribute == myOIXData.Table)
                    {
                        tableCorrect = true;
                        skipFTable = false;
                    }

                    if (attribute.ToUpper().Contains(myOIXData.Attribute.ToUpper()) && !skipFTable && tableCorrect)
                    {
                        string[] attributeParts = attribute.Split('[');

                        if (attributeParts.Count() > 1)
                        {
                            if (attributeParts[1].Contains("#"))
                            {
                                // E.g. column "Material [#12]" splits into "Material " and "#12]",
                                // and trimming '[', ']' and '#' leaves the reference "12".
                                ftableReference = attributeParts[1].Trim(new char[] { '[', ']', '#' });

                                string[] neededDBid = attributeToCheck.Split(':');

                                // The id is the FInfo text between its first and any second colon
                                // with '=' turned into ':', e.g. "Mat:x=1" gives "x:1"; a text
                                // without a colon makes neededDBid[1] throw.
                                dbId = neededDBid[1].Replace('=', ':');

                                if (GetReferencedFTableFInfo(myFInfos, myFTables, ref attributeToCheck, ftableReference, ref dbId, ref attributesRecordName))
                                {
                                    CheckRequiredAttribute(myOIXData, ref attributeToCheck);
                                }
                                // After a reference the value is checked only when the referenced
                                // FTable supplied a "ku" entry and an FInfo record holds it. Either
                                // way the search ends at the first fitting entry.
                                return;
                            }
                            else
                            {
                                // Bracket without '#': the FInfo text itself is checked.
                                CheckRequiredAttribute(myOIXData, ref attributeToCheck);
                                return;
                            }
                        }
                        else
                        {
                            // No bracket at all: the FInfo text itself is checked.
                            CheckRequiredAttribute(myOIXData, ref attributeToCheck);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Locates the referenced FTable by its second attribute and takes its first attribute as
        /// the record name. It then searches the FInfo records for one with that name and the given
        /// id, and for an attribute that contains the name of the "ku" entry. It returns false when
        /// no "ku" entry exists or no FInfo record holds it.
        /// </summary>
        private bool GetReferencedFTableFInfo(List<SolbeDex.Grafbat.Command> myFInfos, List<SolbeDex.Grafbat.Command> myFTables
            , ref string attributeToCheck, string ftableReference, ref string dbId, ref string attributesRecordName)
        {
            bool correctFTable = false;
            bool found = false;
            bool correctRecord = false;
            bool correctDBid = false;

            foreach (var line in myFTables)
            {
                // Set on every pass, so when the loop breaks it holds the first attribute of the
                // referenced FTable; with no match the loop runs out and found stays false.
                attributesRecordName = line.Attributes.ElementAtOrDefault(0)?.Text;

                if (line.Attributes.ElementAtOrDefault(1)?.Text == ftableReference)
                {
                    correctFTable = true;
                }

                if (correctFTable)
                {
                    foreach (SolbeDex.Grafbat.Attribute attribute in line.Attributes)
                    {
                        // The untrimmed text before the bracket of the first column whose bracket
                        // part contains "ku" becomes the name searched for below, e.g. "Name[ku]"
                        // gives "Name".
                        if (attribute.Text.Contains("["))
                        {
                            string[] texts = attribute.Text.Split('[');

                            if (texts[1].Contains("ku"))
                            {
                                attributeToCheck = texts[0];

                                found = true;
                                break;
                            }
                        }
                    }
                }

                if (correctFTable)
                {
                    break;
                }
            }

            if (found == false)
            {
                return false;
            }

            found = false;

            foreach (var line in myFInfos)
            {
                int attributeCounter = 0;
                correctRecord = false;
                correctDBid = false;

                foreach (SolbeDex.Grafbat.Attribute attribute in line.Attributes)
                {
                    // Each attribute's position is mapped to the name of the FInfo.Attributes
                    // member with that value, which is how the Name and Attr0Wert0 positions are
                    // recognised; Enum.GetName gives null where no member has that value.
                    string attributeName = System.Enum.GetName(typeof(SolbeDex.Grafbat.Version9.DataTypeDefinitions.Sachdaten.FInfo.Attributes)
                        , attributeCounter);

                    if (attributeName == "Name")
                    {
                        if (attribute.Text == attributesRecordName)
                        {
                            correctRecord = true;
                        }
                    }

                    if (attributeName == "Attr0Wert0")
                    {
                        if (attribute.Text == dbId)
                        {
                            correctDBid = true;
                        }
                    }

                    // Once name and id have both matched in this record, this and each later
                    // attribute is tested for containing the ku name; the first hit replaces
                    // attributeToCheck with its full text, which CheckRequiredAttribute then
                    // checks.
                    if (correctRecord && correctDBid)
                    {
                        if (attribute.Text.Contains(attributeToCheck))
                        {
                            found = true;

                            attributeToCheck = attribute.Text;
                            break;
                        }
                    }

                    attributeCounter += 1;
                }

                if (found)
                {
                    break;
                }
            }

            return found;
        }

        private void CheckRequiredAttribute(AttributeOnElementOIXData myOIXData, ref string attributeToCheck)
        {
            // Stays null when neither Pattern nor Range is set, and then no message is written.
            bool? result = null;

            if (myOIXData.Pattern.Length > 0 && myOIXData.Range.Length > 0)
            {
                // With both set, both must pass; && skips CheckRange when the pattern fails.
                result = CheckPattern(myOIXData, ref attributeToCheck)
                    && CheckRange(myOIXData, ref attributeToCheck);
            }
            else
            {
                if (myOIXData.Pattern.Length > 0)
                {
                    result = CheckPattern(myOIXData, ref attributeToCheck);
                }
                if (myOIXData.Range.Length > 0)
                {
                    result = CheckRange(myOIXData, ref attributeToCheck);
                }
            }

            if (result != null)
            {
                if (result == true)
                {
                    // A pass only adds a success message; a failure also counts an error and calls
                    // MakeSTP with ErrorLevel.
                    ProtocolMessage = SuccessMessage.Replace("{ElementNumber}", Signification);
                    // add message to protocol
                    Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new SolbeDex.HTMLgenerator.MessageEntry { Success = true, Message = ProtocolMessage });
                }
                else
                {
                    MyErrorCounter += 1;
                    ProtocolMessage = FailureMessage;
                    ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                    // add message to protocol
                    Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new SolbeDex.HTMLgenerator.MessageEntry { Success = false, Message = ProtocolMessage });
                    MakeSTP(ErrorLevel);
                }
            }
        }

        /// <summary>
        /// Tests the trimmed text between the first and any second colon against Pattern; a match
        /// anywhere counts unless the pattern is anchored. E.g. "Farbe: rot" with pattern "^r"
        /// matches on "rot". Text with no colon makes parts[1] throw IndexOutOfRangeException.
        /// </summary>
        private bool CheckPattern(AttributeOnElementOIXData myOIXData, ref string attributeToCheck)
        {
            string[] parts = attributeToCheck.Split(':');

            MatchCollection myMatchCollection = Regex.Matches(parts[1].Trim(), myOIXData.Pattern);

            if (myMatchCollection.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Range is a comma list of allowed values; the trimmed text after the first colon must
        /// equal one of them exactly, with case. E.g. Range "1, 2,3" accepts "Klasse: 2" but not
        /// "Klasse: 4".
        /// </summary>
        private bool CheckRange(AttributeOnElementOIXData myOIXData, ref string attributeToCheck)
        {
            string[] attributeParts = attributeToCheck.Split(':');

            string[] requiredValues = myOIXData.Range.Split(',');

            foreach (string value in requiredValues)
            {
                if (attributeParts[1].Trim() == value.Trim())
                {
                    return true;
                }
            }

            return false;
        }
    }
    #endregion private methods
}
