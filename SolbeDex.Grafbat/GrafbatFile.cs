/*
 * Reads Windows-1252 text from a file path or stream, repairs quoted values that are broken across
 * lines or carry stray quotes using regex rewrites, then parses the result into a Document with a
 * Sprache parser. Both Load overloads end in Parse. Parse rejects output with fewer lines than
 * newlines in the repaired text.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SolbeDex.Grafbat.Properties;
using Sprache;

namespace SolbeDex.Grafbat
{
    public static class GrafbatFile
    {
        public static Document Load(string filePath)
        {
            using (var stream = File.OpenRead(filePath))
                return Load(stream);
        }

        public static Document Load(Stream stream)
        {
            using (var streamReader = new StreamReader(stream, Encoding.GetEncoding(1252)))
                return Parse(streamReader.ReadToEnd());
        }

        public static Document Parse(string text)
        {
            const RegexOptions opts = RegexOptions.Compiled;
            // Merge lines that were broken within quotes.
            text = Regex.Replace(text, "FInfo:([^\"\n]*)\"([^\"\n]*)\r\n([^\n]*)\"\r\n", "FInfo:$1\"$2$3\"\r\n", opts);
            // Rejoins a quoted value spread over three lines, dropping both CRLFs.
            text = Regex.Replace(text, "\n([^\"\n]*)\"([^\"\n]*)\r\n([^\"\n]*)\r\n([^\"\n]*)\"([^\"\n]*)\n", "\n$1\"$2$3$4\"$5\n", opts);
            // Drops a backslash before a doubled closing quote: `FInfo:a"b\c""` becomes
            // `FInfo:a"b"c`.
            text = Regex.Replace(text, "\nFInfo:([^\"\n]*)\"([^\"\n]*)\\\\([^\"\n]*)\"\"", "\nFInfo:$1\"$2\"$3", opts);
            // Removes a middle quote when a line has three, so `a"x"y"b` becomes `a"xy"b`.
            text = Regex.Replace(text, "\n([^\"\n]*)\"([^\",\n]*)\"([^\",\n]*)\"([^\"\n]*)\n", "\n$1\"$2$3\"$4\n", opts);
            text = Regex.Replace(text, "\n([^\"\n]*)\"([^\"\n]*)\"([^\",\n]*)\"([^\",\n]*)\"([^\"\n]*)\n", "\n$1\"$2$3$4\"$5\n", opts);

            var result = GrafbatParser.Document.Parse(text);
            // Example: 10 newlines but 9 parsed lines means something was skipped, so it throws
            // with 10 in the message.
            var originalCount = text.Count(c => c == '\n');
            var resultCount = result.Lines.Length;
            if (resultCount < originalCount)
                throw new Exception(string.Format(Resources.ParseGrafbatLineFailed, originalCount));
            return result;
        }
    }
}
