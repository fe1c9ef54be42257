/*
 * Audits the coordinates of commands of one configured type (point, text or object) against a
 * bounding box read from the XML configuration, and writes one success or failure message for each
 * checked element. Run calls ReadOIXData first, which turns the configuration into a type code, a
 * list of styles and six bound strings. Run then walks the matching commands once per style and
 * passes each coordinate attribute, with its two bounds, to ValueOutOfRange. MakeNewProtocolEntry
 * runs before anything is written to Algorithm.ProtocolData[ProtocolIndex], the error counter or
 * Signification, all of which belong to the AuditAlgorithm base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using GalvoLio.DotNet.Common;

namespace SolbeDex.Algorithms.Audit
{
    public class CoordinateInRange : AuditAlgorithm
    {
        /// <summary>
        /// Holds one run's settings as parsed by ReadOIXData. ElementType is PK, TE or OO, or stays
        /// null for a type word it does not recognise. ElementStyles holds trimmed style names.
        /// Coordinates always holds six strings in the order MinX, MaxX, MinY, MaxY, MinZ, MaxZ,
        /// with "" for an unset bound, so Run can read indexes 0 to 5 without a check.
        /// </summary>
        public class CoordinateInRangeOIXData
        {
            public string ElementType { get; set; }

            public List<string> ElementStyles = new List<string>();

            public List<string> Coordinates = new List<string>();

        }


        public CoordinateInRange(XElement configuration, Grafbat.Document grafbatDocument, IProgress<ProtocolEntry> protocol) : base(configuration, grafbatDocument, protocol)
        {
        }


        /// <summary>
        /// An element is checked once for each ElementStyles entry that equals its attribute 1, so
        /// a style listed twice is checked and counted twice.
        /// </summary>
        public override void Run()
        {
            // True means the current element is out of range.
            bool Result = false;
            // Adds one for each checked element and is stored as CheckedElements at the end.
            int PrüfungsZähler = 0;
            try
            {
                MakeNewProtocolEntry();
                CoordinateInRangeOIXData myOIXData = ReadOIXData();
                // Failures are counted from zero for this run, one for each failing element.
                MyErrorCounter = 0;

                // Only commands whose name equals the type code are audited: attribute 1 is the
                // style, and attributes 2 to 4 are the X, Y and Z values.
                Grafbat.Command[] Elements = GrafbatDocument.Lines.OfType<Grafbat.Command>().Where(c => c.Name == myOIXData.ElementType).ToArray();

                // The outer loop runs over styles; only the elements of the current style are
                // checked and logged.
                foreach (string style in myOIXData.ElementStyles)
                {
                    foreach (Grafbat.Command command in Elements)
                    {
                        // Signification, which names the element in messages as command name plus
                        // internal number, is updated only when that number is present and
                        // non-empty.
                        if (command.ElementNumber != null && command.ElementNumber.Internal.Length != 0)
                        {
                            Signification = command.Name + command.ElementNumber.Internal;
                        }
                        // Elements of other styles are skipped in this pass, so the same style
                        // comparison inside each case below always holds.
                        if (style != command.Attributes.ElementAtOrDefault(1)?.Text) continue;
                        switch (myOIXData.ElementType)
                        {
                            // Points are checked on X, Y and Z, and the first axis out of range
                            // ends the check. With MinX 0 and MaxX 100, an X of "150" fails at
                            // once and Y and Z are never read. A point without a fourth coordinate
                            // attribute passes only if no Z bound is set.
                            case "PK":
                                if (style == command.Attributes.ElementAtOrDefault(1)?.Text)
                                {
                                    PrüfungsZähler += 1;
                                    // Value for X Coordinate in OIX2-Command can be Min or Max.
                                    Result = ValueOutOfRange(command.Attributes.ElementAtOrDefault(2)?.Text, myOIXData.Coordinates[0], myOIXData.Coordinates[1]);
                                    // This break leaves the switch, not the loops, so the element
                                    // still gets its message below.
                                    if (Result) break;
                                    // Value for Y Coordinate in OIX2-Command can be MIN or Max.
                                    Result = ValueOutOfRange(command.Attributes.ElementAtOrDefault(3)?.Text, myOIXData.Coordinates[2], myOIXData.Coordinates[3]);
                                    if (Result) break;
                                    // Value for Z-Coordinate in OIX2-Command can be null, Min or Max.
                                    Result = ValueOutOfRange(command.Attributes.ElementAtOrDefault(4)?.Text, myOIXData.Coordinates[4], myOIXData.Coordinates[5]);

                                    break;
                                }

                                break;
                            // Text elements get no Z check: if either Z bound is set, every text
                            // element of the style fails before X and Y are read.
                            case "TE":
                                if (style == command.Attributes.ElementAtOrDefault(1)?.Text)
                                {
                                    PrüfungsZähler += 1;
                                    if (myOIXData.Coordinates[4] != "" || myOIXData.Coordinates[5] != "")
                                    {
                                        Result = true;
                                        break;
                                    }

                                    // Value for X Coordinate in OIX2-Command can be Min or Max.
                                    Result = ValueOutOfRange(command.Attributes.ElementAtOrDefault(2)?.Text, myOIXData.Coordinates[0], myOIXData.Coordinates[1]);
                                    if (Result) break;
                                    // Value for Y Coordinate in OIX2-Command can be MIN or Max.
                                    Result = ValueOutOfRange(command.Attributes.ElementAtOrDefault(3)?.Text, myOIXData.Coordinates[2], myOIXData.Coordinates[3]);

                                    break;
                                }
                                break;
                            // Objects follow the same rule as text, using else and a nested if in
                            // place of early breaks.
                            case "OO":
                                if (style == command.Attributes.ElementAtOrDefault(1)?.Text)
                                {
                                    PrüfungsZähler += 1;
                                    if (myOIXData.Coordinates[4] != "" || myOIXData.Coordinates[5] != "")
                                    {
                                        Result = true;
                                    }
                                    else
                                    {
                                        // Value for X Coordinate in OIX2-Command can be Min or Max.
                                        Result = ValueOutOfRange(command.Attributes.ElementAtOrDefault(2)?.Text, myOIXData.Coordinates[0], myOIXData.Coordinates[1]);
                                        if (!Result)
                                        {
                                            // Value for Y Coordinate in OIX2-Command can be MIN or Max.
                                            Result = ValueOutOfRange(command.Attributes.ElementAtOrDefault(3)?.Text, myOIXData.Coordinates[2], myOIXData.Coordinates[3]);
                                        }
                                    }
                                    break;
                                }
                                break;
                            // Reached only for a type code other than PK, TE or OO, and the
                            // exception ends the run.
                            default:
                                throw new Exception(string.Format(Properties.Resources.WrongCommand, myOIXData.ElementType));
                        }

                        // The {ElementNumber} placeholder of each message template is filled with
                        // Signification.
                        if (Result == false)
                        {
                            ProtocolMessage = SuccessMessage;
                            ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                            Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new HTMLgenerator.MessageEntry() { Success = true, Message = ProtocolMessage });
                        }
                        else
                        {
                            MyErrorCounter += 1;
                            ProtocolMessage = FailureMessage;
                            ProtocolMessage = ProtocolMessage.Replace("{ElementNumber}", Signification);
                            Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new HTMLgenerator.MessageEntry() { Success = false, Message = ProtocolMessage });

                            // MakeSTP is called once for each failing element, with the configured
                            // ErrorLevel.
                            MakeSTP(ErrorLevel);
                            // Resets so the next element starts from a passing state.
                            Result = false;
                        }
                    }
                }
                SummaryMessage();
                Algorithm.ProtocolData[ProtocolIndex].CheckedElements = PrüfungsZähler;
            }
            catch (Exception ex)
            {
                // Any exception, including a FormatException from an unparsable coordinate in
                // ValueOutOfRange, leaves Run here before the summary and checked count are
                // written.
                throw ex;
            }
        }


        /// <summary>
        /// Parameters/ElementType and Parameters/ElementStyles must exist, since their Value is
        /// read without a null check. The BoundingBox children are optional. Styles are split on
        /// commas and trimmed, so "A, B" yields A and B.
        /// </summary>
        CoordinateInRangeOIXData ReadOIXData()
        {
            CoordinateInRangeOIXData OIXData = new CoordinateInRangeOIXData();

            var ElementType = Configuration.XPathSelectElement("Parameters/ElementType").Value;

            if (ElementType == "Point") OIXData.ElementType = "PK";
            if (ElementType == "Text") OIXData.ElementType = "TE";
            if (ElementType == "Object") OIXData.ElementType = "OO";

            // The report shows the type code, which is null for an unrecognised type word.
            Protocol?.Report(new ProtocolEntry() { Level = ProtocolLevel.Information, Message = string.Format(Properties.Resources.StartWithElementType, Configuration.Name.ToString(), OIXData.ElementType) });

            string[] Styles = Configuration.XPathSelectElement("Parameters/ElementStyles").Value.Split(',');

            foreach (string style in Styles)
            {
                OIXData.ElementStyles.Add(style.Trim());
            }

            string Min_X;
            string Max_X;
            string Min_Y;
            string Max_Y;
            string Min_Z;
            string Max_Z;
            // A missing bound node becomes "", which ValueOutOfRange treats as no limit on that side.
            if (Configuration.XPathSelectElement("Parameters/BoundingBox/MinX") != null)
            {
                Min_X = Configuration.XPathSelectElement("Parameters/BoundingBox/MinX").Value;
            }
            else
            {
                Min_X = "";
            }
            // The order of these six Add calls sets the indexes Run uses: 0 and 1 for X, 2 and 3
            // for Y, 4 and 5 for Z.
            OIXData.Coordinates.Add(Min_X);

            if (Configuration.XPathSelectElement("Parameters/BoundingBox/MaxX") != null)
            {
                Max_X = Configuration.XPathSelectElement("Parameters/BoundingBox/MaxX").Value;
            }
            else
            {
                Max_X = "";
            }
            OIXData.Coordinates.Add(Max_X);

            if (Configuration.XPathSelectElement("Parameters/BoundingBox/MinY") != null)
            {
                Min_Y = Configuration.XPathSelectElement("Parameters/BoundingBox/MinY").Value;
            }
            else
            {
                Min_Y = "";
            }
            OIXData.Coordinates.Add(Min_Y);

            if (Configuration.XPathSelectElement("Parameters/BoundingBox/MaxY") != null)
            {
                Max_Y = Configuration.XPathSelectElement("Parameters/BoundingBox/MaxY").Value;
            }
            else
            {
                Max_Y = "";
            }
            OIXData.Coordinates.Add(Max_Y);

            if (Configuration.XPathSelectElement("Parameters/BoundingBox/MinZ") != null)
            {
                Min_Z = Configuration.XPathSelectElement("Parameters/BoundingBox/MinZ").Value;
            }
            else
            {
                Min_Z = "";
            }
            OIXData.Coordinates.Add(Min_Z);

            if (Configuration.XPathSelectElement("Parameters/BoundingBox/MaxZ") != null)
            {
                Max_Z = Configuration.XPathSelectElement("Parameters/BoundingBox/MaxZ").Value;
            }
            else
            {
                Max_Z = "";
            }
            OIXData.Coordinates.Add(Max_Z);

            return OIXData;
        }


        bool ValueOutOfRange(string attributeCoordinate, string minCoordinate, string maxCoordinate)
        {
            double doubleAttributeCoordinate = 0;
            bool result = false;

            // A missing or empty value fails as soon as either bound is set. The numeric branches
            // below need a non-empty value, so they never overwrite this result.
            if (minCoordinate != "" || maxCoordinate != "")
            {
                if (string.IsNullOrEmpty(attributeCoordinate))
                {
                    result = true;
                }
            }

            // Only a minimum is set: with min "10", a value of "5" gives 5 < 10, so the result is
            // true.
            if (minCoordinate != "" && maxCoordinate == "" && !string.IsNullOrEmpty(attributeCoordinate))
            {
                doubleAttributeCoordinate = Convert.ToDouble(attributeCoordinate.Replace(".", ","), NumberCulture);
                double doubleMinCoordinate = Convert.ToDouble(minCoordinate.Replace(".", ","), NumberCulture);
                if (doubleAttributeCoordinate < doubleMinCoordinate)
                {
                    result = true;
                }
            }

            // Only a maximum is set: with max "10", "5" passes and "12" fails.
            if (minCoordinate == "" && maxCoordinate != "" && !string.IsNullOrEmpty(attributeCoordinate))
            {
                doubleAttributeCoordinate = Convert.ToDouble(attributeCoordinate.Replace(".", ","), NumberCulture);
                double doubleMaxCoordinate = Convert.ToDouble(maxCoordinate.Replace(".", ","), NumberCulture);
                if (doubleAttributeCoordinate > doubleMaxCoordinate)
                {
                    result = true;
                }
            }

            // Both bounds are set: with min "0" and max "100", "100" passes because the
            // comparisons are strict, and "101" fails.
            if (minCoordinate != "" && maxCoordinate != "" && !string.IsNullOrEmpty(attributeCoordinate))
            {
                doubleAttributeCoordinate = Convert.ToDouble(attributeCoordinate.Replace(".", ","), NumberCulture);
                double doubleMinCoordinate = Convert.ToDouble(minCoordinate.Replace(".", ","), NumberCulture);
                double doubleMaxCoordinate = Convert.ToDouble(maxCoordinate.Replace(".", ","), NumberCulture);
                if (doubleAttributeCoordinate < doubleMinCoordinate || doubleAttributeCoordinate > doubleMaxCoordinate)
                {
                    result = true;
                }
            }

            return result;
        }
    }
}
