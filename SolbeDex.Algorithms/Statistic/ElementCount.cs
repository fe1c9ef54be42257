/*
 * Counts the commands of one kind (points, lines, texts or objects) whose style is in a configured
 * list, and writes the count into the protocol. Run maps the configured ElementType to a command
 * name, ReadOIXData turns the comma list into style strings, and CountElements filters the
 * document's commands by that name and matches each one's style attribute. The count and
 * checked-element total go into the protocol entry at ProtocolIndex, so MakeNewProtocolEntry must
 * run before CountElements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SolbeDex.Grafbat;
using SolbeDex.HTMLgenerator;
using System.Xml.XPath;
using GalvoLio.DotNet.Common;

namespace SolbeDex.Algorithms.Statistic
{
    /// <summary>
    /// Algorithmus, mit dem die Anzahl von Basis-Elementen [Punktobjekt, Objekt, Text, Linienobjekt] bestimmt werden kann.
    /// </summary>
    public class ElementCount : StatisticAlgorithm
    {
        //--------------------------------------------------------------------------------------------------------------

        public ElementCount(XElement configuration, Document grafbatDocument, IProgress<ProtocolEntry> protocol) : base(configuration, grafbatDocument, protocol)
        {
        }

        //--------------------------------------------------------------------------------------------------------------

        public override void Run()
        {
            try
            {
                //Protokolleintrag initiieren
                MakeNewProtocolEntry();

                //Elementart ergänzen
                XElement ElementType = Configuration.XPathSelectElement("Parameters/ElementType");
                // An ElementType value outside the four cases leaves this empty, so the later
                // filter only keeps commands whose name is empty.
                string GrafbatElementType = "";
                switch (ElementType.Value)
                {
                    case "Point":
                        GrafbatElementType = "PK";
                        break;
                    case "Line":
                        GrafbatElementType = "LI";
                        break;
                    case "Text":
                        GrafbatElementType = "TE";
                        break;
                    case "Object":
                        GrafbatElementType = "OO";
                        break;
                }
                // Reports the raw configured value (for example "Point"), not the mapped command
                // name.
                Protocol?.Report(new ProtocolEntry { Level = ProtocolLevel.Information, Message = string.Format(Properties.Resources.StartWithElementType, Configuration.Name.ToString(), ElementType.Value) });

                //Lesen der OIX-Antwort-Daten
                List<string> elementStylesList = ReadOIXData();

                //Zählung Elemente
                CountElements(GrafbatElementType, elementStylesList);

                //Endemeldung ermitteln
                EndMessage = string.Format(Properties.Resources.EndWithElementType, Configuration.Name.ToString(), ElementType.Value);

                //Ergebnisausgabe
                CheckEndMessage();

            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        //--------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Liest die OIX-Xml-Daten ein.
        /// </summary>
        /// <returns></returns>
        private List<string> ReadOIXData()
        {
            List<string> elementStylesList = new List<string>();
            // Splitting and trimming turn " A, B " into "A" and "B"; an empty parameter yields one
            // empty string, which only matches an empty style attribute.
            foreach (string item in Configuration.XPathSelectElement("Parameters/ElementStyles").Value.Split(','))
            {
                elementStylesList.Add(item.Trim());
            }

            return elementStylesList;
        }

        //--------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Bestimmt wie viele Objekte einer definierten Elementkategorie im Zuständigkeitsgebiet befinden.
        /// </summary>
        /// <param name="elementTypeValue">Elementart</param>
        /// <param name="elementStylesList">Zu zählende Elementart(en)</param>
        /// <returns></returns>
        private void CountElements(string elementTypeValue, List<string> elementStylesList)
        {

            //Initialisieren der Zählung
            int elementCount = 0;

            // This query is deferred, so Count() and the foreach below each scan the document
            // lines again.
            IEnumerable<Command> elementsContent = GrafbatDocument.Lines.OfType<Command>().Where(c => c.Name == elementTypeValue);

            //Durchzählung aller Poitobjekte/Linien/Texte und Objekte nach deren Style
            Algorithm.ProtocolData[ProtocolIndex].CheckedElements = elementsContent.Count();
            foreach (Command elementContent in elementsContent)
            {
                // Signification is overwritten on every match, so after the loop it holds the name
                // and number of the last counted-type element that has a number, for example
                // "PK12".
                if (elementContent.ElementNumber != null && elementContent.ElementNumber.Internal.Length != 0)
                {
                    Signification = elementContent.Name + elementContent.ElementNumber.Internal;
                }
                switch (elementTypeValue)
                {
                    case "PK":
                        // Each list entry is tested separately, so a style listed twice counts a
                        // matching element twice.
                        foreach (string stylePK in elementStylesList)
                        {
                            // The attribute text is compared untrimmed, while the list entries
                            // were trimmed, so surrounding spaces in the document prevent a match.
                            if (elementContent.Attributes.ElementAtOrDefault(1)?.Text == stylePK)
                            {
                                elementCount++;
                            }
                        }
                        break;
                    case "LI":
                        foreach (string styleLI in elementStylesList)
                        {
                            //Im Linienobjekt steht der Style an der Stelle 2
                            if (elementContent.Attributes.ElementAtOrDefault(2)?.Text == styleLI)
                            {
                                elementCount++;
                            }
                        }
                        break;
                    case "TE":
                        foreach (string styleTE in elementStylesList)
                        {
                            if (elementContent.Attributes.ElementAtOrDefault(1)?.Text == styleTE)
                            {
                                elementCount++;
                            }
                        }
                        break;
                    case "OO":
                        foreach (string styleOO in elementStylesList)
                        {
                            //Im Sachdatenkommando steht der Style an der Stelle 1
                            if (elementContent.Attributes.ElementAtOrDefault(1)?.Text == styleOO)
                            {
                                elementCount++;
                            }
                        }
                        break;
                }
            }

            //Erstellung der Ausgabe
            ProtocolMessage = Message;
            // Message is a template; {ElementCount} becomes the count and {ElementType} the
            // command name, so "Point" appears as "PK".
            ProtocolMessage = ProtocolMessage.Replace("{ElementCount}", elementCount.ToString());
            ProtocolMessage = ProtocolMessage.Replace("{ElementType}", elementTypeValue);

            // Every run adds one successful message, whatever the count, including zero.
            Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry
            {
                Success = true,
                Message = ProtocolMessage
            });
        }

    }
}
