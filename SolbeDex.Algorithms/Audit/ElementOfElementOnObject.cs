using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using SolbeDex.Algorithms.Properties;
using GalvoLio.DotNet.Common;
using SolbeDex.Grafbat;
using SolbeDex.HTMLgenerator;

namespace SolbeDex.Algorithms.Audit
{
    /// <summary>
    /// Description see water runs, underneath water runs and sewage
    /// </summary>
    public class TEBackwardData
    {
        /// <summary>
        /// This class groups an OO element number with the number and style of a TE link element.
        /// </summary>
        public int OOElementNumber { get; set; }
        public int TEElementLinkElementNumber { get; set; }
        public string TEElementLinkElementStyle { get; set; }
    }

    /// <summary>
    /// cutted out data from grafbat document
    /// </summary>
    public class ElementOfElementOnObject
    {
        /// <summary>
        /// grafbat object data element OO
        /// </summary>
        #region data  OO from grafbat document
        
        /// <summary>
        /// Type of element extracted from grafbatdocument
        /// </summary>
        public string OOElementType { get; set; }
        
        /// <summary>
        /// Number of element - extracted from grafbatdocument
        /// </summary>
        public int OOElementNumber { get; set; }

        /// <summary>
        /// Style of OO-Element
        /// </summary>
        public string OOStyle { get; set; }

        #endregion

        /// <summary>
        /// grafbat object data element OR
        /// </summary>
        #region data OR from grafbat document

        /// <summary>
        /// Type of element extracted from grafbatdocument
        /// </summary>
        public string ORElementType { get; set; }

        /// <summary>
        /// Number of element - extracted from grafbatdocument
        /// </summary>
        public int ORElementNumber { get; set; }

        #endregion

        /// <summary>
        /// grafbat object data element Element-link element
        /// </summary>
        #region data Element-link element from grafbat document
        /// <summary>
        /// Type of element extracted from grafbatdocument
        /// </summary>
        public string ElementLinkElementType { get; set; }

        /// <summary>
        /// Number of element - extracted from grafbatdocument
        /// </summary>
        public int ElementLinkElementNumber { get; set; }

        /// <summary>
        /// Style of ElementLinkElements
        /// </summary>
        public string ElementLinkElementStyle { get; set; }


        #endregion

    }

    /// <summary>
    /// data extracted from OIX-file for algorithm
    /// </summary>
    public class ElementOnObjectOIXData
    {
        /// <summary>
        /// Amount of alternatives for stylist
        /// </summary>
        public int alternativeCount { get; set; }

        /// <summary>
        /// Big pot styles extracted from OIX file
        /// </summary>
        public List<string> BigPotPointStyles = new List<string>();
        /// <summary>
        /// These lists hold the big pot styles for lines and texts, alongside BigPotPointStyles.
        /// </summary>
        public List<string> BigPotLineStyles = new List<string>();
        public List<string> BigPotTextStyles = new List<string>();

        /// <summary>
        /// Alternative list fof point/line/text/areal/styles as array, line can contain several points/line/text/area lists ... from OIX file
        /// </summary>
        public List<string[]> PointStylesListProAlternative = new List<string[]>();
        /// <summary>
        /// Each array in these lists holds the styles of one alternative, alongside
        /// PointStylesListProAlternative.
        /// </summary>
        public List<string[]> LineStylesListProAlternative = new List<string[]>();
        public List<string[]> TextStylesListProAlternative = new List<string[]>();
                                                        //Styles of OO from OIX       
        public List<string> OOStylesRequiredList = new List<string>();

        /// <summary>
        /// These lists hold the MPK, MLI and MTE styles read from the OIX config.
        /// </summary>
        public List<string> MPKStylesList = new List<string>();
        public List<string> MLIStylesList = new List<string>();
        public List<string> MTEStylesList = new List<string>();

    }

}
