/*
 * Builds a Sprache grammar that turns line-oriented text into a Document of Line objects.
 * Character parsers combine into attribute parsers, and those combine into several command shapes.
 * Line tries the shapes in a fixed order, and Document joins lines separated by line terminators.
 * A line is either a '*' comment or a letter name with an optional element number, a colon and
 * comma-separated attributes; TX lines instead keep their text up to the line end. Every parser is
 * a static readonly field, so a field must be declared after the fields it uses or it would read
 * them as null.
 */
using System.Linq;
using Sprache;

namespace SolbeDex.Grafbat
{
    public static class GrafbatParser
    {
        //general start
        private static readonly Parser<char> CommentIdentifier = Parse.Char('*');

        /// <summary>
        /// Comment text stops before the line terminator, so the newline is left for Document to
        /// use as the line separator.
        /// </summary>
        private static readonly Parser<char> CommentChar = Parse.AnyChar.Except(Parse.LineTerminator);

        /// <summary>
        /// The '*' is dropped and the rest is kept verbatim, leading spaces included: "* note"
        /// gives Text " note".
        /// </summary>
        private static readonly Parser<Line> Comment =
            from commentIdentifier in CommentIdentifier
            from comment in Parse.Text(Parse.Many(CommentChar))
            select new Comment
            {
                Text = comment
            };

        private static readonly Parser<char> Comma = Parse.Char(',');

        private static readonly Parser<char> DoubleQuote = Parse.Char('"');

        private static readonly Parser<char> Backslash = Parse.Char('\\');

        private static readonly Parser<char> Backspace = Parse.Char('\b');

        private static readonly Parser<char> Colon = Parse.Char(':');

        /// <summary>
        /// Lets spaces around a colon be skipped without consuming the newline that ends the line.
        /// </summary>
        private static readonly Parser<char> WhitespaceWithoutLineTerminator =
            Parse.WhiteSpace.Except(Parse.LineTerminator);

        private static readonly Parser<char> EscapedDoubleQuote =
            from escape in Backslash
            from doubleQuote in DoubleQuote
            select doubleQuote;

        private static readonly Parser<char> EscapedBackslash =
            from escape in Backslash
            from backslash in Backslash
            select backslash;

        /// <summary>
        /// The escapes are tried first so that \" does not close the quote: "a\"b" yields a"b.
        /// Commas and newlines inside quotes count as content.
        /// </summary>
        private static readonly Parser<char> QuotedAttributeContent =
            EscapedDoubleQuote
                .Or(EscapedBackslash)
                .Or(Parse.AnyChar.Except(DoubleQuote));

        /// <summary>
        /// An unquoted attribute ends at a comma or the line end. A double quote in the middle is
        /// kept as an ordinary character.
        /// </summary>
        private static readonly Parser<char> LiteralAttributeContent =
            EscapedDoubleQuote
                .Or(EscapedBackslash)
                .Or(Parse.AnyChar.Except(Comma).Except(Parse.LineTerminator));

        private static readonly Parser<string> QuotedAttribute =
            from open in DoubleQuote
            from content in Parse.Text(Parse.Many(QuotedAttributeContent))
            from end in DoubleQuote
            select content;

        /// <summary>
        /// XOr commits to the quoted form once an opening quote is consumed, so an unterminated
        /// quote fails rather than being read as literal text. The literal form may match nothing,
        /// which gives an attribute with empty Text.
        /// </summary>
        private static readonly Parser<Attribute> Attribute =
            from attribute in QuotedAttribute
                .XOr(Parse.Text(Parse.XMany(LiteralAttributeContent)))
            select new Attribute
            {
                Text = attribute
            };

        /// <summary>
        /// DelimitedBy needs at least one attribute. Because a literal may be empty, "x:" gives one
        /// empty attribute and "a,,b" gives three.
        /// </summary>
        private static readonly Parser<Attribute[]> Attributes =
            from attributes in Parse.DelimitedBy(Attribute, Comma)
            select attributes.ToArray();

        //general end

        //coding of command (DIAGRAM_ELEMENT)
        private static readonly Parser<ElementNumber> ElementNumber1 =
            from eInternal in Parse.Text(Parse.AtLeastOnce(Parse.Digit))
            select new ElementNumber
            {
                // ElementNumber1 fills only Internal, so External and Actuality stay unset.
                Internal = eInternal
            };


        /// <summary>
        /// External takes everything up to the next comma, colons included.
        /// </summary>
        private static readonly Parser<ElementNumber> ElementNumber2 =
            from eInternal in Parse.Text(Parse.AtLeastOnce(Parse.Digit))
            from _0 in Comma
            from eExternal in Parse.Text(Parse.Many(Parse.AnyChar.Except(Comma)))
            select new ElementNumber
            {
                Internal = eInternal,
                External = eExternal,
            };


        private static readonly Parser<ElementNumber> ElementNumber3 =
            from eInternal in Parse.Text(Parse.AtLeastOnce(Parse.Digit))
            from _0 in Comma
            from eExternal in Parse.Text(Parse.Many(Parse.AnyChar.Except(Comma)))
            from _1 in Comma
            from eActuality in Parse.Text(Parse.Many(Parse.Digit))
            select new ElementNumber
            {
                // Actuality may be empty because it uses Many, so "7,ab,:" is accepted with
                // Actuality "".
                Internal = eInternal,
                External = eExternal,
                Actuality = eActuality
            };


        /// <summary>
        /// The longest form is tried first, and Or backtracks to the start on failure. For "5:"
        /// forms 3 and 2 fail at the missing comma, and form 1 gives Internal "5".
        /// </summary>
        private static readonly Parser<ElementNumber> ElementNumber =
            ElementNumber3.
                Or(ElementNumber2).
                Or(ElementNumber1);


        private static readonly Parser<Line> DataElementNumber =
            from _0 in Parse.AtLeastOnce(Parse.WhiteSpace)
            from name in Parse.Text(Parse.AtLeastOnce(Parse.Letter))
            from elementNumber in ElementNumber
            from _1 in Colon
            from attributes in Attributes
            select new Command
            {
                // The number follows the letters directly, and no space is allowed before the
                // colon. "  AB12,x,3:p,q" gives Name "AB", Internal "12", External "x", Actuality
                // "3" and attributes p and q.
                Name = name,
                ElementNumber = elementNumber,
                Attributes = attributes
            };

        /// <summary>
        /// Unlike LiteralAttributeContent, commas and backspace characters count as content here,
        /// so the text runs to the end of the line.
        /// </summary>
        private static readonly Parser<char> TXLiteralAttributeContent =
            EscapedDoubleQuote
                .Or(EscapedBackslash)
                .Or(Parse.AnyChar.Except(Parse.LineTerminator));

        private static readonly Parser<Attribute> TXAttribute =
            from txattribute in Parse.Text(Parse.XMany(TXLiteralAttributeContent))
            select new Attribute
            {
                Text = txattribute
            };

        private static readonly Parser<Attribute[]> TXAttributes =
            from txattributes in Parse.DelimitedBy(TXAttribute, Backspace)
            select txattributes.ToArray();

        //!!! same as DataElementNumber but cmd=="TX"
        private static readonly Parser<Line> DataTXCommand =
            from _0 in Parse.AtLeastOnce(Parse.WhiteSpace)
            from name in Parse.String("TX")
            from elementNumber in ElementNumber
            from _1 in Parse.Many(WhitespaceWithoutLineTerminator)
            from _2 in Colon
            from _3 in Parse.Many(WhitespaceWithoutLineTerminator)
            from textinhalt in TXAttributes
            // Attributes enthalten nur 1 Eintrag, da TX die Werte TXAttribute mittels "Backspace" verkettet.
            select new TXCommand
            {
                // The result is a TXCommand rather than a Command, which lets consumers tell TX
                // lines apart.
                Name = "TX",
                ElementNumber = elementNumber,
                Attributes = textinhalt
            };

        /// <summary>
        /// TX is tried first because "TX5:..." would also match the generic letters-and-number
        /// form.
        /// </summary>
        private static readonly Parser<Line> DataElementNumberGeneral =
            DataTXCommand.Or(DataElementNumber);


        //!!! same as DataElementNumber but no elementnumber
        private static readonly Parser<Line> Data =
            from _0 in Parse.AtLeastOnce(Parse.WhiteSpace)
            from name in Parse.Text(Parse.AtLeastOnce(Parse.Letter))
            from _1 in Parse.Many(WhitespaceWithoutLineTerminator)
            from _2 in Colon
            from _3 in Parse.Many(WhitespaceWithoutLineTerminator)
            from attributes in Attributes
            select new Command
            {
                // A null ElementNumber marks an indented line whose name is followed directly by
                // the colon, once the numbered forms have failed.
                Name = name,
                ElementNumber = null,
                Attributes = attributes
            };

        //!!! same as DataElementNumber but type
        private static readonly Parser<Line> DataTypeElementNumber =
            from name in Parse.Text(Parse.AtLeastOnce(Parse.Letter))
            from elementNumber in ElementNumber
            from _0 in Parse.Many(WhitespaceWithoutLineTerminator)
            from _1 in Colon
            from _2 in Parse.Many(WhitespaceWithoutLineTerminator)
            from attributes in Attributes
            select new Command
            {
                // Unlike the forms above, no leading whitespace is required, so this form and
                // DataType match lines that start at column zero: "Box3: a" gives Name "Box" and
                // Internal "3".
                Name = name,
                ElementNumber = elementNumber,
                Attributes = attributes
            };

        //!!! same as DataElementNumber but type
        private static readonly Parser<Line> DataType =
            from name in Parse.Text(Parse.AtLeastOnce(Parse.Letter))
            from _0 in Parse.Many(WhitespaceWithoutLineTerminator)
            from _1 in Colon
            from _2 in Parse.Many(WhitespaceWithoutLineTerminator)
            from attributes in Attributes
            select new Command
            {
                // Tried last in Line, for an unindented name with no number, such as "Kind: x".
                Name = name,
                ElementNumber = null,
                Attributes = attributes
            };

        //!!! General Grammar
        private static readonly Parser<Line> Line =
            Comment.Or(DataElementNumberGeneral).Or(Data).Or(DataTypeElementNumber).Or(DataType);

        public static readonly Parser<Document> Document =
            from lines in Parse.DelimitedBy(Line, Parse.LineTerminator)
            select new Document
            {
                // At least one line is required. "* hi\n  A1:x" gives a Comment and then a Command
                // named A, and Document does not itself require the input to end after the last
                // line.
                Lines = lines.ToArray()
            };
    }
}
