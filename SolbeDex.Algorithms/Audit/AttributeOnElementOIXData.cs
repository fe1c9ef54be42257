using System;
using System.Collections.Generic;

namespace SolbeDex.Algorithms.Audit
{
    /// <summary>
    /// Klasse für eine Auditregel
    /// </summary>
    public class ElementOfAttributeOnElement
    {
        public string ElementType { get; set; }
        public int ElementNumber { get; set; }
    }
    /// <summary>
    /// Klasse für die Parameter der Konfigurationsdatei
    /// </summary>
    public class AttributeOnElementOIXData
    {
        public string ElementType { get; set; }
        public string Table { get; set; }
        public string Attribute { get; set; }
        public string Pattern { get; set; }
        public string Range { get; set; }
        /// <summary>
        /// A field, not a property, filled after construction and never null.
        /// </summary>
        public List<string> RequiredStylesList = new List<string>();
    }
}
