using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.XPath;
using GalvoLio.DotNet.Common;
using SolbeDex.Grafbat;

namespace SolbeDex.Algorithms.Audit
{
    /// <summary>
    /// Configuration values for the object reference check: the raw XElements alongside their
    /// parsed values.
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
    /// Numbers of the lines, points and texts an object refers to, grouped by kind.
    /// </summary>
    public class ObjectRefList
    {
        public List<string> Lines = new List<string>();
        public List<string> Points = new List<string>();
        public List<string> Texts = new List<string>();
    }
}
