using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using GalvoLio.DotNet.Common;
using SolbeDex.Algorithms;
using SolbeDex.Algorithms.Statistic;
using SolbeDex.Grafbat;
using SolbeDex.HTMLgenerator;

namespace SolbeDexExample
{
    /// <summary>
    /// Writes each protocol line as soon as an algorithm reports it.
    /// </summary>
    class ConsoleProtocol : IProgress<ProtocolEntry>
    {
        public void Report(ProtocolEntry value)
        {
            Console.WriteLine("{0}: {1}", value.Level, value.Message);
        }
    }

    static class Program
    {
        /// <summary>
        /// Prüft eine Grafbat-Datei mit den Algorithmen der Konfigurationsdatei und gibt das
        /// Protokoll und die STP-Befehle aus.
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Aufruf: SolbeDexExample <Grafbat-Datei> <Konfigurationsdatei> [ellipsoidische Höhe]");
                return 1;
            }

            // The protocol writes numbers such as lengths with the German decimal comma.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            int ellipsHeight = args.Length > 2 ? int.Parse(args[2]) : 0;

            Document document = GrafbatFile.Load(args[0]);
            ConsoleProtocol protocol = new ConsoleProtocol();

            // Each element under Algorithms configures one check and is named by its algorithm's class.
            foreach (XElement configuration in XDocument.Load(args[1]).Descendants("Algorithms").Elements())
            {
                Type type = typeof(Algorithm).Assembly.GetTypes().Single(t => t.Name == configuration.Name.LocalName && t.IsSubclassOf(typeof(Algorithm)));
                Algorithm algorithm = type == typeof(AggregatedObjectLength)
                    ? new AggregatedObjectLength(configuration, document, protocol, ellipsHeight)
                    : (Algorithm)Activator.CreateInstance(type, configuration, document, protocol);
                algorithm.Run();
            }

            foreach (CarriedOutAlgorithm carriedOut in Algorithm.ProtocolData)
            {
                Console.WriteLine();
                Console.WriteLine("{0} ({1}, {2}, {3}): {4} geprüfte Elemente", carriedOut.Name, carriedOut.Algorithm, carriedOut.Identifier, carriedOut.ErrorLevel, carriedOut.CheckedElements);
                foreach (MessageEntry message in carriedOut.Messages)
                {
                    Console.WriteLine("  {0} {1}", message.Success ? "[OK]    " : "[FEHLER]", message.Message);
                }
            }

            Console.WriteLine();
            Console.WriteLine("STP-Befehle:");
            foreach (string command in Algorithm.STPCommands)
            {
                Console.WriteLine("  " + command);
            }
            return 0;
        }
    }
}
