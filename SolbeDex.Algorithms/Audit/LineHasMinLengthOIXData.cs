using System.Collections.Generic;
using System.Xml.Linq;

namespace SolbeDex.Algorithms.Audit
{
    /// <summary>
    /// Linien haben eine Mindestlänge.
    /// </summary>
    public class LineHasMinLengthOIXData
    {
        /// <summary>
        /// Die Mindestlänge
        /// </summary>
        public XElement MinLength { get; set; }

        /// <summary>
        /// Die Dimension des Koordinatensystems
        /// </summary>
        public XElement Dimension { get; set; }

        /// <summary>
        /// Anforderungen an ein Linien-Element
        /// </summary>
        public List<string> LineStylesList = new List<string>();
    }
}
