/*
 * Declares two plain property holders with no logic: one of three strings, and one of three double
 * coordinates plus a boolean flag.
 */
using System;
using System.Xml.Linq;
using SolbeDex.Grafbat;
using Attribute = SolbeDex.Grafbat.Attribute;

namespace SolbeDex.Algorithms.Audit
{
    //HelperClassen
    class LI
    {
        public string Element { get; set; }
        public string PNr1 { get; set; }
        public string PNr2 { get; set; }

    }
    class Point
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        /// <summary>
        /// Defaults to false until it is set.
        /// </summary>
        public bool Exist { get; set; }

    }
}
