/*
 * Plain data types for the parsed tree: a Document holds Lines, each either a Comment with text or
 * a Command with name, element number and attributes. Subtypes without fields mark command kinds
 * by type alone.
 */
namespace SolbeDex.Grafbat
{
    public class ElementNumber
    {
        public string Internal;
        public string External;
        public string Actuality;
    }

    public class Attribute
    {
        public string Text;
    }

    public class Line
    {
    }

    public class Command : Line
    {
        public string Name;
        public ElementNumber ElementNumber;
        public Attribute[] Attributes;
    }

    public class DataType : Command
    {
    }

    public class Data : Command
    {
    }

    public class Comment : Line
    {
        public string Text;
    }

    public class TXCommand : Command
    {
    }

    public class Document
    {
        public Line[] Lines;
    }
}
