/*
 * Checks, for every object (OO command) of each configured object style in the parsed Grafbat
 * document, whether the point, line and text elements linked to it fit the configured style lists.
 * ReadOIXData turns the configuration into mandatory lists, allowed-style pools and
 * per-alternative arrays. ReadOUT_TEBackwardData collects text elements tied to objects through TR
 * commands, and ReadOUTData gathers the elements reached through OR commands for one object style.
 * Run merges these, groups them by object number with SplitElemArtOnOOArtOK and passes each group
 * through MandatoryCheck, AlternativeCheck and FinalCheck in that order. AlternativeCheck widens
 * the pools that FinalCheck reads, and MandatoryCheck sets Signification, which names the object
 * in each success or failure message.
 */
using GalvoLio.DotNet.Common;
using SolbeDex.Grafbat;
using SolbeDex.HTMLgenerator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace SolbeDex.Algorithms.Audit
{
    /// <summary>
    /// Works on members inherited from AuditAlgorithm such as Configuration, GrafbatDocument,
    /// Protocol, ProtocolIndex and MyErrorCounter; Signification is instance state written by
    /// MandatoryCheck and read back by Run for the messages.
    /// </summary>
    public class ElementOnObject : AuditAlgorithm
    {
        /// <summary>
        /// Only forwards its arguments to the base constructor; all checking happens in Run.
        /// </summary>
        public ElementOnObject(XElement configuration, Document grafbatDocument, IProgress<GalvoLio.DotNet.Common.ProtocolEntry> protocol) : base(configuration, grafbatDocument, protocol) { }

        /// <summary>
        /// Diese Funktion liest die XL-Konfigurationdatei (parameteTest.oix) und die erzeugete Grafbat-Datei (xxxx.out)  aus.
        /// Danach versucht sie die Ergellniss der Kombination von der Element Art des Objektes und die sachgemaesses Element Art-Elements zu bestimmen und zu analysieren.
        /// Alle nicht definierten Elemente werden nach der letzten Abarbeitung im Stufenpruefund als Stufenfehler ausgegeben.
        /// </summary>
        /// <remarks>
        ///  ein Beispiel für eine XL-Konfigurationdatei:
        ///    <Algorithm ID="8006" Type="ElementInObject" HierarchyLevel="5">
        ///        <Parameters>
        ///            <ObjectStyles>1001GC16,1001GC24</ObjectStyles>  <!--Liste erlaubter Elementarten des Flächenelements-->
        ///            <Mandatory>
        ///                <PointStyles>1002GC18,1002GC23</PointStyles> <!--Liste erlaubter Elemente-->
        ///                <LineStyles>1002GC18,1002GC23</LineStyles>
        ///                <TextStyles>1002GC18,1002GC23</TextStyles>
        ///            </Mandatory>
        ///            <Optional>
        ///                <PointStyles>1003GC17,1003GC17</PointStyles> <!--Liste erlaubter Elemente-->
        ///                <LineStyles>1004GC18,1004GC18</LineStyles>
        ///                <TextStyles>1002GC18,1002GC23</TextStyles>
        ///            </Optional>
        ///            <Alternatives>   
        ///                <Alternative>
        ///                    <PointStyles>1002GC18,1002GC23</PointStyles> <!--Alternative-->
        ///                    <LineStyles>1002GC18,1002GC23</LineStyles>
        ///                    <TextStyles>1002GC18,1002GC23</TextStyles>
        ///                </Alternative>
        ///                <Alternative>
        ///                    <PointStyles>1002GC18,1002GC23</PointStyles> <!--Alternative-->
        ///                    <LineStyles>1002GC18,1002GC23</LineStyles>
        ///                    <TextStyles>1002GC18,1002GC23</TextStyles>
        ///                </Alternative>
        ///            </Alternatives>
        ///        </Parameters>
        ///    </Algorithm>  
        /// </remarks>
        public override void Run()
        {
            MakeNewProtocolEntry();
            // Passed by ref to ReadOUTData, which adds one per object of a required style; it
            // keeps growing across all object styles, so the protocol entry ends with the total
            // over every style.
            int checkedElementsCounter = 0;
            // Holds the linked elements of all objects of the current object style;
            // SplitElemArtOnOOArtOK drains it one object at a time.
            List<ElementOfElementOnObject> elementOnObjectOKList = new List<ElementOfElementOnObject>();
            // Holds the elements of one object at a time; FinalCheck removes the accepted entries
            // from it.
            List<ElementOfElementOnObject> elementOnObjectOKTmpList = new List<ElementOfElementOnObject>();
            // Filled once and reused for every object style; AssignTEBackwardDataToObject uses
            // only entries whose object number already occurs in elementOnObjectOKList.
            List<TEBackwardData> teBackwardTmpList = new List<TEBackwardData>();
            try
            {
                Protocol?.Report(new GalvoLio.DotNet.Common.ProtocolEntry
                {
                    Level = ProtocolLevel.Information,
                    Message = string.Format(Properties.Resources.StartWithoutElementType, Configuration.Name.ToString())
                });
                // ReadOIXData throws when a required configuration element is missing, before any
                // document data is read.
                ElementOnObjectOIXData elementObjectOIXData = this.ReadOIXData();
                // TR to TE links do not depend on the object style, so they are gathered once
                // outside the style loop.
                this.ReadOUT_TEBackwardData(ref teBackwardTmpList);

                foreach (string OOArtRequired in elementObjectOIXData.OOStylesRequiredList)
                {
                    // Appends the linked elements of every object of this style and raises the
                    // counter once per such object.
                    this.ReadOUTData(OOArtRequired, ref elementOnObjectOKList, ref checkedElementsCounter);
                    // Written after each style, so the protocol data always reflects the styles
                    // processed so far.
                    Algorithm.ProtocolData[ProtocolIndex].CheckedElements = checkedElementsCounter;
                    // A style that no object uses, or whose objects have no OR links, skips all
                    // checks and produces no message.
                    if (elementOnObjectOKList.Count > 0)
                    {
                        // Must run before the split, so the added TE entries land in the same
                        // group as the other elements of their object.
                        this.AssignTEBackwardDataToObject(teBackwardTmpList, ref elementOnObjectOKList);
                        // Each pass moves one object's elements into the temporary list; with
                        // object numbers 5, 7, 5 there are two passes, for 5 and then 7, and a
                        // third call returns false.
                        while (SplitElemArtOnOOArtOK(ref elementOnObjectOKTmpList, ref elementOnObjectOKList))
                        {
                            // The checks are chained, so a failed mandatory check skips the other
                            // two; each object gets exactly one success or failure message.
                            if (MandatoryCheck(elementObjectOIXData, elementOnObjectOKTmpList))
                            {
                                // Passed by ref because on success it may append the chosen
                                // alternative's styles to the pool lists that FinalCheck reads
                                // next.
                                if (AlternativeCheck(ref elementObjectOIXData, elementOnObjectOKTmpList))
                                {
                                    // FinalCheck removes accepted entries from the temporary list;
                                    // the next split clears and refills it anyway.
                                    if (FinalCheck(elementObjectOIXData, ref elementOnObjectOKTmpList))
                                    {
                                        // Signification was set by MandatoryCheck to the object
                                        // type followed by its number, e.g. "OO12", which replaces
                                        // the {ElementNumber} placeholder.
                                        ProtocolMessage = SuccessMessage.Replace("{ElementNumber}", Signification);
                                        Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new SolbeDex.HTMLgenerator.MessageEntry { Success = true, Message = ProtocolMessage });
                                    }
                                    else
                                    {
                                        // Failure path of the final check: an element has a style
                                        // that is in no allowed pool, or a type other than PK, LI
                                        // or TE; the error is counted, reported with the object
                                        // name and passed to MakeSTP.
                                        MyErrorCounter++;
                                        ProtocolMessage = this.FailureMessage;
                                        ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                                        Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new SolbeDex.HTMLgenerator.MessageEntry { Success = false, Message = ProtocolMessage });
                                        MakeSTP(ErrorLevel);
                                    }
                                }
                                else
                                {
                                    // Reached when the object's elements match styles from two
                                    // different alternatives.
                                    MyErrorCounter++;
                                    ProtocolMessage = this.FailureMessage;
                                    ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                                    Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new SolbeDex.HTMLgenerator.MessageEntry { Success = false, Message = ProtocolMessage });
                                    MakeSTP(ErrorLevel);
                                }
                            }
                            else
                            {
                                // Reached when at least one mandatory point, line or text style is
                                // missing among this object's elements.
                                MyErrorCounter++;
                                ProtocolMessage = this.FailureMessage;
                                ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                                Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new SolbeDex.HTMLgenerator.MessageEntry { Success = false, Message = ProtocolMessage });
                                MakeSTP(ErrorLevel);
                            }
                        }
                    }
                    // Makes sure the next object style starts from an empty list.
                    elementOnObjectOKList.Clear();
                }
                // Runs once after all object styles; it is not reached when an exception escapes
                // from the checks.
                SummaryMessage();
            }
            catch (Exception ex) { throw ex; }
        } //end of run     

        /// <summary>
        /// Diese Funktion dient zum Aufsplitten von der gleichen Linien-Objet-Nummer
        /// von einer bestehenden Liste zu einer anderen kleineren temporaeren Liste. 
        /// Beim Ende der Abreit werden alle Elemente von der kleineren Liste automatisch
        /// aus der bestehenden Liste entfernt. 
        /// </summary>
        /// <param name="elementOnObjectOKTmpList">temporaere Liste fuer die gleiche Linien-Objekt-Nummer von elementOnObjectOKList</param>
        /// <param name="elementOnObjectOKList">Liste fuer alle existierenden definierten Objekte</param>
        /// <returns>boll'scher Wert</returns>
        public bool SplitElemArtOnOOArtOK(ref List<ElementOfElementOnObject> elementOnObjectOKTmpList, ref List<ElementOfElementOnObject> elementOnObjectOKList)
        {
            // Cleared first so the temporary list holds only the group taken in this call, and is
            // empty when the method returns false.
            elementOnObjectOKTmpList.Clear();
            // An empty source list ends the while loop in Run.
            if (elementOnObjectOKList.Count == 0)
            {
                return false;
            }
            // The first remaining entry decides which object's group is taken next.
            int Number = elementOnObjectOKList[0].OOElementNumber;
            // Walks backwards so RemoveAt(i) only shifts entries already visited; for numbers [5,
            // 7, 5] indices 2 and 0 are moved in that order, leaving [7].
            for (int i = elementOnObjectOKList.Count - 1; i >= 0; i--)
            {
                if (elementOnObjectOKList[i].OOElementNumber == Number)
                {
                    elementOnObjectOKTmpList.Add(elementOnObjectOKList[i]);
                    elementOnObjectOKList.RemoveAt(i);
                }
            }
            // True always means a non-empty group was moved, since entry 0 matches Number.
            return true;
        }

        /// <summary>
        /// XL-Konvigurationsdatei lesen
        /// </summary>
        /// <returns>ElementParameterInObjectOIXData</returns>
        public ElementOnObjectOIXData ReadOIXData()
        {
            ElementOnObjectOIXData elementObjectOIXData = new ElementOnObjectOIXData();
            string PointStyles;
            string LineStyles;
            string TextStyles;
            // XPathSelectElement returns null when nothing matches, so this path and every later
            // one must exist or .Value throws; entries are split on commas and trimmed, so
            // "1001GC16, 1001GC24" gives two styles without spaces.
            foreach (string item in Configuration.XPathSelectElement("Parameters/ObjectStyles").Value.Split(','))//lese erwünschte OO-Art aus
            {
                elementObjectOIXData.OOStylesRequiredList.Add(item.Trim());
            }
            // Mandatory styles go into two lists: the M* lists that MandatoryCheck ticks off and
            // the BigPot pools that FinalCheck treats as allowed.
            foreach (string item in Configuration.XPathSelectElement("Parameters/Mandatory/PointStyles").Value.Split(','))//lese obligatorische Punkt-Art aus
            {
                elementObjectOIXData.MPKStylesList.Add(item.Trim());
                elementObjectOIXData.BigPotPointStyles.Add(item.Trim());//für Final Check
            }
            foreach (string item in Configuration.XPathSelectElement("Parameters/Mandatory/LineStyles").Value.Split(','))//lese obligatorische Linie-Art aus
            {
                elementObjectOIXData.MLIStylesList.Add(item.Trim());
                elementObjectOIXData.BigPotLineStyles.Add(item.Trim()); //für Final Check
            }
            foreach (string item in Configuration.XPathSelectElement("Parameters/Mandatory/TextStyles").Value.Split(','))//lese obligatorische Text-Art aus
            {
                elementObjectOIXData.MTEStylesList.Add(item.Trim());
                elementObjectOIXData.BigPotTextStyles.Add(item.Trim()); //für Final Check
            }
            // Optional styles only enter the pools, so they are allowed but never required.
            var optional = Configuration.XPathSelectElement("Parameters/Optional");
            PointStyles = optional.XPathSelectElement("PointStyles").Value;
            LineStyles = optional.XPathSelectElement("LineStyles").Value;
            TextStyles = optional.XPathSelectElement("TextStyles").Value;
            // An empty configuration element has Value "" and Split returns one empty string, so
            // the pool receives a single "" entry in that case.
            foreach (string item in PointStyles.Split(','))//lese facultative Punkt-Art aus
            {
                elementObjectOIXData.BigPotPointStyles.Add(item.Trim());//für Final Check
            }
            foreach (string item in LineStyles.Split(','))//lese facultative Linie-Art aus
            {
                elementObjectOIXData.BigPotLineStyles.Add(item.Trim());//für Final Check
            }
            foreach (string item in TextStyles.Split(','))//lese facultative Text-Art aus
            {
                elementObjectOIXData.BigPotTextStyles.Add(item.Trim());//für Final Check
            }
            //Alternatives Pruefung
            var Alternatives = Configuration.XPathSelectElements("Parameters/Alternatives").Elements();
            // alternativeCount is the number of child elements of Parameters/Alternatives; each
            // child adds one array to each of the three per-alternative lists, so index i refers
            // to the same alternative in all three.
            elementObjectOIXData.alternativeCount = Alternatives.ToList().Count;
            // The three buffers are reused for every alternative; ToArray copies their contents
            // before Clear, so arrays already stored keep their entries.
            var alisPoint = new List<string>();
            var alisLine = new List<string>();
            var alisText = new List<string>();
            foreach (var alternative in Alternatives)
            {
                // Every Alternative must contain all three style elements, otherwise .Value
                // throws.
                var alPointStyles = alternative.XPathSelectElement("PointStyles").Value;
                var alLineStyles = alternative.XPathSelectElement("LineStyles").Value;
                var alTextStyles = alternative.XPathSelectElement("TextStyles").Value;
                foreach (string item in alPointStyles.Split(','))//lese erwünschte Punkt-Art-Alternative aus
                {
                    alisPoint.Add(item.Trim());
                }
                elementObjectOIXData.PointStylesListProAlternative.Add(alisPoint.ToArray());
                alisPoint.Clear();
                foreach (string item in alLineStyles.Split(','))//lese erwünschte Linie-Art-Alternative aus
                {
                    alisLine.Add(item.Trim());
                }
                elementObjectOIXData.LineStylesListProAlternative.Add(alisLine.ToArray());
                alisLine.Clear();
                foreach (string item in alTextStyles.Split(','))//lese erwünschte Text-Art-Alternative aus
                {
                    alisText.Add(item.Trim());
                }
                elementObjectOIXData.TextStylesListProAlternative.Add(alisText.ToArray());
                alisText.Clear();
            }
            return elementObjectOIXData;
        }

        /// <summary>
        /// draus von grafbat.out Datei TEBackward eingelesene Datei bekommen 
        /// </summary>
        /// <param name="teBackwardDatas">Liste mit allen Zahlen von Linien</param>
        public void ReadOUT_TEBackwardData(ref List<TEBackwardData> teBackwardDatas)
        {
            // Both queries are lazy LINQ over GrafbatDocument.Lines; the TE query is enumerated
            // again for every TR command, so the work grows with the TR count times the TE count.
            var TRCommandLines = GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "TR");
            var TECommandLines = GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "TE");
            int OOElementNumber = 0;
            int TEElementLinkElementNumber = 0;
            int OORTEIdentityNumber = 0;
            string TEElementLinkElementStyle = "";
            string OORTEIdentityType = "";
            //OO- und Z- und TE-Felder von TR-Befehlen suchen
            foreach (var TRCommand in TRCommandLines)
            {
                //OO holen
                if (TRCommand.ElementNumber != null)
                {
                    if (TRCommand.ElementNumber.Internal.Length != 0)
                    {
                        // The element number is held as text in Internal; Convert.ToInt32 throws
                        // FormatException for text that is not numeric.
                        OOElementNumber = Convert.ToInt32(TRCommand.ElementNumber.Internal);
                    }
                }
                //Z und TE kommen in Parameter
                string TRParam = TRCommand.Attributes.ElementAtOrDefault(0)?.Text; // 0 is the index of first param...
                // The first TR attribute has the form TYPE=number; "OO=12" gives type "OO" and
                // number 12, and text without '=' makes splitStr[1] throw.
                var splitStr = TRParam.Split('=');
                OORTEIdentityType = splitStr[0].Trim();
                OORTEIdentityNumber = Convert.ToInt32(splitStr[1].Trim());

                //Backward-Link suchen...
                foreach (var TECommand in TECommandLines)
                {
                    if (TECommand.ElementNumber != null)  //TE holen
                    {
                        if (TECommand.ElementNumber.Internal.Length != 0)
                        {
                            TEElementLinkElementNumber = Convert.ToInt32(TECommand.ElementNumber.Internal);
                        }
                    }
                    // A TE belongs to this TR when its own element number equals the TR's element
                    // number.
                    if (OOElementNumber == TEElementLinkElementNumber)
                    {
                        // Only links whose parameter type is OO are kept, and the entry stores the
                        // object number from the parameter: TR 40 with "OO=12" and TE 40 whose
                        // second attribute is S give {OOElementNumber 12,
                        // TEElementLinkElementNumber 40, TEElementLinkElementStyle S}.
                        if (OORTEIdentityType == "OO")
                        {
                            TEElementLinkElementStyle = TECommand.Attributes.ElementAtOrDefault(1)?.Text;
                            teBackwardDatas.Add(new TEBackwardData { OOElementNumber = OORTEIdentityNumber, TEElementLinkElementNumber = TEElementLinkElementNumber, TEElementLinkElementStyle = TEElementLinkElementStyle });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Elementen von Objekt von grafbat.out Datei einlesen 
        /// </summary>
        /// <param name="OOArtRequired">Elementen von Objekt von grafbat.out Datei einlesen </param>
        /// <param name="elementOnObjectOKList">Elementen von Objekt von grafbat.out Datei einlesen </param>
        /// <param name="checkedElementsCounter">gepruefte Elementenzahl</param>
        public void ReadOUTData(string OOArtRequired, ref List<ElementOfElementOnObject> elementOnObjectOKList, ref int checkedElementsCounter)
        {
            // These variables keep their values across commands: the last OO line of the requested
            // style sets CheckElementNumber and ORStyle, and later OR lines are compared against
            // them.
            string OOElementType = "";
            int OOElementNumber = 0;
            string OORElementType = "";
            string ORStyle = "";
            int CheckElementNumber = 0;
            string ElementLinkElementType = "";
            int ElementLinkElementNumber = 0;
            foreach (var Value in GrafbatDocument.Lines.OfType<Command>())
            {
                if (Value.ToString().Contains(".Command")) //ist Objekt-Linie?
                {
                    // An OO line with an element number makes that object the current one.
                    if (Value.Name == "OO" && Value.ElementNumber != null)
                    {
                        if (Value.ElementNumber.Internal.Length != 0)
                        {
                            OOElementType = Value.Name;
                            OOElementNumber = Convert.ToInt32(Value.ElementNumber.Internal);
                        }
                        // The second attribute of OO is its style; only objects of the requested
                        // style are counted and become the object whose OR links are collected.
                        if (Value.Attributes.ElementAtOrDefault(1)?.Text == OOArtRequired) //ist gesuchte Art?
                        {
                            checkedElementsCounter = checkedElementsCounter + 1;
                            OORElementType = OOElementType;
                            CheckElementNumber = OOElementNumber;
                            ORStyle = Value.Attributes.ElementAtOrDefault(1)?.Text;
                        }
                    }
                    // Once an object of the requested style has been seen, OR lines are examined,
                    // and one is taken only when its own number equals the current object's
                    // number.
                    if (ORStyle == OOArtRequired && Value.Name == "OR") //ist gesuchte Art?
                    {
                        if (Value.ElementNumber.Internal.Length != 0)
                        {
                            ElementLinkElementType = Value.Name;
                            ElementLinkElementNumber = Convert.ToInt32(Value.ElementNumber.Internal);
                        }
                        if (CheckElementNumber == ElementLinkElementNumber)
                        {
                            int elementNumber = 0;
                            string ORParam = Value.Attributes.ElementAtOrDefault(0)?.Text;
                            // The first OR attribute names the linked element as TYPE=number, e.g.
                            // "PK=30" means the PK line numbered 30.
                            var splitStr = ORParam.Split('=');
                            string elementType = splitStr[0].Trim();
                            int linkedElementNumber = Convert.ToInt32(splitStr[1].Trim());
                            // Scans every line of the document for each accepted OR line, so the
                            // cost grows with the OR count times the document length.
                            foreach (var line in GrafbatDocument.Lines)
                            {
                                if (line.ToString().Contains(".Command"))
                                {
                                    if (((SolbeDex.Grafbat.Command)line).Name == elementType)
                                    {
                                        if (((SolbeDex.Grafbat.Command)line).ElementNumber != null)
                                        {
                                            if (((SolbeDex.Grafbat.Command)line).ElementNumber.Internal.Length != 0)
                                            {
                                                elementNumber = Convert.ToInt32(((SolbeDex.Grafbat.Command)line).ElementNumber.Internal);
                                            }
                                        }
                                        if (linkedElementNumber == elementNumber)
                                        {
                                            string myString = "";
                                            // The style sits in the second attribute for PK and TE
                                            // and in the third for LI; any other type leaves
                                            // myString as "" but still adds an entry.
                                            switch (elementType)
                                            {
                                                case "PK":
                                                    myString = ((SolbeDex.Grafbat.Command)line).Attributes.ElementAtOrDefault(1)?.Text;
                                                    break;
                                                case "LI":
                                                    myString = ((SolbeDex.Grafbat.Command)line).Attributes.ElementAtOrDefault(2)?.Text;
                                                    break;
                                                case "TE":
                                                    myString = ((SolbeDex.Grafbat.Command)line).Attributes.ElementAtOrDefault(1)?.Text;
                                                    break;
                                            }
                                            // One entry per linked element, carrying the object's
                                            // type, number and style, the OR number, and the
                                            // linked element's type, number and style; Run later
                                            // groups these by OOElementNumber.
                                            elementOnObjectOKList.Add(new ElementOfElementOnObject { OOElementType = OORElementType, OOElementNumber = CheckElementNumber, OOStyle = ORStyle, ORElementType = ElementLinkElementType, ORElementNumber = ElementLinkElementNumber, ElementLinkElementType = elementType, ElementLinkElementNumber = linkedElementNumber, ElementLinkElementStyle = myString });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// verbindet elementOnObjectList und TEBackwardData... 
        /// </summary>
        /// <param name="teBackwardDatas">Liste von TEBackwardData-Strukturellen</param>
        /// <param name="elementOnObjectOKList">Liste von elementOnObjectOK</param>
        public void AssignTEBackwardDataToObject(List<TEBackwardData> teBackwardDatas, ref List<ElementOfElementOnObject> elementOnObjectOKList)
        {
            // For each TR/TE link, looks for an entry of the same object number; links to objects
            // of other styles find no match and are skipped.
            foreach (var teBackwardData in teBackwardDatas)
            {
                foreach (var elementOnObject in elementOnObjectOKList)
                {
                    if (elementOnObject.OOElementNumber == teBackwardData.OOElementNumber)
                    {
                        // Adds the TE as if it were reached through a TR line, copying OOStyle
                        // from the matched entry so the new entry carries the object's style.
                        elementOnObjectOKList.Add(new ElementOfElementOnObject { OOElementType = "OO", OOElementNumber = teBackwardData.OOElementNumber, OOStyle = elementOnObject.OOStyle, ORElementType = "TR", ORElementNumber = teBackwardData.TEElementLinkElementNumber, ElementLinkElementType = "TE", ElementLinkElementNumber = teBackwardData.TEElementLinkElementNumber, ElementLinkElementStyle = teBackwardData.TEElementLinkElementStyle });
                        // Leaves the inner loop right after Add, so the List enumerator is not
                        // advanced after the list changed, which would throw
                        // InvalidOperationException; it also limits each link to one added entry.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Pflichtspruefung
        /// </summary>
        /// <param name="myOIXData"> ElementOnObjectOIXData </param>
        /// <param name="elementOnObjectOKTmpList">Liste von elementOnObjectOK</param>
        /// <returns>boll'scher Wert </returns>
        public bool MandatoryCheck(ElementOnObjectOIXData myOIXData, List<ElementOfElementOnObject> elementOnObjectOKTmpList)
        {
            // ToList copies, so ticking styles off here leaves the configuration lists intact for
            // the next object.
            List<string> pointStylesList = myOIXData.MPKStylesList.ToList();//Pflicht-Punktliste holen
            List<string> lineStylesList = myOIXData.MLIStylesList.ToList();//Pflicht-Linieliste holen
            List<string> textStylesList = myOIXData.MTEStylesList.ToList();//Pflicht-Textliste holen
            foreach (var elementOnObject in elementOnObjectOKTmpList)
            {
                var elem = elementOnObject.OOElementType;
                var num = elementOnObject.OOElementNumber;
                // Every entry in a group belongs to the same object, so Signification ends as that
                // object's type and number, e.g. "OO12".
                Signification = elem + num.ToString();
                // A matching style is removed from its copy; entries of other element types do not
                // affect the mandatory result.
                switch (elementOnObject.ElementLinkElementType)
                {
                    case "PK"://Punkt-Kontrolle
                        for (int i = 0; i < pointStylesList.Count; i++)
                        {
                            if (elementOnObject.ElementLinkElementStyle == pointStylesList[i])
                            {
                                pointStylesList.RemoveAt(i);
                            }
                        }
                        break;
                    case "LI"://Linien-Kontrolle
                        for (int i = 0; i < lineStylesList.Count; i++)
                        {
                            if (elementOnObject.ElementLinkElementStyle == lineStylesList[i])
                            {
                                lineStylesList.RemoveAt(i);
                            }
                        }
                        break;
                    case "TE"://Pflicht-Text-Kontrolle
                        for (int i = 0; i < textStylesList.Count; i++)
                        {
                            if (elementOnObject.ElementLinkElementStyle == textStylesList[i])
                            {
                                textStylesList.RemoveAt(i);
                            }
                        }
                        break;
                    default:
                        continue;

                }
            }
            // A blank configuration element leaves a single "" entry that no element removes; it
            // is dropped here so a blank list means no requirement, e.g. <TextStyles></TextStyles>
            // requires no text.
            if (pointStylesList.Count == 1)
            {
                if (pointStylesList[0] == "")
                {
                    pointStylesList.Clear();
                }
            }
            if (lineStylesList.Count == 1)
            {
                if (lineStylesList[0] == "")
                {
                    lineStylesList.Clear();
                }
            }
            if (textStylesList.Count == 1)
            {
                if (textStylesList[0] == "")
                {
                    textStylesList.Clear();
                }
            }
            // Passes only when all three copies were emptied, i.e. each mandatory style occurred
            // among the object's elements of the matching type.
            var isMandatoryOK = true;
            if (pointStylesList.Count > 0)
            {
                isMandatoryOK = false;
            }
            if (lineStylesList.Count > 0)
            {
                isMandatoryOK = false;
            }
            if (textStylesList.Count > 0)
            {
                isMandatoryOK = false;
            }
            return isMandatoryOK;
        }

        /// <summary>
        /// Alternativenspruefung
        /// </summary>
        /// <param name="myOIXData"> ElementOnObjectOIXData </param>
        /// <param name="elementOnObjectOKTmpList">Liste von elementOnObjectOK</param>
        /// <returns>boll'scher Wert</returns>
        public bool AlternativeCheck(ref ElementOnObjectOIXData myOIXData, List<ElementOfElementOnObject> elementOnObjectOKTmpList)
        {
            int? alternativeIndex = null;
            // Recounts the alternatives from the configuration, giving the same number that
            // ReadOIXData stored.
            var Alternatives = Configuration.XPathSelectElements("Parameters/Alternatives").Elements();
            myOIXData.alternativeCount = Alternatives.ToList().Count;
            //Alternativenspruefung
            for (int i = 0; i < myOIXData.alternativeCount; i++)// von allen Alternativen iterieren
            {
                for (int j = 0; j < myOIXData.PointStylesListProAlternative[i].Count(); j++) // von allen Punkt-Alternativen iterieren
                {
                    var pointStyle = myOIXData.PointStylesListProAlternative[i][j];
                    // Empty entries from blank configuration elements are skipped so they never
                    // select an alternative.
                    if (pointStyle != "")
                    {
                        foreach (var elementOnObject in elementOnObjectOKTmpList) // von elementOnObjectOKList iterieren
                        {
                            if (elementOnObject.ElementLinkElementType == "PK" && elementOnObject.ElementLinkElementStyle == pointStyle)
                            {
                                if (!alternativeIndex.HasValue)
                                {
                                    alternativeIndex = i;
                                }
                                if (alternativeIndex.HasValue && alternativeIndex != i)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                for (int j = 0; j < myOIXData.LineStylesListProAlternative[i].Count(); j++) // von allen Linie-Alternativen iterieren
                {
                    var lineSyle = myOIXData.LineStylesListProAlternative[i][j];
                    if (lineSyle != "")
                    {
                        foreach (var elementOnObject in elementOnObjectOKTmpList) // von elementOnObjectOKList iterieren
                        {
                            if (elementOnObject.ElementLinkElementType == "LI" && elementOnObject.ElementLinkElementStyle == lineSyle)
                            {
                                if (!alternativeIndex.HasValue)
                                {
                                    alternativeIndex = i;
                                }
                                if (alternativeIndex.HasValue && alternativeIndex != i)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                for (int j = 0; j < myOIXData.TextStylesListProAlternative[i].Count(); j++) // von allen Text-Alternativen iterieren
                {
                    var textStyle = myOIXData.TextStylesListProAlternative[i][j];
                    if (textStyle != "")
                    {
                        foreach (var elementOnObject in elementOnObjectOKTmpList) // von elementOnObjectOKList iterieren
                        {
                            if (elementOnObject.ElementLinkElementType == "TE" && elementOnObject.ElementLinkElementStyle == textStyle)
                            {
                                if (!alternativeIndex.HasValue)
                                {
                                    alternativeIndex = i;
                                }
                                if (alternativeIndex.HasValue && alternativeIndex != i)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            // When no element matches any alternative, the check still passes and no styles are
            // added to the pools.
            if (alternativeIndex.HasValue)//für Finalpruefung erweiterte Liste ausfuellen...
            {
                var idx = alternativeIndex.GetValueOrDefault();
                // Adds all three style lists of the chosen alternative to the pools, so FinalCheck
                // also accepts that alternative's styles.
                for (int j = 0; j < myOIXData.PointStylesListProAlternative[idx].Count(); j++)
                {
                    myOIXData.BigPotPointStyles.Add(myOIXData.PointStylesListProAlternative[idx][j]);
                }

                for (int j = 0; j < myOIXData.LineStylesListProAlternative[idx].Count(); j++)
                {
                    myOIXData.BigPotLineStyles.Add(myOIXData.LineStylesListProAlternative[idx][j]);
                }
                for (int j = 0; j < myOIXData.TextStylesListProAlternative[idx].Count(); j++)
                {
                    myOIXData.BigPotTextStyles.Add(myOIXData.TextStylesListProAlternative[idx][j]);
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Final Pruefung
        /// </summary>
        /// <param name="myOIXData"> ElementOnObjectOIXData </param>
        /// <param name="elementOnObjectOKTmpList">Liste der Elementen von Objekten</param>
        /// <returns>boll'scher Wert</returns>
        public bool FinalCheck(ElementOnObjectOIXData myOIXData, ref List<ElementOfElementOnObject> elementOnObjectOKTmpList)
        {
            // Walks backwards so removing index i does not shift entries that are still to be
            // visited.
            for (int i = elementOnObjectOKTmpList.Count - 1; i >= 0; i--)
            {
                var ElementType = elementOnObjectOKTmpList[i].ElementLinkElementType;
                switch (ElementType)
                {
                    case "PK":
                        // An entry is accepted when its style is in the pool of mandatory,
                        // optional and chosen-alternative styles; the break stops the inner loop
                        // before index i is read again after RemoveAt.
                        for (int j = 0; j < myOIXData.BigPotPointStyles.Count; j++)
                        {
                            if (elementOnObjectOKTmpList[i].ElementLinkElementStyle == myOIXData.BigPotPointStyles[j])
                            {
                                elementOnObjectOKTmpList.RemoveAt(i);
                                break;
                            }
                        }
                        break;
                    case "LI":
                        for (int j = 0; j < myOIXData.BigPotLineStyles.Count; j++)
                        {
                            if (elementOnObjectOKTmpList[i].ElementLinkElementStyle == myOIXData.BigPotLineStyles[j])
                            {
                                elementOnObjectOKTmpList.RemoveAt(i);
                                break;
                            }
                        }
                        break;
                    case "TE":
                        for (int j = 0; j < myOIXData.BigPotTextStyles.Count; j++)
                        {
                            if (elementOnObjectOKTmpList[i].ElementLinkElementStyle == myOIXData.BigPotTextStyles[j])
                            {
                                elementOnObjectOKTmpList.RemoveAt(i);
                                break;
                            }
                        }
                        break;
                }
            }
            // Any entry left has a style in no pool or a type other than PK, LI or TE, and the
            // object fails.
            if (elementOnObjectOKTmpList.Count > 0)
            {
                return false;
            }
            return true;
        }
    }


}
