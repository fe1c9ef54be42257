using GalvoLio.DotNet.Common;
using SolbeDex.Algorithms.Helper;
using SolbeDex.Grafbat;
using SolbeDex.HTMLgenerator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace SolbeDex.Algorithms.Statistic
{
    /// <summary>
    /// Algorithmus zur Bestimmung der aggregierten Objektlänge einzelner Objektarten
    /// </summary>
    public class AggregatedObjectLength : StatisticAlgorithm
    {

        /// <summary>
        /// Height passed to ETRS89.GetLocalDistance2D and GetLocalDistance3D for every line; it is
        /// set once per instance, so all lines of a run share one reference height.
        /// </summary>
        private int ellipsHeight { get; set; }
        // Mittlerer Radius der Gaußschen Sphäre in Metern.
        private const int meanRadiusGaussianSphere = 6378000;

        //--------------------------------------------------------------------------------------------------------------

        public AggregatedObjectLength(XElement configuration, Document grafbatDocument, IProgress<ProtocolEntry> protocol, int ellipsHeight) : base(configuration, grafbatDocument, protocol)
        {
            this.ellipsHeight = ellipsHeight;
        }

        //--------------------------------------------------------------------------------------------------------------

        public override void Run()
        {
            try
            {
                //Protokolleintag initiieren
                MakeNewProtocolEntry();
                Protocol?.Report(new ProtocolEntry { Level = ProtocolLevel.Information, Message = Properties.Resources.AggregatedObjectLengthStart });

                //Lesen der OIX-Antwort-Daten
                AggregatedObjectLengthOIXData myOIXData = ReadOIXData();

                //Liste der Referenzen aufbauen
                List<int> relevantObjects = new List<int>();

                // An object whose style is listed twice in the configuration is added twice and is
                // counted and summed twice.
                foreach(string item in myOIXData.ObjectStylesList)
                {
                    foreach (string relevantObject in GetRelevantObjects(item))
                    {
                        relevantObjects.Add(Convert.ToInt32(relevantObject));
                    }
                }

                //Prüfaspekte im Protokoll ergänzen
                Algorithm.ProtocolData[ProtocolIndex].CheckedElements = relevantObjects.Count;

                //Ermittlung Objektlängen
                double lengthOfAllRelevantObjects = 0d;
                int relevantObjectCounter = 0;
                AggregateObjectLength(relevantObjects, myOIXData, ref lengthOfAllRelevantObjects, ref relevantObjectCounter);

                //Erstellung der Ausgabe
                ProtocolMessage = Message;
                ProtocolMessage = ProtocolMessage.Replace("{ObjectCount}", relevantObjectCounter.ToString());
                // Rounded to two decimals only for output; comparisons used the unrounded sum.
                // ToString follows the current culture.
                ProtocolMessage = ProtocolMessage.Replace("{ObjectLength}", Math.Round(lengthOfAllRelevantObjects, 2).ToString());

                //Protokolleintrag ergänzen
                Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry
                {
                    Success = true,
                    Message = ProtocolMessage
                });

                //Endemeldung ermitteln
                EndMessage = Properties.Resources.AggregatedObjectLengthEnd;

                //Ergebnisausgabe
                CheckEndMessage();
            }
            catch (Exception e)
            {
                // Rethrowing with "throw e" resets the stack trace to this method.
                throw e;
            }
        }

        //--------------------------------------------------------------------------------------------------------------


        private AggregatedObjectLengthOIXData ReadOIXData()
        {
            AggregatedObjectLengthOIXData aggregatedObjectLengthOIXData = new AggregatedObjectLengthOIXData();

            // Each comma-separated entry is trimmed, so "A, B" and "A,B" select the same styles.
            // An empty parameter yields one empty entry.
            foreach(string item in Configuration.XPathSelectElement("Parameters/ObjectStyles").Value.Split(','))
            {
                aggregatedObjectLengthOIXData.ObjectStylesList.Add(item.Trim());
            }

            foreach (string item in Configuration.XPathSelectElement("Parameters/IgnoreLineStyles").Value.Split(','))
            {
                aggregatedObjectLengthOIXData.IgnoreLineStylesList.Add(item.Trim());
            }

                aggregatedObjectLengthOIXData.Length = Convert.ToDouble(Configuration.XPathSelectElement("Parameters/Length").Value.Replace(".", ","), NumberCulture);

            // Enum.Parse is case sensitive here and throws for any name outside Operation, so a
            // configuration typo stops the whole check.
            aggregatedObjectLengthOIXData.Operation = (Operation)Enum.Parse(typeof(Operation), Configuration.XPathSelectElement("Parameters/Operation").Value);

            aggregatedObjectLengthOIXData.Dimension = Configuration.XPathSelectElement("Parameters/Dimension").Value.Trim();
            // Only the exact strings "2D" and "3D" are accepted; anything else throws before any
            // length is computed.
            if (aggregatedObjectLengthOIXData.Dimension != "2D" && aggregatedObjectLengthOIXData.Dimension != "3D")
            {
                throw new ArgumentException(aggregatedObjectLengthOIXData.Dimension + " ist keine gültige Dimensionsangabe.");
            }
            return aggregatedObjectLengthOIXData;
        }

        //--------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Ermittelt die relevanten Objekte uns speichert diese in eine Liste aus Strings ab
        /// </summary>
        /// <param name="objectStyle">Vom Benutzer gewünshte Objektart(en)</param>
        /// <returns></returns>
        private List<string> GetRelevantObjects(string objectStyle)
        {
            //Art der Objekte (Wert aus der OIX-Datei)
            int artIndex = 1;

            // The style is read from attribute index 1 of each OO command. The element number is
            // returned as text and converted to int by the caller, so a non-numeric number throws
            // there.
            return GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "OO").Where(c => c.Attributes.ElementAtOrDefault(artIndex)?.Text.Trim() == objectStyle).Select(c => c.ElementNumber.Internal).ToList();
        }

        //--------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Ermittelt alle referenzierten Linienobjekte
        /// </summary>
        /// <param name="relevantObject">Relevantes Objekt</param>
        /// <returns>Liste der aggregierten Objekte</returns>
        private List<string> GetReferencedLines(int relevantObject)
        {
            //Im Protokoll anzugebende relevante Prüfungsaspekte
            List<string> lineReferences = new List<string> { };

            //element link für relevantes Linienobjekts
            int elemlinkIndex = 0;

            // Only OR references whose first attribute contains "LI" are kept; the text after '='
            // is taken as the line number. An entry without '=' throws at the split.
            foreach (string objectReference in GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "OR").Where(c => Convert.ToInt32(c.ElementNumber.Internal) == relevantObject).Select(c => c.Attributes.ElementAtOrDefault(elemlinkIndex)?.Text.Trim()).Where(c => c.Contains("LI")))
            {
                string[] splittedLine = objectReference.Split('=');
                lineReferences.Add(splittedLine[1].Trim());
            }

            return lineReferences;
        }

        //--------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Ermittelt die Linienlänge des jeweilig relevanten Linienobjektes.
        /// </summary>
        /// <param name="relevantLine">Abzufragendes Linienobjekt</param>
        /// <param name="myOIXData">Verarbeitete OIX-Daten</param>
        /// <returns></returns>
        private double GetLengthOfRelevantLine(string relevantLine, AggregatedObjectLengthOIXData myOIXData, double averageEastValue)
        {
            //Abfrage relevanter Liniendaten
            Command[] linesContent = GrafbatDocument.Lines.AsParallel().OfType<Command>().Where(c => c.Name == "LI").ToArray();

            //Linien-spezifische Stildefinition (Wert OIX-Datei -> Index 2)
            int artIndex = 2;

            //Liniennummer: Hier wird zwischengespeichert, ob im Kommando relevantLine zufällig ein Linienstil steht, der auch als Wert der OIX-Datei übergeben wurde -> Objektlänge mit 0
            ParallelQuery<string> relevantLineContent = linesContent.AsParallel().Where(c => c.ElementNumber?.Internal == relevantLine).Select(c => c.Attributes.ElementAtOrDefault(artIndex)?.Text.Trim());

            // An empty style, or a line that is missing entirely (null), yields 0, and a zero
            // result makes the caller drop the whole object.
            if (string.IsNullOrEmpty(relevantLineContent.ElementAtOrDefault(0)))
            {
                return 0d;
            }

            //Prüfung auf gueltige Linienstile
            foreach (string ignoredLine in myOIXData.IgnoreLineStylesList)
            {
                // A line of an ignored style returns 0, so the entire object it belongs to is
                // excluded, not just this line.
                if (relevantLineContent.ElementAtOrDefault(0) == ignoredLine)
                {
                    return 0d;
                }
            }

            //PNR1-Wert: Index im Linien-Kommandos der Elementnummer des die Linie begrenzenden Punktobjektes (Wert der OIX-Datei!), c.Attributes.ElementAtOrDefault(0)?.Text.Trim() repräsentiert hierbei die länfortlaufende Nummer.
            int pnr1Index = 0;

            string[] pnr1OfRelevantLine = linesContent.AsParallel().Where(c => c.ElementNumber?.Internal == relevantLine).Select(c => c.Attributes.ElementAtOrDefault(pnr1Index)?.Text.Trim().Replace("PK=", "")).ToArray();

            //PNR2-Wert: Index im Linien-Kommandos der Elementnummer des die Linie begrenzenden Punktobjektes (Wert der OIX-Datei!), die länfortlaufende Nummer.
            int pnr2Index = 1;

            string[] pnr2OfRelevantLine = linesContent.AsParallel().Where(c => c.ElementNumber?.Internal == relevantLine).Select(c => c.Attributes.ElementAtOrDefault(pnr2Index)?.Text.Trim().Replace("PK=", "")).ToArray();

            // Missing start or end point numbers give 0 and so exclude the object; the "PK="
            // prefix has already been stripped so the number matches PK element numbers.
            if (pnr1OfRelevantLine.ElementAtOrDefault(0) == "")
            {
                return 0d;
            }
            if (pnr2OfRelevantLine.ElementAtOrDefault(0) == "")
            {
                return 0d;
            }

            //Abfrage relevanter Punktkoordinaten
            Command[] pointsContent = GrafbatDocument.Lines.AsParallel().OfType<Command>().Where(c => c.Name == "PK").ToArray();

            //Rechts-Komponente des Punktes (Wert der OIX-Datei!) 
            int xPNrIndex = 2;

            //Hoch-Komponente des Punktes (Wert der OIX-Datei!) 
            int yPNrIndex = 3;

            //Höhen-Komponente des Punktes (Wert der OIX-Datei!) 
            int zPNrIndex = 4;

            //Anfangspunkt
            ParallelQuery<string> xCoordinateOfStartPoint = pointsContent.AsParallel().Where(c => c.ElementNumber?.Internal == pnr1OfRelevantLine.ElementAtOrDefault(0)).Select(c => c.Attributes.ElementAtOrDefault(xPNrIndex)?.Text.Trim());
            // Each coordinate lookup rescans all PK commands; an empty coordinate, or a point that
            // is missing entirely (null), aborts with 0, excluding the object.
            if (string.IsNullOrEmpty(xCoordinateOfStartPoint.ElementAtOrDefault(0)))
            {
                return 0d;
            }

            ParallelQuery<string> yCoordinateOfStartPoint = pointsContent.AsParallel().Where(c => c.ElementNumber?.Internal == pnr1OfRelevantLine.ElementAtOrDefault(0)).Select(c => c.Attributes.ElementAtOrDefault(yPNrIndex)?.Text.Trim());
            if (string.IsNullOrEmpty(yCoordinateOfStartPoint.ElementAtOrDefault(0)))
            {
                return 0d;
            }

            //Endpunkt
            ParallelQuery<string> xCoordinateOfEndPoint = pointsContent.AsParallel().Where(c => c.ElementNumber?.Internal == pnr2OfRelevantLine.ElementAtOrDefault(0)).Select(c => c.Attributes.ElementAtOrDefault(xPNrIndex)?.Text.Trim());
            if (string.IsNullOrEmpty(xCoordinateOfEndPoint.ElementAtOrDefault(0)))
            {
                return 0d;
            }

            ParallelQuery<string> yCoordinateOfEndPoint = pointsContent.AsParallel().Where(c => c.ElementNumber?.Internal == pnr2OfRelevantLine.ElementAtOrDefault(0)).Select(c => c.Attributes.ElementAtOrDefault(yPNrIndex)?.Text.Trim());
            if (string.IsNullOrEmpty(yCoordinateOfEndPoint.ElementAtOrDefault(0)))
            {
                return 0d;
            }

            //Koordinatenwerte in Rechen-Doubles getrennt
            double StartValueRechts = Convert.ToDouble(xCoordinateOfStartPoint.ElementAtOrDefault(0).Replace(".", ","), NumberCulture);
            double StartValueHoch = Convert.ToDouble(yCoordinateOfStartPoint.ElementAtOrDefault(0).Replace(".", ","), NumberCulture);
            double EndValueRechts = Convert.ToDouble(xCoordinateOfEndPoint.ElementAtOrDefault(0).Replace(".", ","), NumberCulture);
            double EndValueHoch = Convert.ToDouble(yCoordinateOfEndPoint.ElementAtOrDefault(0).Replace(".", ","), NumberCulture);

            //Differenzen der Koordinaten
            double xDifference = EndValueRechts - StartValueRechts;
            double yDifference = EndValueHoch - StartValueHoch;

            //Streckenlänge
            double xyLineLength = Math.Sqrt(Math.Pow(xDifference, 2) + Math.Pow(yDifference, 2));

            /*** Hier wird mit der im Protokoll ermittelten Höhe der mittleren Ebene von NRW die Meridianebene berechnet 
             * https://epsgwiki.awi.de/EPSG:11554 
             * https://epsg.io/6647 ***/

            // Koordinaten auf mittlere Meridian-Ebene verebnen. 
            double xyEbeneLength = ETRS89.GetLocalDistance2D(meanRadiusGaussianSphere, xyLineLength, averageEastValue, ellipsHeight);

            // Prüfung: Handelt es sich um 2D-Koordinaten oder um 3D-Koordinaten
            if (myOIXData.Dimension == "3D")
            {
                // Z-Koordinaten des Linienanfangspunktes
                ParallelQuery<string> zCoordinateOfStartPoint = pointsContent.AsParallel().Where(c => c.ElementNumber?.Internal == pnr1OfRelevantLine.ElementAtOrDefault(0)).Select(c => c.Attributes.ElementAtOrDefault(zPNrIndex)?.Text.Trim());
                // The repeated Dimension test is always true inside this branch. An empty or
                // missing height on either end returns 0 and excludes the object.
                if (string.IsNullOrEmpty(zCoordinateOfStartPoint.ElementAtOrDefault(0)) && myOIXData.Dimension == "3D")
                {
                    return 0d;
                }

                // Z-Koordinaten des Linienendpunktes
                ParallelQuery<string> zCoordinateOfEndPoint = pointsContent.AsParallel().Where(c => c.ElementNumber?.Internal == pnr2OfRelevantLine.ElementAtOrDefault(0)).Select(c => c.Attributes.ElementAtOrDefault(zPNrIndex)?.Text.Trim());
                if (string.IsNullOrEmpty(zCoordinateOfEndPoint.ElementAtOrDefault(0)) && myOIXData.Dimension == "3D")
                {
                    return 0d;
                }

                // Z-Koordinaten in Doubles umwandeln, wenn nicht vorhanden, wird 0 übergeben.
                double startValueZ = 0;
                double endValueZ = 0;
                // Both heights are known non-empty here, so the zero defaults above are never
                // kept.
                if (zCoordinateOfStartPoint.ElementAtOrDefault(0) != "")
                {
                    startValueZ = Convert.ToDouble(zCoordinateOfStartPoint.ElementAtOrDefault(0).Replace(".", ","), NumberCulture);
                }
                if (zCoordinateOfEndPoint.ElementAtOrDefault(0) != "")
                {
                    endValueZ = Convert.ToDouble(zCoordinateOfEndPoint.ElementAtOrDefault(0).Replace(".", ","), NumberCulture);
                }

                // 3D-Linienlänge; bezogen auf mittlere Meridian-Ebene.
                double xyzEbeneLength = ETRS89.GetLocalDistance3D(xyEbeneLength, meanRadiusGaussianSphere, ellipsHeight, startValueZ, endValueZ);

                return xyzEbeneLength;

            }

            return xyEbeneLength;

        }

        //--------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Aggregiert die Objektlängen aller relevanten Objekte.
        /// </summary>
        /// <param name="relevantObjects">Liste der relevanten Objekte</param>
        /// <param name="myOIXData">Eigene verarbeitete OIX-Daten</param>
        /// <param name="lengthOfAllRelevantObjects">Ausgelesene Länge des Objektes</param>
        /// <returns></returns>
        private void AggregateObjectLength(List<int> relevantObjects, AggregatedObjectLengthOIXData myOIXData, ref double lengthOfAllRelevantObjects, ref int relevantObjectCounter)
        {
            //Koordinatenparameter
            int xPNrIndex = 2;

            //Durchschnittswert aller Rechtswerte des gesamten Dokumentes für die Ermittlung des mittleren Ost-Wertes des 3-Meter-Kilometer-Streifens.
            double averageEastValue = 0;
            // Every PK in the document contributes to the mean easting, not only points of
            // relevant lines. A point without an easting throws, and a document without PK divides
            // by zero, giving NaN.
            IEnumerable<string> eastValueReferences = GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "PK").Select(c => c.Attributes.ElementAtOrDefault(xPNrIndex)?.Text.Trim());
            double sumOfAllEastValues = 0;
            foreach(string eastValueOfPoint in eastValueReferences)
            {
                sumOfAllEastValues = sumOfAllEastValues + Convert.ToDouble(eastValueOfPoint.Replace(".", ","), NumberCulture);
            }
            // The mean easting is divided by 1000, e.g. a mean of 32 400 000 becomes 32 400.
            averageEastValue = (sumOfAllEastValues / eastValueReferences.Count()) / 1000;

            //Berechnungen aller relevanten Linienobjekte der relevanten Objekten
            foreach (int relevantObject in relevantObjects)
            {
                //Sollte im Folgenden eine Linienlänge 0 ergeben, wird aufgrund falscher Linien-/Punktstile, defekter OIX-Daten, etc., nicht auf die Objektlängen zugegriffen.
                bool wrongLinePointContent = false;

                //Prüfwert für die Überprüfung, ob (aggregierte) Objektlänge betrachtet wird
                double lengthRelevantObject = 0d;
                
                //Das zuranfangsbetrachtete Objekt kann aus mehreren (miteinander referenzierten) Teilobjekten bestehen - alle betrachten!
                foreach (string lineReference in GetReferencedLines(relevantObject))
                {
                    //Abzufragende Gesamte-Objekt-Länge des Objektes ermitteln
                    double relevantObjectLength = GetLengthOfRelevantLine(lineReference, myOIXData, averageEastValue);
                    // A zero-length line stands for bad data and discards the whole object. A
                    // genuinely degenerate line, with identical endpoints, is therefore excluded
                    // too.
                    if (relevantObjectLength == 0d)
                    {
                        wrongLinePointContent = true;
                        break;
                    }
                    else
                    {
                        lengthRelevantObject = lengthRelevantObject + relevantObjectLength;
                    }
                }
                // Objects that reference no lines keep length 0 and are still compared; with Less
                // or LessEqual against a positive bound they are counted.
                if (!wrongLinePointContent)
                {
                    //Objektlange anhand der Anfrage ermitteln
                    switch (myOIXData.Operation)
                    {
                        case Operation.Equal:
                            // Exact double equality; computed lengths rarely hit the configured
                            // value exactly, so Equal seldom matches.
                            if (lengthRelevantObject == myOIXData.Length)
                            {
                                relevantObjectCounter++;
                                lengthOfAllRelevantObjects = lengthOfAllRelevantObjects + lengthRelevantObject;
                            }
                            break;
                        case Operation.Greater:
                            if (lengthRelevantObject > myOIXData.Length)
                            {
                                relevantObjectCounter++;
                                lengthOfAllRelevantObjects = lengthOfAllRelevantObjects + lengthRelevantObject;
                            }
                            break;
                        case Operation.GreaterEqual:
                            if (lengthRelevantObject >= myOIXData.Length)
                            {
                                relevantObjectCounter++;
                                lengthOfAllRelevantObjects = lengthOfAllRelevantObjects + lengthRelevantObject;
                            }
                            break;
                        case Operation.Less:
                            if (lengthRelevantObject < myOIXData.Length)
                            {
                                relevantObjectCounter++;
                                lengthOfAllRelevantObjects = lengthOfAllRelevantObjects + lengthRelevantObject;
                            }
                            break;
                        case Operation.LessEqual:
                            if (lengthRelevantObject <= myOIXData.Length)
                            {
                                relevantObjectCounter++;
                                lengthOfAllRelevantObjects = lengthOfAllRelevantObjects + lengthRelevantObject;
                            }
                            break;
                    }
                }
            }
        }

        //--------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Liste der relevanten Objektlängen
        /// </summary>
        public enum Operation
        {
            Greater,
            GreaterEqual,
            Less,
            LessEqual,
            Equal
        }

        //--------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Super-Objekt, das alle relevanten Parameter aufnimmt.
        /// </summary>
        public class AggregatedObjectLengthOIXData
        {
            public double Length { get; set; }
            public Operation Operation { get; set; }
            public List<string> ObjectStylesList = new List<string>();
            public List<string> IgnoreLineStylesList = new List<string>();
            public string Dimension { get; set; }
        }
    }
}
