/*
 * Checks that points, lines or texts of chosen styles are referenced by an object, and writes a
 * protocol message for each checked element. Run reads the parameters and collects the Name=Number
 * IDs of matching elements. It then gathers the first attribute of every OR command into separate
 * point, line and text lists and hands both to the check for the configured element type. Points
 * may also count as referenced through a referenced line that uses them, when indirect references
 * are allowed or no object references any point; texts may count through a TR command that names
 * an object. Every failure raises the error counter and calls MakeSTP, and SummaryMessage ends the
 * run.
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
    /// Raw configuration elements are kept next to the values derived from them; ElementTypeValue
    /// holds the command name and ImplicityAllowedValue whether indirect point references count.
    /// </summary>
    public class ObjectReferencesElementOIXData
    {
        public XElement ElementType { get; set; }
        public XElement Styles { get; set; }
        public string ElementTypeValue { get; set; }
        public List<string> StylesList = new List<string>();
        public XElement ImplicityAllowed { get; set; }
        public bool ImplicityAllowedValue { get; set; }
    }

    /// <summary>
    /// Reference targets taken from OR commands, sorted by the kind of element they name; entries
    /// are trimmed attribute texts and are compared with element IDs such as "PK=12".
    /// </summary>
    public class ObjectRefList
    {
        public List<string> Lines = new List<string>();
        public List<string> Points = new List<string>();
        public List<string> Texts = new List<string>();
    }

    /// <summary>
    /// Hinweis auf nicht referenzierte OBJECT-Elemente im LAGE-Dokument
    /// </summary>
    public class ObjectReferencesElement : AuditAlgorithm
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="configuration">XML-Konfigurationsdaten</param>
        /// <param name="grafbatDocument">GRAFBAT-Dokument</param>
        /// <param name="protocol">Ausgabe von Protokolleinträgen</param>
        public ObjectReferencesElement(XElement configuration, Document grafbatDocument,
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
                ObjectReferencesElementOIXData myOIXData = ReadOIXData();

                //OUT-Daten einlesen
                List<string> elementsToCheck = ReadOUTElements(myOIXData);
                // Every selected element counts as checked, including those later reported as
                // failures.
                Algorithm.ProtocolData[ProtocolIndex].CheckedElements = elementsToCheck.Count();

                //Liste der Referenzen von einem Objekt-Element holen
                ObjectRefList objectRefList = GetObjectReferences();

                //Verwendung von einem Element überprüfen.
                //Element kann ein Punkt, oder eine Linie, oder ein Text sein
                switch (myOIXData.ElementTypeValue)
                {
                    //Punktelement
                    case "PK":
                        // Only points get the indirect check and so need the parsed parameters;
                        // lines and texts use the reference lists alone. An element type other
                        // than Point, Line or Text leaves ElementTypeValue null, so no case runs
                        // and only the summary is written.
                        PointIsReferencedByObject(elementsToCheck, objectRefList, myOIXData);
                        break;

                    //Linienelement
                    case "LI":
                        LineIsReferencedByObject(elementsToCheck, objectRefList);
                        break;

                    //Textelement
                    case "TE":
                        TextIsReferencedByObject(elementsToCheck, objectRefList);
                        break;
                }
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
        private ObjectReferencesElementOIXData ReadOIXData()
        {
            //Objektvariable anlegen 
            ObjectReferencesElementOIXData myOIXData = new ObjectReferencesElementOIXData();

            //OIX-Dokument auslesen
            myOIXData.ElementType = Configuration.XPathSelectElement("Parameters/ElementType");
            myOIXData.Styles = Configuration.XPathSelectElement("Parameters/ElementStyles");
            myOIXData.ImplicityAllowed = Configuration.XPathSelectElement("Parameters/ImplicityAllowed");

            // All three parameters must exist, because their Value is read without a null check;
            // an ElementType other than Point, Line or Text leaves ElementTypeValue null.
            if (myOIXData.ElementType.Value == "Point")
            {
                myOIXData.ElementTypeValue = "PK";              
            }
            if (myOIXData.ElementType.Value == "Line")
            {
                myOIXData.ElementTypeValue = "LI";
            }
            if (myOIXData.ElementType.Value == "Text")
            {
                myOIXData.ElementTypeValue = "TE";
            }
            // Only "0" and "1" are recognised; any other text leaves ImplicityAllowedValue at its
            // default false.
            if (myOIXData.ImplicityAllowed.Value == "0")
            {
                myOIXData.ImplicityAllowedValue = false;
            }
            if (myOIXData.ImplicityAllowed.Value == "1")
            {
                myOIXData.ImplicityAllowedValue = true;
            }

            //Durch den Filter ueber die Styles wird ausserdem die Liste der Elemente erstellt, die geprueft werden sollen
            myOIXData.StylesList.Clear();
            // Styles are split on commas and trimmed, so "A, B" gives "A" and "B".
            foreach (string style in myOIXData.Styles.Value.Split(','))
            {
                myOIXData.StylesList.Add(style.Trim());
            }

            return myOIXData;
        }

        /// <summary>
        /// Das OUT-Dokument auswerten
        /// </summary>
        /// <param name="myOIXData">OIX-Objektvariable</param>
        private List<string> ReadOUTElements(ObjectReferencesElementOIXData myOIXData)
        {
            List<string> elementsToCheck = new List<string>();
            string elementNr = "";

            // Each matching element is recorded as Name=Number, for example "PK=12", the form it
            // is later compared with.
            foreach (SolbeDex.Grafbat.Command row in GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == myOIXData.ElementTypeValue))
            {
                //A) Nummer des Elements ermitteln
                if (row.ElementNumber != null)
                {
                    if (row.ElementNumber.Internal.Length > 0)
                        elementNr = row.Name + "=" + row.ElementNumber.Internal;
                }

                //B) Verwendung des Elements ermitteln
                string elementUsage = "";
                // The style sits in the second attribute for points and texts and in the third for
                // lines.
                switch (myOIXData.ElementTypeValue)
                {
                    case "PK":
                        elementUsage = row.Attributes.ElementAtOrDefault(1)?.Text;
                        break;
                    case "TE":
                        elementUsage = row.Attributes.ElementAtOrDefault(1)?.Text;
                        break;
                    case "LI":
                        elementUsage = row.Attributes.ElementAtOrDefault(2)?.Text;
                        break;

                }

                //C) Ist der Punkt/Linie/Text einer der geforderten Elemente?
                foreach (string userStyle in myOIXData.StylesList)
                {
                    // A null style, from an element with too few attributes, matches no configured
                    // style.
                    if (elementUsage == userStyle)
                    {
                        elementsToCheck.Add(elementNr);
                    }
                }
            }
            return elementsToCheck;
        }

        /// <summary>
        /// Liste der Referenzen auslesen.
        /// </summary>
        private ObjectRefList GetObjectReferences()
        {
            // The lists are filled in document order and may hold duplicates when several OR
            // commands name the same element; duplicates change no result, since each check stops
            // at the first match.
            ObjectRefList objectRefList = new ObjectRefList();
            // Each OR value is sorted by the first of "PK", "LI" or "TE" it contains, tested in
            // that order, so a value containing more than one goes to the earliest list and a
            // value with none of them is dropped.
            foreach (SolbeDex.Grafbat.Command row in GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "OR"))
            {
                // Every OR command must have a first attribute, as the value is used without a
                // null check.
                string elementUsage = row.Attributes.ElementAtOrDefault(0)?.Text;
                if (elementUsage.Contains("PK"))
                {
                    objectRefList.Points.Add(elementUsage.Trim());
                    continue;
                }
                if (elementUsage.Contains("LI"))
                {
                    objectRefList.Lines.Add(elementUsage.Trim());
                    continue;
                }
                if (elementUsage.Contains("TE"))
                {
                    objectRefList.Texts.Add(elementUsage.Trim());
                    continue;
                }
            }
            return objectRefList;
        }

        /// <summary>
        /// Ist der Punkt von einem Objekt referenziert?
        /// </summary>
        /// <param name="elementsToCheck">Zu prüfende Punktliste</param>
        /// <param name="objectRefList">Referenzlisten</param>
        private void PointIsReferencedByObject(List<string> elementsToCheck, ObjectRefList objectRefList, ObjectReferencesElementOIXData myOIXData)
        {
            // The line query is lazy and is run again for each point that needs the indirect
            // search.
            var linesList = GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "LI");
           
            foreach (string myPoint in elementsToCheck)
            {
                //Flags    
                bool isPointInReferencingList = false;

                
                //Punktnummer zur Bildung der Meldung vorbereiten (kein Fehler).
                Signification = myPoint.Replace("=", "");
                
                //Referenziert ein Objekt den Punkt direkt?
                foreach (string userReferenzPoint in objectRefList.Points)
                {
                    // Direct match: the point's ID equals an OR entry such as "PK=12"; the first
                    // match writes a success message and ends the search.
                    if (myPoint == userReferenzPoint)
                    {
                        isPointInReferencingList = true;
                        // SuccessMessage is a template whose {ElementNumber} placeholder is filled
                        // with the ID without the equals sign, for example "PK5".
                        ProtocolMessage = SuccessMessage; 
                        ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                        Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry { Success = true, Message = ProtocolMessage });
                        break;
                    }
                }

                //Falls implizite Referenz(¿en) nicht zugelassen sind und es Punktreferenzen gibt, Fehler melden
                if (!isPointInReferencingList && !myOIXData.ImplicityAllowedValue && objectRefList.Points.Any())
                {
                    // When indirect references are not allowed but some OR command references a
                    // point, a point without its own reference fails here and the indirect search
                    // below is skipped.
                    MyErrorCounter++;
                    ProtocolMessage = FailureMessage; 
                    ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);                              
                    Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry{Success = false, Message = ProtocolMessage});
                    MakeSTP(ErrorLevel);
                }

                /*Ggf. handelt es sich um eine ImplizitReferenz: 
                 * Referenziert die Linie der Pkt referenzierten Linie?
                 * Oder: Referenziert Linie wenn keine Punktreferenz vorhanden*/
                 
                //Flag
                bool isPointReferencedByObjectLine = false;
                //Aktiviert, wenn implizite Referenz(¿en) zugelassen sind oder wenn es keine Punktreferenzen gibt.
                if ((isPointInReferencingList == false && myOIXData.ImplicityAllowedValue) |
                    (isPointInReferencingList == false && !objectRefList.Points.Any()))
                {
                    
                    //Punktermittlung des LI-Elements nicht überspringen; von der foreach-Schleife nur break
                    string elementNr = "";

                    // The indirect search runs when the point has no direct reference and either
                    // indirect references are allowed or no OR command names a point at all; each
                    // point therefore gets exactly one message.
                    foreach (SolbeDex.Grafbat.Command row in linesList)
                    {
                        if (row.ElementNumber != null)
                        {
                            if (row.ElementNumber.Internal.Length > 0)
                                elementNr = row.Name + "=" + row.ElementNumber.Internal;

                        }

                        //Ist der Punkt in einem Linien Element verwendet?
                        if (myPoint == row.Attributes.ElementAtOrDefault(0)?.Text.Trim()
                            || myPoint == row.Attributes.ElementAtOrDefault(1)?.Text.Trim())
                        {
                            // A line that uses the point in its first or second attribute helps
                            // only if its own ID is an OR entry. Example: point "PK=5", LI 9 with
                            // "PK=5" as first attribute, and an OR holding "LI=9" give a success.
                            foreach (string userReferenzLine in objectRefList.Lines)
                            {
                                // The line's ID must match exactly; only surrounding spaces,
                                // already trimmed from the OR entries, are ignored.
                                if (elementNr == userReferenzLine)
                                {
                                    isPointReferencedByObjectLine = true;
                                    ProtocolMessage = SuccessMessage;
                                    ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                                    Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry { Success = true, Message = ProtocolMessage });
                                    break;
                                }
                            }
                        }

                        // The outer scan stops at the first referenced line, so at most one
                        // success message is written per point.
                        if (isPointReferencedByObjectLine) break;

                    }
                   
                    
                    // No referenced line uses the point, so it fails even when indirect references
                    // are allowed.
                    if (!isPointReferencedByObjectLine)
                    {
                        MyErrorCounter++;
                        ProtocolMessage = FailureMessage; 
                        ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                        Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry { Success = false, Message = ProtocolMessage});
                        MakeSTP(ErrorLevel);
                    }
                }
            }
           
        }

        /// <summary>
        /// Ist die Linie von einem Objekt referenziert?
        /// </summary>
        /// <param name="elementsToCheck">Zu prüfende Linienliste</param>
        /// <param name="objectRefList">Referenzlisten</param>
        private void LineIsReferencedByObject(List<string> elementsToCheck, ObjectRefList objectRefList)
        {
            // Lines count only through a direct OR entry with the same ID; the ImplicityAllowed
            // setting plays no part here.
            foreach (string myLine in elementsToCheck)
            {
                //Flags    
                bool isElementInReferencingList = false;

                //Liniennummer zur Bildung der Meldung vorbereiten
                Signification = myLine.Replace("=", "");

                //Ist die Linie in der Liste zur Linienreferenz enthalten?
                foreach (string userReferenz in objectRefList.Lines)
                {
                    if (myLine == userReferenz)
                    {
                        isElementInReferencingList = true;
                        //Erfolgsmeldungen
                        ProtocolMessage = SuccessMessage; 
                        ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                        Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry { Success = true, Message = ProtocolMessage });
                        break;
                    }
                }

                if (!isElementInReferencingList)
                {
                    //Fehler in Liste aufnehmen.
                    MyErrorCounter++;
                    ProtocolMessage = FailureMessage; 
                    ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                    Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry { Success = false, Message = ProtocolMessage });
                    MakeSTP(ErrorLevel);                  
                }
            }
        }

        
        /// <summary>
        /// Ist der Text von einem Objekt referenziert?
        /// </summary>
        /// <param name="elementsToCheck">Zu prüfende Textliste</param>
        /// <param name="objectRefList">Referenzlisten</param>
        private void TextIsReferencedByObject(List<string> elementsToCheck, ObjectRefList objectRefList)
        {
            // TR commands are read lazily and scanned again for each text that lacks a direct
            // reference.
            var trList = GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == "TR");
            
 
            foreach (string myText in elementsToCheck)
            {
                //Flags    
                bool isElementInReferencingList = false;
                // Set only by the TR fallback; a text with a direct reference never reaches it.
                bool isTextReferencedByObjectOO = false;
                

                //Textnummer zur Bildung der Meldung vorbereiten (kein Fehler).
                Signification = myText.Replace("=", "");


                //Referenziert ein Objekt den Text direkt?
                foreach (string userReferenzText in objectRefList.Texts)
                {
                    // Direct match: the text's ID, for example "TE=4", equals an OR entry.
                    if (myText == userReferenzText)
                    {
                        isElementInReferencingList = true;
                        //Erfolgsmeldungen
                        ProtocolMessage = SuccessMessage; 
                        ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                        Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry { Success = true, Message = ProtocolMessage });
                        break;
                    }
                }

                //Im TR: OO acceptiert
                if (!isElementInReferencingList)
                {
                    string elementNr = "";
                    isTextReferencedByObjectOO = false;

                    // Fallback: a TR command whose own number equals the text's number, with "TE="
                    // stripped, and whose first attribute contains "OO" also counts. Example: text
                    // "TE=4" and TR 4 holding "OO=17" give a success.
                    foreach (SolbeDex.Grafbat.Command row in trList)
                    {
                        if (row.ElementNumber != null)
                        {
                            if (row.ElementNumber.Internal.Length > 0)
                                elementNr = row.ElementNumber.Internal;

                        }

                        //Im OO-Element steht ein OO?
                        if (elementNr == myText.Replace("TE=", ""))
                        {
                            if (row.Attributes.ElementAtOrDefault(0)?.Text.Contains("OO") == true)
                            {
                                isTextReferencedByObjectOO = true;
                                //Erfolgsmeldungen
                                ProtocolMessage = SuccessMessage;
                                ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                                Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry { Success = true, Message = ProtocolMessage });
                                // The first matching TR ends the scan, so a text gets at most one
                                // success message.
                                break;
                            }
                        }
                    }
                    

                    //Text nicht referenziert
                    if (!isTextReferencedByObjectOO)
                    {
                        //Fehler in Liste aufnehmen
                        MyErrorCounter++;
                        ProtocolMessage = FailureMessage; 
                        ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                        Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry { Success = false, Message = ProtocolMessage });
                        MakeSTP(ErrorLevel);                       
                    }
                }
            }
        }
    }
}
