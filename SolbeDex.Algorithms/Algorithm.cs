using GalvoLio.DotNet.Common;
using SolbeDex.Grafbat;
using System;
using System.Globalization;
using System.Xml.Linq;
using System.Collections.Generic;
using SolbeDex.HTMLgenerator;

namespace SolbeDex.Algorithms
{
    /// <summary>
    /// Basis für alle Algorithmen
    /// </summary>
    abstract public class Algorithm
    {
        public Algorithm(XElement configuration, Document grafbatDocument, IProgress<ProtocolEntry> protocol)
        {
            Configuration = configuration;
            GrafbatDocument = grafbatDocument;
            Protocol = protocol;
        }

        /// <summary>
        /// Der Trenner, mit dem die Signification aus den verschiedenen Teilen zusammengesetzt wird
        /// </summary>
        public const char Delimiter = ',';

        /// <summary>
        /// Zahlen aus Grafbat-Datei und Konfiguration werden mit "," statt "." gelesen, und zwar
        /// unabhängig von der Kultur des Rechners mit dem Komma als Dezimaltrenner.
        /// </summary>
        protected static readonly CultureInfo NumberCulture = CultureInfo.GetCultureInfo("de-DE");

        /// <summary>
        /// Die gesamte Konfiguration des Algorithmus, wie sie auch im gesamten Konfigurationsdokument gespeichert ist. 
        /// Zurzeit wird nur der Text zwischen &lt;Algorithms&gt; und &lt;/Algorithms&gt; geliefert.
        /// </summary>
        public XElement Configuration { get; }

        /// <summary>
        /// Das Dokument der Grafbat-Datei.
        /// </summary>
        public Document GrafbatDocument { get; }

        /// <summary>
        /// Die Lade- und Parseinformationen der Grafbat-Datei
        /// </summary>
        public IProgress<ProtocolEntry> Protocol { get; set; }

        /// <summary>
        /// Methode, die überschrieben wird, in der die eigentliche Prüfung ausgeführt wird.
        /// </summary>
        abstract public void Run();

        /// <summary>
        /// Name des Algorithmus im Konfigurationsdokument im Attribut "Name".
        /// Der Name muss eindeutig sein, wird aber hier zurzeit noch nicht überprüft.
        /// Wenn der Name nicht angegeben wird, ist der Name "Unbenannt".
        /// </summary>
        public string Name
        {
            get
            {
                string myName = "";
                // Compares names exactly, so a differently cased attribute is ignored; an empty
                // value also falls back to "Unbenannt".
                foreach (XAttribute attribute in Configuration.Attributes())
                {
                    if (attribute.Name == "Name")
                        myName = attribute.Value;
                }
                if (myName == "")
                    myName = "Unbenannt";
                return myName;
            }
        }

        /// <summary>
        /// ErrorLevel im Konfigurationsdokument im Attribut "ErrorLevel"
        /// auf "Error" oder "Warning" setzen.
        /// "Error" ist der default-Wert
        /// </summary>
        public Category ErrorLevel
        {
            get
            {
                Category errorLevel = Category.Error;
                foreach (XAttribute attribute in Configuration.Attributes())
                {
                    // Only the exact value "Warning" lowers the level; any other value or casing
                    // stays Error.
                    if (attribute.Name == "ErrorLevel" && attribute.Value == "Warning")
                        errorLevel = Category.Warning;
                }
                return errorLevel;
            }
        }

        /// <summary>
        /// Static and shared by every algorithm instance, so commands from all rules collect here
        /// until some other code clears the list.
        /// </summary>
        public static List<string> STPCommands = new List<string>();

        /// <summary>
        /// Builds one editor command that searches for the element named by Signification and shows
        /// ProtocolMessage there. Signification must hold a two-letter prefix followed by a decimal
        /// number, e.g. "TE255" gives "ID=30000FF"; a shorter or non-numeric value makes Substring
        /// or Convert.ToInt32 throw.
        /// </summary>
        public void MakeSTP(Category category)
        {
            string prefix = Signification.Substring(0, 2);
            int id = Convert.ToInt32(Signification.Substring(2, Signification.Length - 2));


            // Upper-case hex, left-padded with zeros to at least six digits; 65537 becomes
            // "010001", and larger ids are not cut to six.
            string idAsHex = String.Format("{0:x}", id).ToUpper().PadLeft(6, '0');
            string stpString = "ID=";
            // An unknown prefix adds no type digit, so the search key is then "ID=" followed
            // directly by the hex id.
            switch (prefix)
            {
                case "PK":
                    stpString += "1";
                    break;

                case "LI":
                    stpString += "2";
                    break;

                case "TE":
                    stpString += "3";
                    break;

                case "OO":
                    stpString += "A";
                    break;
            }
            stpString += idAsHex;

            string MessageTyp;

            if (category == Category.Error)
            {
                MessageTyp = "F: ";
            }
            else
                MessageTyp = "W: ";

            // ProtocolMessage is inserted between quotes as it stands, so a quote inside it ends
            // the text argument early.
            string stpCommand = "CmdKeySearch \"" + stpString + "\" RET CmdShowTxt \"" + MessageTyp + ProtocolMessage + "\" RET";
            STPCommands.Add(stpCommand);
        }

        /// <summary>
        /// Anzahl Fehler in einem Protokollabschnitt
        /// </summary>
        public ulong MyErrorCounter { get; set; }


        /// <summary>
        /// Static like STPCommands, so entries from all algorithms accumulate in one list.
        /// </summary>
        public static List<CarriedOutAlgorithm> ProtocolData = new List<CarriedOutAlgorithm>();

        /// <summary>
        /// Bei εbb97 wird der Signification TExxxxxx sein. 
        /// TE oder PK oder LI oder eine Objektklasse OOxxxxx z.B. OO65537
        /// </summary>
        public string Signification { get; set; }

        /// <summary>
        /// Bei εbb97 wird das Template mit seinem Namen in geschweiften Klammmern sein. 
        /// </summary>
        public string ProtocolMessage { get; set; }

        /// <summary>
        /// Schlussmeldung des Algorithmus bei Fehlern.
        /// </summary>
        public string EndErrorMessage { get; set; }

        /// <summary>
        /// Beim Abschalten wird die Schlussmeldung des Algorithmus protokolliert.
        /// </summary>
        public string EndMessage { get; set; }




        /// <summary>
        /// eine einzelne Prüfung wird abgeschlossen und das Abschlussspotokoll wir aufgerufen
        /// </summary>
        public void CheckEndMessage()
        {
            // The null check lets algorithms run without a log.
            Protocol?.Report(new ProtocolEntry { Level = ProtocolLevel.Information, Message = EndMessage });
        }
        public int ProtocolIndex { get; set; }



    }
}
