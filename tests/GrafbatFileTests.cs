/*
 * Checks that GrafbatFile.Parse and GrafbatFile.Load turn Grafbat text into a Document whose Lines
 * hold Comment, Command and TXCommand objects, and that Parse throws when a line cannot be
 * recognised.
 */
using System;
using System.Linq;
using SolbeDex.Grafbat;
using SolbeDex.Grafbat.Version9.DataTypeDefinitions.Dokumente;
using Xunit;

namespace Tests
{
    public class GrafbatFileTests
    {
        [Fact]
        public void Parse_ReadsCommentsCommandsElementNumbersAndTexts()
        {
            // The sample has eight physical lines but seven logical ones, because the last FInfo
            // value is quoted across a line break.
            Document document = GrafbatFile.Parse(
                "* Kommentar\r\n" +
                "Typ: SKI,100\r\n" +
                "PK12,AB,3: 12,GP,\"4,5\"\r\n" +
                "  FInfo: WL,1,Hoehe:12\r\n" +
                "  TX22: Flurstück 10, Gemarkung\r\n" +
                "  FInfo: WL,2,\"Bem:a,b\r\nc\"\r\n" +
                "RA: 20,ab100r.bmp,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,61,n\r\n");

            Assert.Equal(7, document.Lines.Length);
            // The leading space after the asterisk stays in the text, so only the marker character
            // itself is removed.
            Assert.Equal(" Kommentar", ((Comment)document.Lines[0]).Text);

            Command typ = (Command)document.Lines[1];
            Assert.Equal("Typ", typ.Name);
            // A command name with no digits after it yields a null ElementNumber, not an empty
            // one.
            Assert.Null(typ.ElementNumber);
            Assert.Equal(new[] { "SKI", "100" }, typ.Attributes.Select(a => a.Text));

            Command point = (Command)document.Lines[2];
            Assert.Equal("PK", point.Name);
            // "PK12,AB,3" splits into the name PK and the element number parts Internal, External
            // and Actuality, in that order.
            Assert.Equal(new[] { "12", "AB", "3" }, new[] { point.ElementNumber.Internal, point.ElementNumber.External, point.ElementNumber.Actuality });
            // The quotes keep the comma in "4,5" inside one attribute, and the quote characters
            // are dropped.
            Assert.Equal(new[] { "12", "GP", "4,5" }, point.Attributes.Select(a => a.Text));

            Command info = (Command)document.Lines[3];
            Assert.Equal("FInfo", info.Name);
            Assert.Equal(new[] { "WL", "1", "Hoehe:12" }, info.Attributes.Select(a => a.Text));

            // TX lines get their own type, and everything after the colon, commas included,
            // becomes a single attribute.
            TXCommand text = Assert.IsType<TXCommand>(document.Lines[4]);
            Assert.Equal("22", text.ElementNumber.Internal);
            Assert.Equal("Flurstück 10, Gemarkung", text.Attributes.Single().Text);

            // A quoted value broken across two lines is joined and stays one value.
            Assert.Equal(new[] { "WL", "2", "Bem:a,bc" }, ((Command)document.Lines[5]).Attributes.Select(a => a.Text));
            // Attributes can be addressed by position through the RA.Attributes enum instead of a
            // bare index.
            Assert.Equal("ab100r.bmp", ((Command)document.Lines[6]).Attributes[(int)RA.Attributes.FName].Text);
        }

        [Fact]
        public void Load_ReadsWindows1252()
        {
            // Beispiel.out must be in the test working directory, and the ü in the expected text
            // matches only if its bytes are read as Windows-1252.
            Document document = GrafbatFile.Load("Beispiel.out");

            Command parcel = document.Lines.OfType<Command>().First(c => c.Name == "OO");
            Assert.Equal("Flurstück 10", parcel.Attributes[0].Text);
        }

        [Fact]
        public void Parse_ThrowsWhenLinesAreLost()
        {
            // Only the middle of the three lines is unreadable, yet the whole parse fails, and the
            // message gives the total line count, 3.
            Exception exception = Assert.Throws<Exception>(() => GrafbatFile.Parse("PK1: 1,GP\r\n???\r\nPK2: 2,GP\r\n"));

            Assert.Equal("Die Grafbat-Datei konnte nicht vollständig gelesen werden: nicht alle 3 Zeilen wurden erkannt.", exception.Message);
        }
    }
}
