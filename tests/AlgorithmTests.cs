/*
 * Runs the SolbeDex audit and statistic algorithms end to end. Each test builds one algorithm from
 * its element of Beispiel.oix, gives it either Beispiel.out or a few Grafbat lines written inline,
 * and runs it. It then checks three things: the one CarriedOutAlgorithm left in
 * Algorithm.ProtocolData, the command strings added to Algorithm.STPCommands, and the protocol
 * entries caught by a Recorder. Both lists are static and the culture is set per thread, so the
 * constructor resets them before every test, and the assembly turns off parallel runs so tests
 * cannot mix their entries. A few tests call members directly instead: MakeSTP, the Name and
 * ErrorLevel defaults, the ETRS89 distances and Graph.isEulerian.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using GalvoLio.DotNet.Common;
using SolbeDex.Algorithms;
using SolbeDex.Algorithms.Audit;
using SolbeDex.Algorithms.Helper;
using SolbeDex.Algorithms.Statistic;
using SolbeDex.Grafbat;
using SolbeDex.HTMLgenerator;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs each algorithm over the example's Grafbat file with its element of the example's
    /// configuration, as SolbeDexExample does.
    /// </summary>
    public class AlgorithmTests
    {
        /// <summary>
        /// Protocol entries in the order they were reported; index 0 is always the start entry, so
        /// tests read the first verdict-related entry at index 1.
        /// </summary>
        private readonly List<ProtocolEntry> protocol = new List<ProtocolEntry>();
        /// <summary>
        /// The algorithm of the last Run, kept so that a test can read MyErrorCounter after the
        /// run.
        /// </summary>
        private Algorithm algorithm;

        /// <summary>
        /// xUnit makes a new instance for every test, so this runs before each one. de-DE is the
        /// culture the expected texts are written for (40,01 below). The static lists are emptied
        /// because runs only ever add to them, and Run needs ProtocolData to hold exactly one entry
        /// afterwards.
        /// </summary>
        public AlgorithmTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            Algorithm.ProtocolData.Clear();
            Algorithm.STPCommands.Clear();
        }

        /// <summary>
        /// Adds each entry at once on the reporting thread. Progress&lt;T&gt; would post through
        /// the synchronization context, so its entries could arrive after Run has returned.
        /// </summary>
        private class Recorder : IProgress<ProtocolEntry>
        {
            private readonly List<ProtocolEntry> entries;

            public Recorder(List<ProtocolEntry> entries)
            {
                this.entries = entries;
            }

            public void Report(ProtocolEntry value)
            {
                this.entries.Add(value);
            }
        }

        /// <summary>
        /// The algorithm's element of the example's configuration, with the given pairs of
        /// parameter name and value set.
        /// </summary>
        private static XElement Configuration(string algorithmName, params string[] parameterValues)
        {
            // The example file is loaded again on every call, so changes made here never carry
            // into another test; Single needs exactly one element of that name in the whole file.
            XElement configuration = XDocument.Load("Beispiel.oix").Descendants(algorithmName).Single();
            // parameterValues alternates name and value, so its length must be even. Each named
            // parameter must already exist under Parameters, or Element gives null and the
            // assignment throws.
            for (int i = 0; i < parameterValues.Length; i += 2)
            {
                configuration.Element("Parameters").Element(parameterValues[i]).Value = parameterValues[i + 1];
            }
            return configuration;
        }

        /// <summary>
        /// Uses the whole example Grafbat file with the configuration left as it is.
        /// </summary>
        private CarriedOutAlgorithm Run(string algorithmName)
        {
            return this.Run(Configuration(algorithmName), GrafbatFile.Load("Beispiel.out"));
        }

        private CarriedOutAlgorithm Run(XElement configuration, params string[] grafbatLines)
        {
            // The lines are joined with CRLF and one more CRLF is appended, so the last line ends
            // like all the others.
            return this.Run(configuration, GrafbatFile.Parse(string.Join("\r\n", grafbatLines) + "\r\n"));
        }

        private CarriedOutAlgorithm Run(XElement configuration, Document document)
        {
            Recorder recorder = new Recorder(this.protocol);
            // The class is chosen by the configuration element's local name; Single throws when
            // the algorithm assembly has no type or several types of that name.
            Type type = typeof(Algorithm).Assembly.GetTypes().Single(t => t.Name == configuration.Name.LocalName);
            // AggregatedObjectLength takes a fourth constructor argument (100 here), so it is
            // built directly; every other algorithm is made through Activator from configuration,
            // document and recorder alone.
            this.algorithm = type == typeof(AggregatedObjectLength)
                ? new AggregatedObjectLength(configuration, document, recorder, 100)
                : (Algorithm)Activator.CreateInstance(type, configuration, document, recorder);
            this.algorithm.Run();
            // A run must add exactly one CarriedOutAlgorithm; Single throws on none or on more, so
            // every test that calls Run also checks this.
            return Algorithm.ProtocolData.Single();
        }

        private static bool[] Successes(CarriedOutAlgorithm result)
        {
            return result.Messages.Select(m => m.Success).ToArray();
        }

        /// <summary>
        /// The command string a failed check is expected to add, with the error prefix F:; warnings
        /// carry W: instead, as AttributeOnElementExists shows.
        /// </summary>
        private static string Stp(string searchKey, string message)
        {
            return "CmdKeySearch \"ID=" + searchKey + "\" RET CmdShowTxt \"F: " + message + "\" RET";
        }

        [Fact]
        public void AttributeOnElement_ReportsStartErrorAndEnd()
        {
            CarriedOutAlgorithm result = this.Run("AttributeOnElement");

            // Two failures lie between a passing first and last message, matching the error
            // counter of 2 and the two STP commands.
            Assert.Equal(new[] { true, false, false, true }, Successes(result));
            Assert.Equal(2UL, this.algorithm.MyErrorCounter);
            Assert.Equal(new[] { Stp("1000002", "PK2 hat keine gültige Höhe."), Stp("1000003", "PK3 hat keine gültige Höhe.") }, Algorithm.STPCommands);
            // Each entry is the level, then tab-separated fields; the middle one sums the failures
            // as 2 Fehler at level Error.
            Assert.Equal(new[]
            {
                "Information: 10.509.009\tAttributeOnElement\tACK\tStart der Prüfung\t",
                "Error: 10.509.009\tAttributeOnElement\tERR\t2 Fehler\t",
                "Information: 10.509.009\tAttributeOnElement\tACK\tEnde der Prüfung\t",
            }, this.protocol.Select(e => e.Level + ": " + e.Message));
        }

        [Fact]
        public void AttributeOnElement_ChecksReferencedValueOnlyWhereItsRecordExists()
        {
            // PK1's Hoehe of 12 has no HKT record and yields no message at all. PK2's Hoehe of 13
            // matches the HKT record 13, so the only message is PK2's valid one.
            CarriedOutAlgorithm result = this.Run(Configuration("AttributeOnElement"),
                "FTable: WL,1,E,Hoehe[#HK]", "FTable: HKT,HK,E,Wert[ku]", "FInfo: HKT,13,Wert:5",
                "PK1: 1,GP,0,0,0", "  FInfo: WL,1,Hoehe:12", "PK2: 2,GP,0,0,0", "  FInfo: WL,2,Hoehe:13");

            Assert.Equal(new[] { "PK2 hat eine gültige Höhe." }, result.Messages.Select(m => m.Message));
        }

        [Theory]
        [InlineData("AttributeOnElement")]
        [InlineData("AttributeOnElementExists")]
        [InlineData("TableOnElement")]
        public void ElementChecks_PassOverUnnumberedElementAndEndBlockAtComment(string algorithmName)
        {
            // The unnumbered PK gets no verdict, and the comment line closes PK1's block, so
            // exactly one verdict comes out: PK1's, which fails.
            CarriedOutAlgorithm result = this.Run(Configuration(algorithmName), "PK: 0,GP,0,0,0", "PK1: 1,GP,0,0,0", "* Kommentar");

            Assert.Equal(new[] { false }, Successes(result));
        }

        [Theory]
        [InlineData("CoordinateInRange", 1, "PK11 liegt außerhalb des Gebiets.")]
        [InlineData("LineHasMinLength", 1, "LI10 ist lang genug.")]
        [InlineData("AggregatedObjectLength", 0, "1 Flurstücke mit zusammen 40.01 m Grenzlänge")]
        public void Numbers_AreReadWithDecimalCommaWhateverTheCulture(string algorithmName, int violations, string lastMessage)
        {
            // Input numbers must still be read with a decimal comma under en-US. Output does
            // follow the culture: the same length prints as 40.01 here but as 40,01 in
            // AggregatedObjectLength_SumsLinesOfObjectsAboveTheLength.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            CarriedOutAlgorithm result = this.Run(algorithmName);

            Assert.Equal(violations, Algorithm.STPCommands.Count);
            Assert.Equal(lastMessage, result.Messages.Last().Message);
        }

        [Theory]
        [InlineData("AttributeOnElement", "ElementStyles", "GP, BP")]
        [InlineData("AttributeOnElementExists", "ElementStyles", "GP, BP")]
        [InlineData("ObjectIsPolygon", "ObjectStyles", "Flur, Strasse")]
        [InlineData("ObjectIsPolyline", "ObjectStyles", "Strasse, Flur")]
        public void CheckedElements_CountsTheElementsOfEveryStyle(string algorithmName, string parameter, string styles)
        {
            // There are two points (GP, BP) and two objects (Flur, Strasse). Each check counts
            // only the two elements of its own kind, one for each listed style, and never the
            // other two.
            CarriedOutAlgorithm result = this.Run(Configuration(algorithmName, parameter, styles),
                "PK1: 1,GP,0,0,0", "PK2: 2,BP,0,0,0", "OO1: A,Flur", "OO2: B,Strasse");

            Assert.Equal(2, result.CheckedElements);
        }

        [Fact]
        public void AttributeOnElementExists_WarnsOnPointWithoutAttributes()
        {
            CarriedOutAlgorithm result = this.Run("AttributeOnElementExists");

            Assert.Equal(4, result.CheckedElements);
            Assert.Equal(new[] { false }, Successes(result));
            // A check configured at warning level reports a failure as Category.Warning, writes W:
            // into the command and logs its entry at ProtocolLevel.Warning.
            Assert.Equal(Category.Warning, result.ErrorLevel);
            Assert.Equal(new[] { "CmdKeySearch \"ID=1000003\" RET CmdShowTxt \"W: PK3 hat keine Sachdaten.\" RET" }, Algorithm.STPCommands);
            Assert.Equal(ProtocolLevel.Warning, this.protocol[1].Level);
        }

        [Fact]
        public void CoordinateInRange_FailsPointOutsideTheBox()
        {
            CarriedOutAlgorithm result = this.Run("CoordinateInRange");

            Assert.Equal(5, result.CheckedElements);
            Assert.Equal(new[] { true, true, true, true, false }, Successes(result));
            // PK11 gives the key 100000B: the prefix 1 for PK, then 11 as six hex digits, 00000B.
            Assert.Equal(new[] { Stp("100000B", "PK11 liegt außerhalb des Gebiets.") }, Algorithm.STPCommands);
        }

        [Fact]
        public void ElementHasStyle_FailsLineOfOtherStyle()
        {
            CarriedOutAlgorithm result = this.Run("ElementHasStyle");

            // Ten verdicts, only the fifth failing: LI5, key 2000005 (prefix 2 for LI).
            Assert.Equal(new[] { true, true, true, true, false, true, true, true, true, true }, Successes(result));
            Assert.Equal(1UL, this.algorithm.MyErrorCounter);
            Assert.Equal(new[] { Stp("2000005", "Linienart Zaun ist nicht erlaubt.") }, Algorithm.STPCommands);
        }

        [Fact]
        public void ElementOnObject_FailsObjectWithoutMandatoryPoint()
        {
            CarriedOutAlgorithm result = this.Run("ElementOnObject");

            Assert.Equal(new[] { "OO10 ist vollständig.", "OO11 ist unvollständig." }, result.Messages.Select(m => m.Message));
            Assert.Equal(new[] { true, false }, Successes(result));
            // OO11 gives the key A00000B: the prefix A for OO, then 11 in hex.
            Assert.Equal(new[] { Stp("A00000B", "OO11 ist unvollständig.") }, Algorithm.STPCommands);
        }

        [Fact]
        public void LabelCountOnElementInRange_FailsPointsWithoutLabel()
        {
            CarriedOutAlgorithm result = this.Run("LabelCountOnElementInRange");

            Assert.Equal(new[] { true, false, false, false }, Successes(result));
            Assert.Equal(3UL, this.algorithm.MyErrorCounter);
            // Only the first of the three commands is compared; it belongs to PK2, the first
            // failing point.
            Assert.Equal(Stp("1000002", "PK2 ist nicht genau einmal beschriftet."), Algorithm.STPCommands[0]);
        }

        [Fact]
        public void LineCountOnPointInRange_FailsPointsWithForeignLine()
        {
            CarriedOutAlgorithm result = this.Run("LineCountOnPointInRange");

            // PK1 and PK3 fail and PK2 and PK4 pass, giving one command each for PK1 and PK3.
            Assert.Equal(new[] { false, true, false, true }, Successes(result));
            Assert.Equal(new[] { Stp("1000001", "An PK1 enden nicht genau zwei Grenzen."), Stp("1000003", "An PK3 enden nicht genau zwei Grenzen.") }, Algorithm.STPCommands);
        }

        [Fact]
        public void LineHasMinLength_FailsShortLine()
        {
            CarriedOutAlgorithm result = this.Run("LineHasMinLength");

            Assert.Equal(new[] { true, true, true, true, false, true }, Successes(result));
            // LI6, the fifth of six verdicts, is the only short line: key 2000006.
            Assert.Equal(new[] { Stp("2000006", "LI6 ist zu kurz.") }, Algorithm.STPCommands);
        }

        [Fact]
        public void LineHasMinLength_ChecksOnlyListedLinesAndFailsLineToPointWithoutCoordinates()
        {
            // LI7 has an empty first end and LI8 is of style Zaun, and neither gets any message.
            // LI9 ends at PK3, which has no coordinates, and is the one verdict: too short.
            CarriedOutAlgorithm result = this.Run(Configuration("LineHasMinLength"),
                "PK1: 1,GP,10,0,0", "PK2: 2,GP,15,0,0", "PK3: 3,GP",
                "LI7: ,PK=1,Grenze", "LI8: PK=1,PK=2,Zaun", "LI9: PK=1,PK=3,Grenze");

            Assert.Equal(new[] { "LI9 ist zu kurz." }, result.Messages.Select(m => m.Message));
            Assert.Equal(new[] { false }, Successes(result));
        }

        [Fact]
        public void ObjectIsPolygon_FailsOpenObject()
        {
            CarriedOutAlgorithm result = this.Run("ObjectIsPolygon");

            Assert.Equal(new[] { true, false }, Successes(result));
            Assert.Equal(new[] { Stp("A00000B", "OO11 ist nicht geschlossen.") }, Algorithm.STPCommands);
        }

        [Fact]
        public void ObjectIsPolyline_FailsPathWithoutEndPointStyle()
        {
            CarriedOutAlgorithm result = this.Run("ObjectIsPolyline");

            Assert.Equal(new[] { true, false }, Successes(result));
            // OO21 gives A000015, since 21 is 15 in hex.
            Assert.Equal(new[] { Stp("A000015", "OO21 ist kein Linienzug zwischen Endpunkten.") }, Algorithm.STPCommands);
        }

        [Fact]
        public void ObjectIsPolyline_FailsPathWithLineOfOtherStyleAfterRequiredLine()
        {
            // LI1 (Weg) joins the two EP points, then LI2 (Zaun) goes on from PK2 to the BP point
            // PK3; the one verdict must be false.
            CarriedOutAlgorithm result = this.Run(Configuration("ObjectIsPolyline"),
                "PK1: 1,EP,0,0,0", "PK2: 2,EP,10,0,0", "PK3: 3,BP,20,0,0",
                "LI1: PK=1,PK=2,Weg", "LI2: PK=2,PK=3,Zaun",
                "OO1: A,Strasse", "  OR1: LI=1,1", "  OR1: LI=2,1");

            Assert.Equal(new[] { false }, Successes(result));
        }

        [Theory]
        [InlineData("ObjectIsPolygon", "Flur", "Grenze", "2")]
        [InlineData("ObjectIsPolyline", "Strasse", "Weg", "1")]
        public void ObjectReferenceWithoutNumber_ContinuesThePreviousObject(string algorithmName, string objectStyle, string lineStyle, string linkType)
        {
            // Only the first OR carries the number 5; the two unnumbered ORs must also count
            // toward OO5, so the three lines form the closed triangle 1-2-3-1 and OO5 gets one
            // passing verdict.
            CarriedOutAlgorithm result = this.Run(Configuration(algorithmName),
                "PK1: 1,EP,0,0,0", "PK2: 2,EP,10,0,0", "PK3: 3,EP,0,10,0",
                "LI1: PK=1,PK=2," + lineStyle, "LI2: PK=2,PK=3," + lineStyle, "LI3: PK=3,PK=1," + lineStyle,
                "OO5: A," + objectStyle, "  OR5: LI=1," + linkType, "  OR: LI=2," + linkType, "  OR: LI=3," + linkType);

            Assert.Equal(new[] { true }, Successes(result));
        }

        [Fact]
        public void ObjectReferencesElement_FailsUnreferencedLine()
        {
            CarriedOutAlgorithm result = this.Run("ObjectReferencesElement");

            // LI10 gives 200000A: the prefix 2, then 10 in hex.
            Assert.Equal(new[] { true, true, true, true, true, false }, Successes(result));
            Assert.Equal(new[] { Stp("200000A", "LI10 gehört zu keinem Objekt.") }, Algorithm.STPCommands);
        }

        [Fact]
        public void ObjectReferencesElement_GivesEachPointOneVerdictWhenNoObjectReferencesPoints()
        {
            // OO1 references only LI1, whose ends are PK1 and PK2, so those two pass and PK3
            // fails. There is exactly one verdict per point even though no OR names a point.
            CarriedOutAlgorithm result = this.Run(Configuration("ObjectReferencesElement", "ElementType", "Point", "ElementStyles", "GP"),
                "PK1: 1,GP,0,0,0", "PK2: 2,GP,10,0,0", "PK3: 3,GP,20,0,0",
                "LI1: PK=1,PK=2,Grenze", "OO1: A,Flur", "  OR1: LI=1,2");

            Assert.Equal(new[] { true, true, false }, Successes(result));
            Assert.Equal(new[] { Stp("1000003", "PK3 gehört zu keinem Objekt.") }, Algorithm.STPCommands);
        }

        [Fact]
        public void PointOnLine_FailsEachEndPointOfOtherStyle()
        {
            CarriedOutAlgorithm result = this.Run("PointOnLine");

            // Twelve verdicts: eight pass, then four fail, and the error counter agrees with the
            // four failures.
            Assert.Equal(Enumerable.Repeat(true, 8).Concat(Enumerable.Repeat(false, 4)), Successes(result));
            Assert.Equal(4UL, this.algorithm.MyErrorCounter);
            Assert.Equal(Stp("2000006", "LI6 (Grenze): PK5 ist ein BP, kein Grenzpunkt."), Algorithm.STPCommands[0]);
        }

        [Fact]
        public void PointOnLine_StartLineNamesTheCheckWhateverTheAttributeOrder()
        {
            XElement configuration = Configuration("PointOnLine");
            // ReplaceAttributes puts ErrorLevel before Name, so the name must be found by its
            // attribute name, not by its position.
            configuration.ReplaceAttributes(new XAttribute("ErrorLevel", "Warning"), new XAttribute("Name", "Grenzpunkte"));

            this.Run(configuration, "PK1: 1,GP,0,0,0");

            // Entry 0 is the start entry, which must name the check in quotes.
            Assert.Contains("\"Grenzpunkte\"", this.protocol[0].Message);
        }

        [Fact]
        public void TableOnElement_FailsPointWithoutMandatoryTable()
        {
            CarriedOutAlgorithm result = this.Run("TableOnElement");

            Assert.Equal(new[] { true, true, false, true }, Successes(result));
            Assert.Equal(new[] { Stp("1000003", "PK3 fehlt die Tabelle WL.") }, Algorithm.STPCommands);
        }

        [Fact]
        public void TableOnElement_RemovesEveryAllowedTable()
        {
            // PK1 has one NUTZ record and two FLZ records (2 and 3). All three must count as
            // allowed for its single verdict to pass.
            CarriedOutAlgorithm result = this.Run(Configuration("TableOnElement", "Mandatory", "FLZ", "Optional", "NUTZ"),
                "FTable: NUTZ,1,E,Art:N", "FTable: FLZ,2,E,Art:N",
                "PK1: 1,GP,0,0,0", "  FInfo: NUTZ,1,Art:1", "  FInfo: FLZ,2,Art:1", "  FInfo: FLZ,3,Art:2");

            Assert.Equal(new[] { true }, Successes(result));
        }

        [Fact]
        public void TextIsLabel_FailsTextWithoutReference()
        {
            CarriedOutAlgorithm result = this.Run("TextIsLabel");

            Assert.Equal(new[] { true, false }, Successes(result));
            // TE21 gives 3000015: the prefix 3 for TE, then 21 as hex 15.
            Assert.Equal(new[] { Stp("3000015", "TE21 beschriftet kein Element.") }, Algorithm.STPCommands);
        }

        [Fact]
        public void ElementCount_CountsElementsOfTheStyles()
        {
            CarriedOutAlgorithm result = this.Run("ElementCount");

            // Statistics report under AlgorithmType.Statistic, give a single summary message and
            // add no STP commands.
            Assert.Equal(AlgorithmType.Statistic, result.Identifier);
            Assert.Equal("4 Elemente vom Typ PK", result.Messages.Single().Message);
            Assert.Empty(Algorithm.STPCommands);
        }

        [Fact]
        public void AggregatedObjectLength_SumsLinesOfObjectsAboveTheLength()
        {
            CarriedOutAlgorithm result = this.Run("AggregatedObjectLength");

            // Two objects are examined, but the sum names only one, with 40,01 m, written with the
            // decimal comma of de-DE.
            Assert.Equal(2, result.CheckedElements);
            Assert.Equal("1 Flurstücke mit zusammen 40,01 m Grenzlänge", result.Messages.Single().Message);
        }

        [Fact]
        public void AggregatedObjectLength_DropsObjectWithMissingLineOrPoint()
        {
            // OO1 references LI5, which does not exist, and OO2 references LI2, whose end PK9 does
            // not exist. Both objects are dropped, although each also references the 30 m line
            // LI1, so the sum is 0 objects and 0 m.
            CarriedOutAlgorithm result = this.Run(Configuration("AggregatedObjectLength"),
                "PK: 0,GP,0,0,0", "PK1: 1,GP,0,0,0", "PK2: 2,GP,30,0,0", "LI1: PK=1,PK=2,Grenze", "LI2: PK=1,PK=9,Grenze",
                "OO1: A,Flur", "  OR1: LI=1,2", "  OR1: LI=5,2", "OO2: B,Flur", "  OR2: LI=1,2", "  OR2: LI=2,2");

            Assert.Equal("0 Flurstücke mit zusammen 0 m Grenzlänge", result.Messages.Single().Message);
        }

        [Fact]
        public void MakeSTP_BuildsSearchKeyFromPrefixAndHexNumber()
        {
            // Built with no document or recorder and never run, so only STPCommands fills and
            // ProtocolData stays empty.
            Algorithm algorithm = new TextIsLabel(Configuration("TextIsLabel"), null, null) { ProtocolMessage = "Meldung" };
            // The expected keys trace as follows: PK1 gives 1 and 000001, LI255 gives 2 and
            // 0000FF, TE65537 gives 3 and 010001, and OO16777216 gives A and 1000000, seven hex
            // digits with nothing cut off. XY10, with an unknown prefix, gives 0 and 00000A.
            foreach (string signification in new[] { "PK1", "LI255", "TE65537", "OO16777216", "XY10" })
            {
                algorithm.Signification = signification;
                algorithm.MakeSTP(Category.Error);
            }
            // Reuses the last signification, XY10, so the only change in the last command is the
            // prefix W: for the warning.
            algorithm.MakeSTP(Category.Warning);

            Assert.Equal(new[]
            {
                "CmdKeySearch \"ID=1000001\" RET CmdShowTxt \"F: Meldung\" RET",
                "CmdKeySearch \"ID=20000FF\" RET CmdShowTxt \"F: Meldung\" RET",
                "CmdKeySearch \"ID=3010001\" RET CmdShowTxt \"F: Meldung\" RET",
                "CmdKeySearch \"ID=A1000000\" RET CmdShowTxt \"F: Meldung\" RET",
                "CmdKeySearch \"ID=00000A\" RET CmdShowTxt \"F: Meldung\" RET",
                "CmdKeySearch \"ID=00000A\" RET CmdShowTxt \"W: Meldung\" RET",
            }, Algorithm.STPCommands);
        }

        [Fact]
        public void NameAndErrorLevel_FallBackToUnbenanntAndError()
        {
            Assert.Equal("Unbenannt", new TextIsLabel(new XElement("TextIsLabel"), null, null).Name);
            Assert.Equal("Punkte", new TextIsLabel(new XElement("TextIsLabel", new XAttribute("Name", "Punkte")), null, null).Name);

            // Lower-case warning falls back to Error, so ErrorLevel is matched with case.
            Assert.Equal(Category.Error, new TextIsLabel(new XElement("TextIsLabel", new XAttribute("ErrorLevel", "warning")), null, null).ErrorLevel);
            Assert.Equal(Category.Warning, new TextIsLabel(new XElement("TextIsLabel", new XAttribute("ErrorLevel", "Warning")), null, null).ErrorLevel);
        }

        /// <summary>
        /// With R = 6378 km, a value of 637.8 m is R/10000, which gives the factor 1.0001 in the
        /// first expected value. The second expects √(1000² + 100²) ≈ 1004.988, to three places.
        /// </summary>
        [Fact]
        public void ETRS89_ReducesDistancesToTheMeanPlane()
        {
            // 100 km off the central meridian the scale is 0.9996 · (1 + 100² / (2 · 6378²)); the
            // height stretches the distance by (R + h) / R.
            Assert.Equal(1000 / (0.9996 * (1 + 10000 / (2 * 6378.0 * 6378.0))) * 1.0001, ETRS89.GetLocalDistance2D(6378000, 1000, 600, 637.8), 6);

            // A height difference adds to the plane distance in quadrature.
            Assert.Equal(Math.Sqrt(1000 * 1000 + 100 * 100), ETRS89.GetLocalDistance3D(1000, 6378000, 50, 0, 100), 3);
        }

        [Fact]
        public void Graph_TellsCircuitPathAndNeither()
        {
            // Connected, with every vertex of even degree 2, so an Euler circuit exists and the
            // result is 2.
            Graph triangle = new Graph(3);
            triangle.addEdge(0, 1);
            triangle.addEdge(1, 2);
            triangle.addEdge(2, 0);
            Assert.Equal(2, triangle.isEulerian());

            // Exactly two odd-degree vertices, 0 and 2, so there is an Euler path but no circuit:
            // 1.
            Graph path = new Graph(3);
            path.addEdge(0, 1);
            path.addEdge(1, 2);
            Assert.Equal(1, path.isEulerian());

            // Two separate edges: four odd vertices and two pieces, so neither exists: 0.
            Graph split = new Graph(4);
            split.addEdge(0, 1);
            split.addEdge(2, 3);
            Assert.Equal(0, split.isEulerian());

            // The centre has degree 3 and each leaf degree 1, so four vertices are odd: 0.
            Graph star = new Graph(4);
            star.addEdge(0, 1);
            star.addEdge(0, 2);
            star.addEdge(0, 3);
            Assert.Equal(0, star.isEulerian());
        }
    }
}
