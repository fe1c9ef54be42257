/*
 * For each object of a configured style, checks the graph formed by its linked lines and, when
 * point styles are configured, the styles of certain points. Run fills one edge list per object
 * through ReadOUTORData and ReadOutLIData. TestGraph then fills the point list, its vertex indices
 * and the distinct points through its parameters, and the graph result picks the point-style
 * check. The four lists are reused across objects, so Run empties them after each tested object.
 * Unlike ObjectIsPolygon, OR links must have type "1", and result 1 can pass.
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
    /// <summary>
    /// Number of an OO matching a configured style; ElementType is always set to OO here.
    /// </summary>
    internal class ElementOfOOIsPolyline
    {
        public string ElementType { get; set; }
        public int ElementNumber { get; set; }
    }
    /// <summary>
    /// One edge: the point numbers of an LI with the PK= part removed.
    /// </summary>
    internal class Polyline
    {
        public string PNR1 { get; set; }
        public string PNR2 { get; set; }
    }
    /// <summary>
    /// Comma-separated entries of the Parameters elements, trimmed; PointStylesRequiredList starts
    /// with an empty entry when no point style is configured, which turns both point-style checks
    /// off.
    /// </summary>
    public class ObjectIsPolylineOIXData
    {
        public List<string> ObjectStylesRequiredList = new List<string>();
        public List<string> LineStylesRequiredList = new List<string>();
        public List<string> IgnoreLineStylesRequiredList = new List<string>();
        public List<string> PointStylesRequiredList = new List<string>();
    }

    public class ObjectIsPolyline : AuditAlgorithm
    {
        public ObjectIsPolyline(XElement configuration, Document grafbatDocument, IProgress<ProtocolEntry> protocol) : base(configuration, grafbatDocument, protocol)
        {
        }
        /// <summary>
        /// Prüft ob eine geschlossene oder offene Polylinie vorhanden ist.
        /// </summary>
        public override void Run()
        {
            try
            {
                string objectNumber;

                List<ElementOfOOIsPolyline> elementOfOOIsPolylines = new List<ElementOfOOIsPolyline>();
                List<string> pointList = new List<string>();
                List<Polyline> lineList = new List<Polyline>();
                List<int> pointListGraphEdge = new List<int>();
                List<string> pointListDistinct = new List<string>();

                MakeNewProtocolEntry();//Schreibt den Start des Algos in die Statusleiste
                //Schreibt den Start des Algos in das Protokoll:
                Protocol?.Report(new ProtocolEntry { Level = ProtocolLevel.Information, Message = string.Format(Resources.StartWithoutElementType, Configuration.Name.ToString()) });

                ObjectIsPolylineOIXData myOIXData = ReadOIXData();//lesen der Konfigurationsdatei

                foreach (string objectStyleRequired in myOIXData.ObjectStylesRequiredList)
                {
                    elementOfOOIsPolylines = ReadOUTOOData(objectStyleRequired);
                    if (elementOfOOIsPolylines.Count > 0)
                    {
                        // Added per style, so the total covers every configured object style.
                        Algorithm.ProtocolData[ProtocolIndex].CheckedElements += elementOfOOIsPolylines.Count; //Anzahl der geprüften Elemente
                        foreach (ElementOfOOIsPolyline elementNumber in elementOfOOIsPolylines)
                        {
                            objectNumber = elementNumber.ElementNumber.ToString();
                            Signification = "OO" + objectNumber;
                            // Fills lineList in place; it is empty on entry because Run clears it
                            // after each tested object and nothing is added when its count stays
                            // zero.
                            ReadOUTORData(myOIXData, objectNumber, lineList);
                            if (lineList.Count > 0)
                            {
                                //Tests ob Kurve geschlossen oder offen
                                int rueckgabe = TestGraph(lineList, ref pointList, ref pointListGraphEdge, ref pointListDistinct);
                                // 0 = Acyklisch ==> Fehler
                                // 1 = Semi-Eulersch ==> Offene Polylinie
                                // 2 = Eulersch ==> Geschlossene Polylinie
                                if (rueckgabe == 0)
                                {
                                    MyErrorCounter++;
                                    ProtocolMessage = FailureMessage;
                                    ProtocolMessage = ProtocolMessage.Replace("{ObjectNumber}",Signification);
                                    Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry { Success = false, Message = ProtocolMessage });
                                    MakeSTP(ErrorLevel);//Meldung in Statusleiste
                                }
                                else if (rueckgabe == 1)
                                {
                                    if (CheckPKArtOpenPolyline(myOIXData, pointList))//Prüft ob alle PK die nur einfach im Graph sind, dem vorgegeben Art entsprechen
                                    {
                                        ProtocolMessage = SuccessMessage;
                                        ProtocolMessage = ProtocolMessage.Replace("{ObjectNumber}", Signification);
                                        Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry { Success = true, Message = ProtocolMessage });
                                    }
                                    else
                                    {
                                        MyErrorCounter++;
                                        ProtocolMessage = FailureMessage;
                                        ProtocolMessage = ProtocolMessage.Replace("{ObjectNumber}", Signification);
                                        Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry { Success = false, Message = ProtocolMessage });
                                        MakeSTP(ErrorLevel);//Meldung in Statusleiste
                                    }
                                }
                                else//rueckgabe = 2
                                {
                                    // Any result other than 0 or 1 reaches this branch; its point
                                    // check uses the distinct points, while the open case uses the
                                    // full point list so it can count repeats.
                                    if (CheckPointStyleClosedPolyline(myOIXData, pointListDistinct))//Einzelne PK im Graph haben eine bestimmte Art
                                    {
                                        ProtocolMessage = SuccessMessage;
                                        ProtocolMessage = ProtocolMessage.Replace("{ObjectNumber}", Signification);
                                        Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry { Success = true, Message = ProtocolMessage });
                                    }
                                    else
                                    {
                                        MyErrorCounter++;
                                        ProtocolMessage = FailureMessage;
                                        ProtocolMessage = ProtocolMessage.Replace("{ObjectNumber}", Signification);
                                        Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry { Success = false, Message = ProtocolMessage });
                                        MakeSTP(ErrorLevel);//Meldung in Statusleiste
                                    }
                                }

                                // Clearing here keeps the shared lists empty for the next object,
                                // since TestGraph and ReadOutLIData append to them.
                                lineList.Clear();
                                pointList.Clear();
                                pointListGraphEdge.Clear();
                                pointListDistinct.Clear();
                            }
                            else
                            {
                                // No edges means no OR of type 1 linking an LI, a missing linked
                                // LI, or a reset in ReadOutLIData; each case is a failure.
                                MyErrorCounter++;
                                ProtocolMessage = FailureMessage;
                                ProtocolMessage = ProtocolMessage.Replace("{ObjectNumber}", Signification);
                                Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry { Success = false, Message = ProtocolMessage });
                                MakeSTP(ErrorLevel);//Meldung in Statusleiste
                            }
                        }
                        elementOfOOIsPolylines.Clear();
                    }
                }
                //Summenausgabe Element und Regelverstöße
                SummaryMessage();
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Methode welche die Konfig-Datei ausliest.
        /// </summary>
        /// <returns></returns>
        private ObjectIsPolylineOIXData ReadOIXData()
        {
            // ObjectStyles, LineStyles and IgnoreLineStyles must exist, because their Value is
            // split at once; PointStyles is optional.
            ObjectIsPolylineOIXData myOIXData = new ObjectIsPolylineOIXData();

            //OO Pflicht
            string[] objectStylesRequired = Configuration.XPathSelectElement("Parameters/ObjectStyles").Value.Split(',');
            foreach (string obj in objectStylesRequired)
            {
                myOIXData.ObjectStylesRequiredList.Add(obj.Trim());
            }
            //LI Pflicht
            string[] lineStylesRequired = Configuration.XPathSelectElement("Parameters/LineStyles").Value.Split(',');
            foreach (string line in lineStylesRequired)
            {
                myOIXData.LineStylesRequiredList.Add(line.Trim());
            }

            //LI Ausschluss
            string[] ignoreStylesRequired = Configuration.XPathSelectElement("Parameters/IgnoreLineStyles").Value.Split(',');
            {
                foreach (string line in ignoreStylesRequired)
                {
                    myOIXData.IgnoreLineStylesRequiredList.Add(line.Trim());
                }
            }
            //PK Automatik
            string pointStylesRequired;
            // A missing PointStyles element becomes an empty string, and splitting it gives one
            // empty entry; ", B" likewise starts with an empty entry after trimming, which also
            // disables the point checks. With "A, B" the list is A and B.
            if (Configuration.XPathSelectElement("Parameters/PointStyles") != null)
            {
                pointStylesRequired = Configuration.XPathSelectElement("Parameters/PointStyles").Value;

            }
            else
            {
                pointStylesRequired = "";
            }
            string[] PointStylesSplit = pointStylesRequired.Split(',');
            foreach (string point in PointStylesSplit)
            {
                myOIXData.PointStylesRequiredList.Add(point.Trim());
            }

            return myOIXData;
        }
        /// <summary>
        /// Methode um OO zu finden auf welche Strassenart positiv geprüft werden sollen.
        /// </summary>
        /// <param name="objectStyleRequired"></param>
        /// <returns></returns>
        private List<ElementOfOOIsPolyline> ReadOUTOOData(string objectStyleRequired)
        {
            List<ElementOfOOIsPolyline>
            elementList = new List<ElementOfOOIsPolyline>();
            // i keeps the last OO number, so an OO without a number reuses the previous one; a
            // present number must be numeric for Convert.ToInt32, and leading zeros vanish (007
            // becomes 7) before the text comparison with OR numbers.
            int i = 0;
            foreach (Command myOO in GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "OO"))
            {
                if (myOO.ElementNumber != null)
                {
                    i = Convert.ToInt32(myOO.ElementNumber.Internal);
                }


                if (myOO.Attributes.ElementAtOrDefault(1)?.Text == objectStyleRequired)
                {
                    elementList.Add(new ElementOfOOIsPolyline { ElementType = "OO", ElementNumber = i });
                }
            }
            return elementList;
        }
        /// <summary>
        /// Methode welche alle Elementnummern zurück gibt welche die PNR1 und PNR2 beinhalten.
        /// </summary>
        /// <param name="myOIXData"></param>
        /// <param name="ElementNumberToCheck"></param>
        /// <param name="lineList"></param>
        private void ReadOUTORData(ObjectIsPolylineOIXData myOIXData, string ElementNumberToCheck, List<Polyline> lineList)
        {
            List<string> elementLinkList = new List<string>();
            string or_Number = "";
            string elementLink = "";
            // Scans every OR in document order; an OR without a number carries the previous number
            // forward, and only ORs of the checked object contribute.
            foreach (Command myOR in GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "OR"))
            {
                if (myOR.ElementNumber != null && myOR.ElementNumber.Internal.Length != 0)
                {
                    or_Number = myOR.ElementNumber.Internal;
                }

                if (or_Number == ElementNumberToCheck)
                {
                    elementLink = myOR.Attributes.ElementAtOrDefault(0)?.Text;
                    // Only links of type "1" to an LI are kept; other OR entries of the object are
                    // skipped without affecting the result.
                    if (myOR.Attributes.ElementAtOrDefault(1)?.Text == "1" && elementLink.Contains("LI="))
                    {
                        elementLinkList.Add(elementLink);
                    }
                }
            }
            // With no kept link the method returns without touching lineList, which Run then sees
            // as empty.
            if (elementLinkList.Count() > 0)
            {
                ReadOutLIData(myOIXData, elementLinkList, lineList);
            }
        }
        /// <summary>
        /// Methode welche alle LI liest und die Punktliste für den Graphen erstellt. Bei Fehlern wird die Punkt-Liste gelöscht.
        /// </summary>
        /// <param name="myOIXData"></param>
        /// <param name="elementLinkList"></param>
        /// <param name="lineList"></param>
        private void ReadOutLIData(ObjectIsPolylineOIXData myOIXData, List<string> elementLinkList, List<Polyline> lineList)
        {
            string li_Number = "";
            bool styleInList = false;
            int counter = 0;
            // The LI query is deferred, so each link below rescans every LI command in document
            // order.
            IEnumerable<Command> LI_Command = GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "LI");

            foreach (string link in elementLinkList)
            {
                // The text after the first '=' is the LI number, e.g. LI=2000 gives 2000;
                // li_Number is not reset per link, so an unnumbered first LI reuses the number
                // seen last in the previous scan.
                string LI_Link = link.Split('=')[1].Trim();
                foreach (Command myLI in LI_Command)
                {
                    if (myLI.ElementNumber != null && myLI.ElementNumber.Internal.Length != 0)
                    {
                        li_Number = myLI.ElementNumber.Internal;
                    }

                    if (LI_Link == li_Number)
                    {
                        // counter counts matched LI commands and is compared with the number of
                        // links at the end; point references are taken after '=' the same way,
                        // PK=12 giving 12.
                        counter++;
                        string pnrLink1 = myLI.Attributes.ElementAtOrDefault(0)?.Text;
                        pnrLink1 = pnrLink1.Split('=')[1].Trim();
                        string pnrLink2 = myLI.Attributes.ElementAtOrDefault(1)?.Text;
                        pnrLink2 = pnrLink2.Split('=')[1].Trim();
                        string lineStyle = myLI.Attributes.ElementAtOrDefault(2)?.Text;
                        styleInList = false;

                        // An ignored style keeps the line out of the graph without resetting the
                        // list.
                        foreach (string ignore in myOIXData.IgnoreLineStylesRequiredList)
                        {
                            if (lineStyle == ignore)
                            {
                                styleInList = true;
                            }
                        }

                        // A required style adds the line as an edge; a style listed twice adds it
                        // twice.
                        foreach (string lines in myOIXData.LineStylesRequiredList)
                        {
                            if (lineStyle == lines)
                            {
                                styleInList = true;
                                lineList.Add(new Polyline() { PNR1 = pnrLink1, PNR2 = pnrLink2 });
                            }
                        }

                        // A line whose style is neither required nor ignored empties the list.
                        if (styleInList == false)
                        {
                            // This also clears edges gathered from earlier links; lines matched
                            // for later links are still added afterwards.
                            lineList.Clear();
                        }
                    }
                }
            }
            //Reset wenn eine LI-Linktabelle nicht richtig sind, zum Beispiel bei "OR:LI=2000\LI=\1"  <- Das erste LI wird nicht gefunden
            if (elementLinkList.Count() > counter)
            {
                lineList.Clear();
            }
        }
        /// <summary>
        /// Methode welche anhad von eines Graphen feststellt ob die Streckenzüge offen, geschlossen oder Fehlerhaft sind.
        /// </summary>
        /// <param name="lineList"></param>
        /// <param name="pointList"></param>

        private int TestGraph(List<Polyline> lineList, ref List<string> pointList, ref List<int> pointListGraphEdge, ref List<string> pointListDistinct)
        {
            Graph g1;
            // Appends to pointList, so it must be empty on entry; positions 2k and 2k+1 hold the
            // ends of edge k.
            foreach (Polyline myLi in lineList)
            {
                pointList.Add(myLi.PNR1);
                pointList.Add(myLi.PNR2);
            }
            // The distinct list is assigned through ref so that Run can pass it to the closed-line
            // check.
            pointListDistinct = pointList.Distinct().ToList();

            for (int i = 0; i < pointList.Count(); i++)
            {
                pointListGraphEdge.Add(0);
            }

            // Each position gets the index of its point in the distinct list, giving vertices 0 to
            // n-1. Example: edges (1,2), (2,3) give pointList [1,2,2,3], distinct [1,2,3] and
            // indices [0,1,1,2], so the graph has 3 vertices and edges 0-1 and 1-2.
            for (int i = 0; i < pointListDistinct.Count(); i++)
            {
                for (int j = 0; j < pointList.Count(); j++)
                {
                    if (pointList[j] == pointListDistinct[i])
                    {
                        pointListGraphEdge[j] = i;
                    }
                }
            }
            // Max() + 1 is the number of distinct points; lineList is not empty, because Run calls
            // this only when edges exist.
            g1 = new Graph(pointListGraphEdge.Max() + 1);//Erstellt Graphen
            for (int i = 0; i < pointList.Count(); i += 2)
            {
                g1.addEdge(pointListGraphEdge[i], pointListGraphEdge[i + 1]);//Erstellt Graphenpunkte
            }
            return g1.isEulerian();//Prüft mit Hilfe des Graphen ob eine offene oder geschlossene Linie vorhanden ist
        }

        /// <summary>
        /// Methode welche bei offenen Linienzügen schaut ob alle Punkte die im Graph nur einmal vorkommen, einer vorgegebenen Art entsprechen.
        /// </summary>
        /// <param name="myOIXData"></param>
        /// <param name="pointList"></param>
        /// <returns></returns>
        private bool CheckPKArtOpenPolyline(ObjectIsPolylineOIXData myOIXData, List<string> pointList)
        {
            // An empty first entry means no point style is configured, so the check passes at
            // once.
            if (myOIXData.PointStylesRequiredList[0] == "")
            {
                return true;
            }

            List<string> doublePKlist = new List<string>();
            // Points that appear an odd number of times are kept. Example: pointList [1,2,2,3]
            // counts 1 once, 2 twice and 3 once, so points 1 and 3 are kept.
            foreach (var pk in pointList.Distinct())
            {
                IEnumerable<string> pointDouble = pointList.Where(c => c == pk);
                if (pointDouble.Count() % 2 != 0)
                {
                    doublePKlist.Add(pointDouble.ToList()[0]);
                }
            }
            // check counts kept points whose PK has a listed style; the second such point returns
            // true, so fewer than two gives false. With points 1 and 3 both styled, check reaches
            // 2; with only one styled it stays 1.
            int check = 0;
            IEnumerable<Command> PK_Command = GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "PK");
            foreach (string pnr in doublePKlist)
            {
                foreach (Command myPK in PK_Command)
                {
                    string pk = "";
                    // PK numbers are not carried forward here, so an unnumbered PK matches
                    // nothing; the style is the PK's second attribute.
                    if (myPK.ElementNumber != null && myPK.ElementNumber.Internal.Length != 0)
                    {
                        pk = myPK.ElementNumber.Internal;
                    }
                    if (pk == pnr)
                    {
                        foreach (string point in myOIXData.PointStylesRequiredList)
                        {
                            if (myPK.Attributes.ElementAtOrDefault(1)?.Text == point)
                            {
                                check++;
                                if (check == 2)
                                {
                                    return true;
                                }
                                break;
                            }
                        }
                        // Only the first PK with a given number is examined, whether or not its
                        // style matched.
                        break;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Methode welche ermittelt ob eine geschlossene Priylinie einer bestimmten Art entspricht.
        /// </summary>
        /// <param name="myOIXData"></param>
        /// <param name="pointListDistinct"></param>
        private bool CheckPointStyleClosedPolyline(ObjectIsPolylineOIXData myOIXData, List<string> pointListDistinct)
        {
            // Passes when no point style is configured; otherwise the first distinct point whose
            // first matching PK has a listed style returns true, and false follows only when none
            // has one. Example: in a ring 12-13-14, a listed style on PK 13 alone is enough.
            if (myOIXData.PointStylesRequiredList[0] == "")
            {
                return true;
            }

            IEnumerable<Command> PK_Command = GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "PK");
            foreach (string pointNumber in pointListDistinct)
            {
                foreach (Command myPK in PK_Command)
                {
                    string pk = "";
                    if (myPK.ElementNumber != null && myPK.ElementNumber.Internal.Length != 0)
                    {
                        pk = myPK.ElementNumber.Internal;
                    }
                    if (pk == pointNumber)
                    {
                        foreach (string point in myOIXData.PointStylesRequiredList)
                        {
                            if (myPK.Attributes.ElementAtOrDefault(1)?.Text == point)
                            {
                                return true;
                            }
                        }
                        // Stops at the first PK with this number, as in the open-line check.
                        break;
                    }
                }
            }
            return false;
        }
    }
}
