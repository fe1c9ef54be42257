using System.Collections.Generic;
using System.Xml.XPath;
using GalvoLio.DotNet.Common;
using SolbeDex.Algorithms.Properties;
using SolbeDex.Grafbat;
using SolbeDex.HTMLgenerator;

namespace SolbeDex.Algorithms.Audit
{
    /// <summary>
    /// Object reference used by the polyline check: element kind and numeric element number.
    /// </summary>
    internal class ElementOfOOIsPolyline
    {
        public string ElementType { get; set; }
        public int ElementNumber { get; set; }
    }
    internal class Polyline
    {
        public string PNR1 { get; set; }
        public string PNR2 { get; set; }
    }
    public class ObjectIsPolylineOIXData
    {
        public List<string> ObjectStylesRequiredList = new List<string>();
        public List<string> LineStylesRequiredList = new List<string>();
        public List<string> IgnoreLineStylesRequiredList = new List<string>();
        /// <summary>
        /// Point styles are an extra parameter that the polygon check does not have.
        /// </summary>
        public List<string> PointStylesRequiredList = new List<string>();
    }
}
