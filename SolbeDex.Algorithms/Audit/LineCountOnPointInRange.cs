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
    /// Anzahl von Linien an einem Punkt im Bereich
    /// </summary>
    public class LineCountOnPointInRangeOIXData
    {
        /// <summary>
        /// Anforderung, dass an einem Punkt eine Anzahl von Linien größer gleich stattfindet.
        /// </summary>
        public string MinLineCount { get; set; }

        /// <summary>
        /// Anforderung, dass an einem Punkt eine Anzahl von Linien kleiner gleich stattfindet.
        /// </summary>
        public string MaxLineCount { get; set; }

        /// <summary>
        /// Anforderungen an ein Punkt-Element
        /// </summary>
        public List<string> PointStylesList = new List<string>();

        /// <summary>
        /// Anforderungen an ein Linien-Element
        /// </summary>
        public List<string> LineStylesList = new List<string>();

        /// <summary>
        /// Anforderungen an ein Linien-Element, die Ignoriert werden sollen.
        /// </summary>
        public List<string> IgnoreLineStylesList = new List<string>();

    }

    /// <summary>
    /// Checks, for each selected point, how many lines with a selected style end at it, and
    /// compares that number with the configured range.
    /// </summary>
    public class LineCountOnPointInRange : AuditAlgorithm
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="configuration">XML-Konfigurationsdaten</param>
        /// <param name="grafbatDocument">GRAFBAT-Dokument</param>
        /// <param name="protocol">Ausgabe von Protokolleinträgen</param>
        public LineCountOnPointInRange(XElement configuration, Document grafbatDocument,
            IProgress<ProtocolEntry> protocol) : base(configuration, grafbatDocument, protocol)
        {
        }

        /// <summary>
        /// Ausführung des Algorithmus starten
        /// </summary>
        public override void Run()
        {
            try
            {
                //Neuen Protokolleintrag erstellen.
                MakeNewProtocolEntry();
                Protocol?.Report(new ProtocolEntry
                {
                    Level = ProtocolLevel.Information,
                    Message = string.Format(SolbeDex.Algorithms.Properties.Resources.StartWithoutElementType, Configuration.Name.ToString())
                });

                //OIX-Daten einlesen
                var myOIXData = ReadOIXData();

                //OUT-Daten einlesen
                //Punkte (unique Point numbers ignoring the case)
                var pointsToCheck = ReadOUTPKs(myOIXData);
                // The count includes duplicates, because a point whose style appears twice in
                // PointStylesList is added twice.
                Algorithm.ProtocolData[ProtocolIndex].CheckedElements = pointsToCheck.Count;

                //Linien (EOL Element numbers)
                var linesToCheck = ReadOUTLIs(myOIXData);

                //Zu ignorierende Linien (EOL Element numbers)
                var ignoreLinesToCheck = ReadOUTIgnoreLIs(myOIXData);

                //Anzahl von Linien an einem Punkt im Bereich betrachten
                LICountOnPK(pointsToCheck, linesToCheck, ignoreLinesToCheck, myOIXData);
                
                SummaryMessage();
            }
            catch (Exception ex)
            {
                //Bei einem Fehler in der Methode wird der Fehler eine Ebene höher weitergegeben.
                throw ex;
            }
        }

        /// <summary>
        /// Das OIX-Dokument auslesen
        /// </summary>
        private LineCountOnPointInRangeOIXData ReadOIXData()
        {
            //Objektvariable anlegen 
            LineCountOnPointInRangeOIXData myOIXData = new LineCountOnPointInRangeOIXData();

            //OIX-Dokument auslesen: Styles-Filter der auditiert werden soll
            XElement pointStyles = Configuration.XPathSelectElement("Parameters/PointStyles");
            // PointStyles and LineStyles are required. If either element is missing, .Value throws
            // and Run passes the exception on.
            string pointStylesOIX = pointStyles.Value;

            XElement lineStyles = Configuration.XPathSelectElement("Parameters/LineStyles");
            string lineStylesOIX = lineStyles.Value;

            //Styles optional
            XElement ignoreLineStyles = Configuration.XPathSelectElement("Parameters/IgnoreLineStyles");
            // IgnoreLineStyles is optional. A missing element gives "", which splits into one
            // empty entry that matches only lines with an empty style.
            string ignoreLinesOIX = (ignoreLineStyles != null) ? ignoreLineStyles.Value : "";
            

            //Mindestende Linie an Punktwert
            if (Configuration.XPathSelectElement("Parameters/MinLineCount") != null)
            {
                // A present but empty element also gives "", so it is treated the same as a
                // missing one.
                myOIXData.MinLineCount = Configuration.XPathSelectElement("Parameters/MinLineCount")?.Value;
            }
            else
                myOIXData.MinLineCount = "";

            //Maximale Linie an Punttwert
            //String-Abgleich durch Object-Verzeichnis wird tag ("") übergeben wenn nix im OIX steht.
            if (Configuration.XPathSelectElement("Parameters/MaxLineCount") != null)
            {
                // "" means no upper limit. A non-numeric value fails TryParse later, so every
                // point then fails.
                myOIXData.MaxLineCount = Configuration.XPathSelectElement("Parameters/MaxLineCount")?.Value;
            }
            else
                myOIXData.MaxLineCount = "";


            //Durch den Point-Styles-Filter wird auch die "FINDEvonPKundLINIENfürAUDIT"-Liste erstellt, die geprüft werden sollen
            myOIXData.PointStylesList.Clear();
            // Entries are split on commas and trimmed, the same as the line style filters below.
            foreach (string pointStyle in pointStylesOIX.Split(','))
            {
                myOIXData.PointStylesList.Add(pointStyle.Trim());

            }

            //Linien-Styles-Filter
            myOIXData.LineStylesList.Clear();
            foreach (string lineStyle in lineStylesOIX.Split(','))
            {
                myOIXData.LineStylesList.Add(lineStyle.Trim());

            }

            //Ignorierte Linien-Styles-Filter
            myOIXData.IgnoreLineStylesList.Clear();
            foreach (string lineStyle in ignoreLinesOIX.Split(','))
            {
                myOIXData.IgnoreLineStylesList.Add(lineStyle.Trim());

            }
            return myOIXData;
        }

        /// <summary>
        ///  Die Point-Elemente im OUT auslesen
        /// </summary>
        /// <param name="myOIXData">OIX-Objektvariable</param>
        private List<string> ReadOUTPKs(LineCountOnPointInRangeOIXData myOIXData)
        {
            //Liste zur Aufnahme der Punktnummern
            List<string> elementsToCheck = new List<string>();
            // A PK row without a number reuses the previous row's number. The point key is the
            // bare number, for example "12", without "PK=".
            string elementNr = "";

            //Überprüfung
            foreach (Command row in GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "PK"))
            {
                //Element-Nr ermitteln
                if (row.ElementNumber != null)
                {
                    if (row.ElementNumber.Internal.Length > 0)
                        elementNr = row.ElementNumber.Internal;
                }

                //Kopfzeilenstil ermitteln        
                foreach (string style in myOIXData.PointStylesList)
                {

                    // The point style is in attribute 1 and is compared exactly, without trimming.
                    if (row.Attributes.ElementAtOrDefault(1)?.Text == style)
                    {
                        elementsToCheck.Add(elementNr);

                    }
                }
            }
            return elementsToCheck;
        }




        
        /// <summary>
        ///  Die Line-Elemente im OUT auslesen
        /// </summary>
        /// <param name="myOIXData">OIX-Objektvariable</param>
        private List<string> ReadOUTLIs(LineCountOnPointInRangeOIXData myOIXData)
        {
            //Liste zur Aufnahme der Punktnummern
            List<string> elementsToCheck = new List<string>();
            string elementNr = "";
            string elementNr1 = "";

            //Überprüfung
            foreach (Command row in GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "LI"))
            {
                //Element-Nr ermitteln
                if (row.ElementNumber != null)
                {
                    // Line keys have no separator, for example "LI" + "5" gives "LI5". They are
                    // compared only with keys built the same way in LICountOnPK.
                    if (row.ElementNumber.Internal.Length > 0)
                        elementNr = row.Name + row.ElementNumber.Internal;
                }

                //Kopfzeilenstil ermitteln        
                foreach (string style in myOIXData.LineStylesList)
                {

                    // The line style is in attribute 2. elementNr1 collects the match, so a line
                    // is added at most once even if its style appears several times.
                    if (row.Attributes.ElementAtOrDefault(2)?.Text == style)
                    {
                        elementNr1 = elementNr;

                    }
                }
                // An empty key means no style matched. The reset prevents the key from being
                // carried into the next row.
                if (elementNr1 != "")
                {
                    elementsToCheck.Add(elementNr1.Trim());
                    elementNr1 = "";
                }
            }
            return elementsToCheck;
        }



        
        /// <summary>
        ///  Die Line-Elemente im OUT auslesen, die die Anforderungen erfüllen und nicht ignoriert werden sollen
        /// </summary>
        /// <param name="myOIXData">OIX-Objektvariable</param>
        private List<string> ReadOUTIgnoreLIs(LineCountOnPointInRangeOIXData myOIXData)
        {
            //Liste zur Aufnahme der Punktnummern
            List<string> elementsToCheck = new List<string>();
            string elementNr = "";
            string elementNr1 = "";

            //Überprüfung
            foreach (Command row in GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "LI"))
            {
                //Element-Nr ermitteln
                if (row.ElementNumber != null)
                {
                    // This builds the same "LI<number>" key as ReadOUTLIs, so the ignore list and
                    // the count list can be compared directly.
                    if (row.ElementNumber.Internal.Length > 0)
                        elementNr = row.Name + row.ElementNumber.Internal;
                }

                //Kopfzeilenstil ermitteln        
                foreach (string style in myOIXData.IgnoreLineStylesList)
                {

                    if (row.Attributes.ElementAtOrDefault(2)?.Text == style)
                    {
                        elementNr1 = elementNr;

                    }
                }
                if (elementNr1 != "")
                {
                    elementsToCheck.Add(elementNr1.Trim());
                    elementNr1 = "";
                }
            }
            return elementsToCheck;
        }

        /// <summary>
        /// Prozess für das Auditieren:  Anzahl von Linien an einem Punkt im Bereich
        /// </summary>
        /// <param name="pointsToCheck">Punkte, die betrachtet werden sollen</param>
        /// <param name="linesToCheck">Linien, die betrachtet werden sollen</param>
        /// <param name="ignoreLinesToCheck">Zu ignorierende Linien</param>
        /// <param name="myOIXData">OIX-Daten</param>
        private void LICountOnPK(List<string> pointsToCheck, List<string> linesToCheck,
            List<string> ignoreLinesToCheck, LineCountOnPointInRangeOIXData myOIXData)
        {
            // variables
            string elementNr = "";
            // counted must be false before each point end is evaluated. It is reset after a
            // counted or ignored line, and stays false when the line is neither.
            bool counted = false;
            bool isErr = false;
            bool isOK = false;
            int LICount = 0;

            // This is a deferred query, so all LI rows are enumerated again for every point.
            var linesList = GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "LI");

            foreach (var point in pointsToCheck)
            {
                //Punktenummer zur Bildung der Meldung vorbereiten 
                Signification = "PK" + point;


                // Wenn kein Wert bei MinLineCount und MaxlineCount angegeben sind.
                if (myOIXData.MinLineCount == "" && myOIXData.MaxLineCount == "")
                    return;

                foreach (SolbeDex.Grafbat.Command row in linesList)
                {
                    //Punktermittlung des LI-Elements nicht überspringen; von der foreach-Schleife nur break
                    if (row.ElementNumber != null)
                    {
                        if (row.ElementNumber.Internal.Length > 0)
                            elementNr = row.Name + row.ElementNumber.Internal;

                    }

                    // i is the attribute position. It is mapped to the LI attribute enum name to
                    // find the two end point attributes, PNr1 and PNr2.
                    int i = 0;

                    //Element einlesen
                    foreach (var attribute in row.Attributes)
                    {

                        string attributeName = "";
                        //Verwendetet Punkte für Point1 und Point2 einer Linie ermitteln.

                        attributeName = Enum.GetName(typeof(SolbeDex.Grafbat.Version9.DataTypeDefinitions.Linien.LI.Attributes), i);
                        // Only the attributes that the enum names PNr1 or PNr2 are compared with
                        // the point. If the enum has fewer members than the row has attributes,
                        // GetName returns null for the rest and they are skipped.
                        if (attributeName == "PNr1" || attributeName == "PNr2")
                        {
                            //Nur Linien, die mit "PK=" anfangen, und an dem entsprechenden Punkt dran hängen
                            if (attribute.Text.Trim().Replace("PK=", "") == point)
                            {

                                //Die Anforderungen einer Linie wurden erfuellt.                                 
                                foreach (var linie in linesToCheck)
                                {
                                    //Nur erfuellte Linien werden mitgezaehlt. Nicht erfuellte ignorieren.
                                    if (elementNr == linie)
                                    {
                                        // A line that has the point at both ends is counted twice,
                                        // once for each end attribute.
                                        LICount++;
                                        counted = true;
                                        break;
                                    }
                                }

                                //Diese Linie hat eine Anforderung, muss aber als ungueltig eingestuft werden
                                if (!counted)
                                {
                                    // A line with an ignored style touching the point is neither
                                    // counted nor an error.
                                    foreach (var ignoreLines in ignoreLinesToCheck)
                                    {
                                        if (elementNr == ignoreLines)
                                        {
                                            counted = true;
                                            break;
                                        }
                                    }
                                }

                                // Any line at the point that has neither a selected nor an ignored
                                // style makes the point fail, whatever the count is.
                                if (!counted)
                                {
                                    //Die Linie ist nicht erfuellt.
                                    isErr = true;
                                }
                                else
                                {
                                    counted = false;
                                }
                            }
                        }
                        i++;
                    }
                }

                // When only one limit is given, the other side always passes. Example: Min "2" and
                // no Max accepts counts 2, 3 and up. With Min "1" and Max "3", only 1 to 3 pass.
                if (!isErr)
                {
                    //Punkt ohne Anforderung. MaxLineCount immer true
                    //Es gibt einen Wert für MinLineCount
                    if (myOIXData.MinLineCount != "" && myOIXData.MaxLineCount == "")
                    {
                        // A non-numeric limit fails TryParse, so isOK stays false and the point
                        // fails.
                        if (int.TryParse(myOIXData.MinLineCount, out int Count) && LICount >= Count)
                        {
                            isOK = true;
                        }
                    }


                    //Es gibt einen Wert für MaxLineCount, MinLineCount ist true.
                    if (myOIXData.MinLineCount == "" && myOIXData.MaxLineCount != "")
                    {
                        if (int.TryParse(myOIXData.MaxLineCount, out int Count) && LICount <= Count)
                        {
                            isOK = true;
                        }
                    }

                    //Es gibt einen Wert für MaxLineCount und MinLineCount
                    if (myOIXData.MinLineCount != "" && myOIXData.MaxLineCount != "")
                    {
                        var checkmin = int.TryParse(myOIXData.MinLineCount, out int minCount);
                        var checkmax = int.TryParse(myOIXData.MaxLineCount, out int maxCount);
                        // Both limits must parse. If min is greater than max, no count can pass.
                        if (checkmin && checkmax && LICount >= minCount && LICount <= maxCount)
                        {
                            isOK = true;
                        }
                    }


                    //Prüfen, ob der aktuell betrachtete Punkt die Anforderung erfuellt hat.
                    if (isOK)
                    {
                        //Erfolgsmeldungen
                        ProtocolMessage = SuccessMessage; 
                        ProtocolMessage = ProtocolMessage.Replace("{PointNumber}", Signification);
                        Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry { Success = true, Message = ProtocolMessage }); 
                    }
                    else
                    {
                        //Fehler in Liste aufnehmen
                        MyErrorCounter++;
                        ProtocolMessage = FailureMessage;
                        ProtocolMessage = ProtocolMessage.Replace("{PointNumber}", Signification);
                        Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry { Success = false, Message = ProtocolMessage });
                        MakeSTP(ErrorLevel);
                    }
                }
                else
                {
                    //Diese Linie ist nicht erfuellt.
                    //Fehler in Liste aufnehmen
                    MyErrorCounter++;
                    ProtocolMessage = FailureMessage;
                    ProtocolMessage = ProtocolMessage.Replace("{PointNumber}", Signification);
                    Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry { Success = false, Message = ProtocolMessage });
                    MakeSTP(ErrorLevel);
                }

                //Parameter
                LICount = 0;
                isOK = false;
                isErr = false;
            }
        }
    }
}
