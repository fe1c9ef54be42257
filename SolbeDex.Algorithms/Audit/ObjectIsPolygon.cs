/*
 * For each object of a configured style, checks the graph formed by the lines linked to it. Run
 * takes every OO with a listed style and follows its OR entries to the LI entries they link. It
 * keeps each line's two point numbers as one edge and hands the edges to TestGraph, which maps
 * point numbers to graph vertices and returns Graph.isEulerian's result. An object with no usable
 * edges, or with a result of 0 or 1, is reported as a failure; every other object is reported as a
 * success.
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
    internal class ElementOfObjectIsPolygon
    {
        public string ElementType { get; set; }
        public int ElementNumber { get; set; }
    }
    /// <summary>
    /// One edge of an object's graph: the two point numbers of an LI, with the PK= part already
    /// removed.
    /// </summary>
    internal class Polygon
    {
        public string PNR1 { get; set; }
        public string PNR2 { get; set; }
    }
    /// <summary>
    /// One OR link of the checked object: the link text such as LI=15 and the OR's second
    /// attribute, which ReadOutLIData requires to be "2" before a line counts.
    /// </summary>
    internal class ElementLinkType
    {
        public string ElementLink { get; set; }
        public string ElementType { get; set; }
    }
    /// <summary>
    /// Each list holds the comma-separated entries of one Parameters element, trimmed.
    /// </summary>
    public class ObjectIsPolygonOIXData
    {
        public List<string> ObjectStylesRequiredList = new List<string>();
        public List<string> LineStylesRequiredList = new List<string>();
        public List<string> IgnoreLineStylesRequiredList = new List<string>();
    }

    public class ObjectIsPolygon : AuditAlgorithm
    {
        public ObjectIsPolygon(XElement configuration, Document grafbatDocument,
            IProgress<ProtocolEntry> protocol = null)
            : base(configuration, grafbatDocument, protocol)
        {
        }

        public override void Run()
        {
            try
            {
                var elementsOfOO = new List<ElementOfObjectIsPolygon>();

                var PolygonLines = new List<Polygon>();

                var myOOElementNumber = "";

                MakeNewProtocolEntry();

                Protocol?.Report(new ProtocolEntry
                {
                    Level = ProtocolLevel.Information,
                    Message = string.Format(Resources.StartWithoutElementType, Configuration.Name.ToString())
                });

                var myOIXData = ReadOIXData();

                foreach (var objectStyle in myOIXData.ObjectStylesRequiredList)
                {
                    elementsOfOO = ReadOUTOOData(objectStyle);

                    if (elementsOfOO.Count > 0)
                    {
                        // Added rather than assigned, so the count accumulates over all configured
                        // object styles.
                        Algorithm.ProtocolData[ProtocolIndex].CheckedElements += elementsOfOO.Count;

                        foreach (var itemElementsOfOO in elementsOfOO)
                        {
                            myOOElementNumber = itemElementsOfOO.ElementNumber.ToString();
                            // The OO label replaces {ObjectNumber} in the messages, e.g. OO5.
                            Signification = "OO" + myOOElementNumber;

                            PolygonLines = ReadOUTORData(myOIXData, myOOElementNumber);

                            if (PolygonLines.Count > 0)
                            {
                                var test = TestGraph(PolygonLines);

                                // Only a result other than 0 and 1 passes here, so result 1, which
                                // ObjectIsPolyline accepts subject to its point-style check, is a
                                // failure for this check.
                                if (test == 0 || test == 1)
                                {
                                    MyErrorCounter++;
                                    ProtocolMessage = FailureMessage;
                                    ProtocolMessage = ProtocolMessage.Replace("{ObjectNumber}", Signification);
                                    Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry
                                    {
                                        Success = false,
                                        Message = ProtocolMessage
                                    });
                                    MakeSTP(ErrorLevel);
                                }
                                else
                                {
                                    ProtocolMessage = SuccessMessage;
                                    ProtocolMessage = ProtocolMessage.Replace("{ObjectNumber}", Signification);
                                    Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry
                                    {
                                        Success = true,
                                        Message = ProtocolMessage
                                    });
                                }

                                PolygonLines.Clear();
                            }
                            else
                            {
                                // An empty edge list comes from having no OR link to an LI, from a
                                // linked LI that is missing, or from lines that were all ignored
                                // or caused a reset in ReadOutLIData; each case is a failure.
                                MyErrorCounter++;
                                ProtocolMessage = FailureMessage;
                                ProtocolMessage = ProtocolMessage.Replace("{ObjectNumber}", Signification);
                                Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry
                                {
                                    Success = false,
                                    Message = ProtocolMessage
                                });
                                MakeSTP(ErrorLevel);
                            }
                        }

                        elementsOfOO.Clear();
                    }
                }

                SummaryMessage();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// All three Parameters elements must exist, because each Value is split at once; an empty
        /// element yields a single empty entry.
        /// </summary>
        private ObjectIsPolygonOIXData ReadOIXData()
        {
            var myOIXData = new ObjectIsPolygonOIXData();
            var stylesRequired = Configuration.XPathSelectElement("Parameters/ObjectStyles").Value;
            foreach (var itemObj in stylesRequired.Split(','))
                myOIXData.ObjectStylesRequiredList.Add(itemObj.Trim());

            var lineStylesRequired = Configuration.XPathSelectElement("Parameters/LineStyles").Value;
            foreach (var itemLine in lineStylesRequired.Split(','))
                myOIXData.LineStylesRequiredList.Add(itemLine.Trim());

            var ignoreLineStylesRequired = Configuration.XPathSelectElement("Parameters/IgnoreLineStyles").Value;
            foreach (var itemLine in ignoreLineStylesRequired.Split(','))
                myOIXData.IgnoreLineStylesRequiredList.Add(itemLine.Trim());

            return myOIXData;
        }

        /// <summary>
        /// Scans OO commands in document order and keeps those whose second attribute equals the
        /// given style. An OO without a number reuses the previous one, and a present number must
        /// be numeric for Convert.ToInt32. Because the number is later turned back into text, OO
        /// 007 becomes 7 and only matches ORs numbered 7.
        /// </summary>
        private List<ElementOfObjectIsPolygon> ReadOUTOOData(string objectStyleRequired)
        {
            var myOOElementNumber = 0;
            var elementsOfOO = new List<ElementOfObjectIsPolygon>();
            var myOO = GrafbatDocument.Lines
                .OfType<Command>()
                .Where(c => c.Name == "OO");
            foreach (var itemOO in myOO)
            {
                if (itemOO.ElementNumber != null)
                    myOOElementNumber = Convert.ToInt32(itemOO.ElementNumber.Internal);

                if (itemOO.Attributes.ElementAtOrDefault(1)?.Text == objectStyleRequired)
                    elementsOfOO.Add(new ElementOfObjectIsPolygon
                    {
                        ElementType = "OO",
                        ElementNumber = myOOElementNumber
                    });
            }

            return elementsOfOO;
        }

        /// <summary>
        /// Collects the OR entries of the given object whose first attribute contains LI=, together
        /// with their second attribute, and resolves them to edges only when at least one exists;
        /// otherwise the empty list is returned.
        /// </summary>
        private List<Polygon> ReadOUTORData(ObjectIsPolygonOIXData myOIXData, string elementNumberToCheck)
        {
            var myElementNumber = "";
            var myElementLink = "";
            var myElementType = "";
            var elementLinkTypeList = new List<ElementLinkType>();
            var PolygonLines = new List<Polygon>();
            var myOR = GrafbatDocument.Lines
                .OfType<Command>()
                .Where(c => c.Name == "OR");
            foreach (var itemOR in myOR)
            {
                // An OR without a number carries the previous OR's number forward.
                if (itemOR.ElementNumber != null && itemOR.ElementNumber.Internal.Length != 0)
                    myElementNumber = itemOR.ElementNumber.Internal;

                if (myElementNumber == elementNumberToCheck)
                {
                    myElementLink = itemOR.Attributes.ElementAtOrDefault(0)?.Text;
                    myElementType = itemOR.Attributes.ElementAtOrDefault(1)?.Text;
                    if (myElementLink.Contains("LI="))
                        elementLinkTypeList.Add(new ElementLinkType
                        {
                            ElementLink = myElementLink,
                            ElementType = myElementType
                        });
                }
            }

            if (elementLinkTypeList.Count > 0)
                PolygonLines = ReadOutLIData(myOIXData, elementLinkTypeList);

            return PolygonLines;
        }

        /// <summary>
        /// For each link, takes the text after the first '=' (LI=15 gives 15) and scans all LI
        /// commands for that number, with an unnumbered LI reusing the last number seen. Each match
        /// counts toward countSequence and reads its point numbers the same way, PK=12 giving 12.
        /// </summary>
        private List<Polygon> ReadOutLIData(ObjectIsPolygonOIXData myOIXData,
            List<ElementLinkType> elementLinkTypeList)
        {
            var myElementNumber = "";
            var styleInList = false;
            var countSequence = 0;
            var PolygonLines = new List<Polygon>();
            var myLI = GrafbatDocument.Lines
                .OfType<Command>()
                .Where(c => c.Name == "LI");
            foreach (var itemElementLinkType in elementLinkTypeList)
            {
                var itemElementLink = itemElementLinkType.ElementLink.Split('=')[1].Trim();
                foreach (var itemLI in myLI)
                {
                    styleInList = false;
                    if (itemLI.ElementNumber != null && itemLI.ElementNumber.Internal.Length != 0)
                        myElementNumber = itemLI.ElementNumber.Internal;

                    if (itemElementLink == myElementNumber)
                    {
                        countSequence++;
                        var myPnr1 = itemLI.Attributes.ElementAtOrDefault(0)?.Text;
                        myPnr1 = myPnr1.Split('=')[1].Trim();
                        var myPnr2 = itemLI.Attributes.ElementAtOrDefault(1)?.Text;
                        myPnr2 = myPnr2.Split('=')[1].Trim();
                        var myLineStyle = itemLI.Attributes.ElementAtOrDefault(2)?.Text;

                        // An ignored style keeps the line out of the edges without resetting the
                        // list.
                        foreach (var itemIgnoreLineStyleRequired in myOIXData.IgnoreLineStylesRequiredList)
                        {
                            if (myLineStyle == itemIgnoreLineStyleRequired) styleInList = true;
                        }

                        foreach (var itemLineStyleRequired in myOIXData.LineStylesRequiredList)
                        {
                            // A line becomes an edge only when its style is required and its OR
                            // link type is "2"; a required style listed twice adds the edge twice.
                            if (myLineStyle == itemLineStyleRequired && itemElementLinkType.ElementType == "2")
                            {
                                styleInList = true; // contains a valid style
                                PolygonLines.Add(new Polygon
                                {
                                    PNR1 = myPnr1,
                                    PNR2 = myPnr2
                                });
                            }
                        }

                        // A line that is neither ignored nor accepted clears every edge gathered
                        // so far, though lines from later links are still added afterwards.
                        if (!styleInList)
                        {
                            PolygonLines.Clear();
                        }
                    }
                }
            }

            // countSequence counts matched LI commands, so fewer matches than links, e.g. three
            // links with one LI number absent, empties the result.
            if (elementLinkTypeList.Count() > countSequence) PolygonLines.Clear(); // some referenced items are missing

            return PolygonLines;
        }

        /// <summary>
        /// Flattens the edges so that positions 2k and 2k+1 hold the ends of edge k, then replaces
        /// each point number by its index in the distinct list, so the graph gets vertices 0 to
        /// n-1. Example: edges (12,13), (13,14), (14,12) give [12,13,13,14,14,12], distinct
        /// [12,13,14], indices [0,1,1,2,2,0], a graph of 3 vertices and edges 0-1, 1-2, 2-0.
        /// </summary>
        private int TestGraph(List<Polygon> lineList)
        {
            var myLineList = new List<string>();
            var myArray = new List<int>();

            foreach (var itemLineList in lineList)
            {
                myLineList.Add(itemLineList.PNR1);
                myLineList.Add(itemLineList.PNR2);
            }

            var myDistinctList = myLineList.Distinct().ToList();

            for (var i = 0; i < myLineList.Count(); i++)
            {
                myArray.Add(0);
            }

            for (var i = 0; i < myDistinctList.Count(); i++)
            {
                for (var k = 0; k < myLineList.Count(); k++)
                {
                    if (myLineList[k] == myDistinctList[i]) myArray[k] = i;
                }
            }

            // Max() + 1 equals the number of distinct points; lineList is not empty here, because
            // Run calls this only when edges exist.
            var myGraph = new Graph(myArray.Max() + 1);

            for (var k = 0; k < myLineList.Count(); k += 2)
            {
                myGraph.addEdge(myArray[k], myArray[k + 1]);
            }

            return myGraph.isEulerian();
        }
    }
}
