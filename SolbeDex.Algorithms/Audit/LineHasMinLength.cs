/*
 * Checks that each line of a listed style is at least a configured minimum length, measured
 * between its two end points. Run reads the parameters and builds a list of LI entries whose style
 * is listed. It stores their count as the checked-element total, then measures each entry and
 * writes one success or failure message for it before the summary. Line entries hold their point
 * references as "PK=" text, and the measuring step finds the matching PK commands by rebuilding
 * that same text, so both steps depend on that reference form. Coordinates come from PK
 * attributes, and Z is read only when the configured dimension is "3D".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using GalvoLio.DotNet.Common;
using SolbeDex.Algorithms.Properties;
using SolbeDex.Grafbat;
using SolbeDex.HTMLgenerator;

namespace SolbeDex.Algorithms.Audit
{
    public class LineHasMinLength : AuditAlgorithm
    {
        public LineHasMinLength(XElement configuration, Document grafbatDocument,
            IProgress<ProtocolEntry> protocol = null)
            : base(configuration, grafbatDocument, protocol)
        {
        }

        public override void Run()
        {
            try
            {
                MakeNewProtocolEntry();

                Protocol?.Report(new ProtocolEntry
                {
                    Level = ProtocolLevel.Information,
                    Message = string.Format(Resources.StartWithoutElementType, Configuration.Name.ToString())
                });

                var myOIXData = ReadOIXData();

                var linesToCheck = ReadOUTLIs(myOIXData);

                // Equals the number of collected LI entries; each of them later gets exactly one
                // message, success or failure.
                Algorithm.ProtocolData[ProtocolIndex].CheckedElements = linesToCheck.Count;

                LIHasMinLength(linesToCheck, myOIXData);

                SummaryMessage();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Parameters/LineStyles is split at once, so it must exist; MinLineLength and Dimension
        /// are kept as elements and their Value is first read during the check. Example: "A, B"
        /// gives the styles A and B.
        /// </summary>
        private LineHasMinLengthOIXData ReadOIXData()
        {
            var myOIXData = new LineHasMinLengthOIXData();
            var lineStyles = Configuration.XPathSelectElement("Parameters/LineStyles");
            myOIXData.MinLength = Configuration.XPathSelectElement("Parameters/MinLineLength");
            myOIXData.Dimension = Configuration.XPathSelectElement("Parameters/Dimension");

            myOIXData.LineStylesList.Clear();

            foreach (var lineStyleElement in lineStyles.Value.Split(','))
                myOIXData.LineStylesList.Add(lineStyleElement.Trim());

            return myOIXData;
        }

        private List<LI> ReadOUTLIs(LineHasMinLengthOIXData myOIXData)
        {
            var outLIs = new List<LI>();
            var myLIElementNumber = "";
            var myLIElement = "";
            var myLIPNr1 = "";
            var myLIPNr2 = "";
            var myLI = GrafbatDocument.Lines
                .OfType<Command>()
                .Where(c => c.Name == "LI");
            foreach (var itemLI in myLI)
            {
                // An LI without its own number reuses the label of the last numbered LI, because
                // this variable lives across iterations; the label is "LI" plus the number, e.g.
                // LI7.
                if (itemLI.ElementNumber != null && itemLI.ElementNumber.Internal.Length != 0)
                    myLIElementNumber = itemLI.Name + itemLI.ElementNumber.Internal;

                // Reset per LI so that a style match on an earlier line cannot carry over to this
                // one.
                myLIElement = "";
                foreach (var lineStyle in myOIXData.LineStylesList)
                {
                    // Any matching style copies the current element number; a line whose style is
                    // not listed keeps myLIElement empty.
                    if (itemLI.Attributes.ElementAtOrDefault(2)?.Text == lineStyle) myLIElement = myLIElementNumber;
                }

                // The first two attributes are the end-point references; they must read like PK=12
                // to match the labels built in LIHasMinLength.
                myLIPNr1 = itemLI.Attributes.ElementAtOrDefault(0)?.Text;
                myLIPNr2 = itemLI.Attributes.ElementAtOrDefault(1)?.Text;

                // A line is kept only when its style matched and both point references are
                // non-empty.
                if (myLIElement != "" && myLIPNr1 != "" && myLIPNr2 != "")
                {
                    outLIs.Add(new LI
                    {
                        Element = myLIElement.Trim(),
                        PNr1 = myLIPNr1.Trim(),
                        PNr2 = myLIPNr2.Trim()
                    });
                    myLIPNr1 = "";
                    myLIPNr2 = "";
                }
            }

            return outLIs;
        }

        /// <summary>
        /// Each collected LI gets a scan of PK commands in document order, stopped once both end
        /// points are found or a coordinate is missing. An LI whose points are never both found
        /// leaves both flags false and is reported through the success branch.
        /// </summary>
        private void LIHasMinLength(List<LI> linesToCheck, LineHasMinLengthOIXData myOIXData)
        {
            var myPoint1 = new Point();
            var myPoint2 = new Point();
            var myXpos = 0.0;
            var myYpos = 0.0;
            var myZpos = 0.0;
            var hasFailure = false;
            var myHasSuccess = false;
            var myPKNumberCompare = "";

            var allPK = GrafbatDocument.Lines
                .OfType<Command>()
                .Where(c => c.Name == "PK");

            foreach (var liItem in linesToCheck)
            {
                Signification = liItem.Element;
                // Points, flags, coordinates and the PK label are reset per LI; a stale Exist
                // would let this line be measured with the previous line's coordinates.
                myPoint1.X = 0.0;
                myPoint1.Y = 0.0;
                myPoint1.Z = 0.0;
                myPoint1.Exist = false;

                myPoint2.X = 0.0;
                myPoint2.Y = 0.0;
                myPoint2.Z = 0.0;
                myPoint2.Exist = false;

                hasFailure = false;
                myHasSuccess = false;

                myXpos = 0;
                myYpos = 0;
                myZpos = 0;
                myPKNumberCompare = "";

                foreach (var itemPK in allPK)
                {
                    // A PK without its own number keeps the previous PK's label within this scan;
                    // the PK= prefix makes the label comparable with the stored references.
                    if (itemPK.ElementNumber != null && itemPK.ElementNumber.Internal.Length != 0)
                        myPKNumberCompare = "PK=" + itemPK.ElementNumber.Internal;

                    if (myPKNumberCompare == liItem.PNr1 || myPKNumberCompare == liItem.PNr2)
                    {
                        // X is attribute 2 and Y is attribute 3; a decimal point becomes a comma
                        // before parsing with NumberCulture. An empty X marks the line failed, but
                        // Y is still read.
                        if (string.IsNullOrEmpty(itemPK.Attributes.ElementAtOrDefault(2)?.Text))
                            hasFailure = true;
                        else
                            myXpos = Convert.ToDouble(itemPK.Attributes.ElementAtOrDefault(2)?.Text.Replace(".", ","), NumberCulture);

                        if (string.IsNullOrEmpty(itemPK.Attributes.ElementAtOrDefault(3)?.Text))
                            hasFailure = true;
                        else
                            myYpos = Convert.ToDouble(itemPK.Attributes.ElementAtOrDefault(3)?.Text.Replace(".", ","), NumberCulture);

                        // Only "2D" and "3D" are handled; any other value leaves Z at its last
                        // value for this line.
                        switch (myOIXData.Dimension.Value)
                        {
                            case "2D":
                                myZpos = 0;
                                break;
                            case "3D":
                                // The break inside this block leaves only the switch; the
                                // hasFailure check after the switch leaves the PK loop.
                                if (string.IsNullOrEmpty(itemPK.Attributes.ElementAtOrDefault(4)?.Text))
                                {
                                    hasFailure = true;
                                    break;
                                }

                                myZpos = Convert.ToDouble(itemPK.Attributes.ElementAtOrDefault(4)?.Text.Replace(".", ","), NumberCulture);
                                break;
                        }

                        if (hasFailure) break;

                        // The two tests are independent, so a PK named as both ends fills both
                        // points at once and yields length 0.
                        if (myPKNumberCompare == liItem.PNr1)
                        {
                            myPoint1.X = myXpos;
                            myPoint1.Y = myYpos;
                            myPoint1.Z = myZpos;
                            myPoint1.Exist = true;
                        }

                        if (myPKNumberCompare == liItem.PNr2)
                        {
                            myPoint2.X = myXpos;
                            myPoint2.Y = myYpos;
                            myPoint2.Z = myZpos;
                            myPoint2.Exist = true;
                        }

                        if (myPoint1.Exist && myPoint2.Exist)
                        {
                            // Euclidean distance: (0,0,0) to (3,4,0) gives sqrt(9 + 16 + 0) = 5,
                            // which passes a minimum of 4.5 and fails a minimum of 6; a length
                            // equal to the minimum passes.
                            var deltaX = Math.Abs(myPoint2.X - myPoint1.X);
                            var deltaY = Math.Abs(myPoint2.Y - myPoint1.Y);
                            var deltaZ = Math.Abs(myPoint2.Z - myPoint1.Z);
                            var length = Math.Sqrt(Math.Pow(deltaX, 2) + Math.Pow(deltaY, 2) + Math.Pow(deltaZ, 2));
                            var minLineLength = Convert.ToDouble(myOIXData.MinLength.Value.Replace(".", ","), NumberCulture);
                            if (length < minLineLength)
                                hasFailure = true;
                            else
                                myHasSuccess = true;
                        }
                    }


                    // Stops the scan once the line is decided; otherwise scanning goes on for the
                    // other end point.
                    if (hasFailure || myHasSuccess)
                        break;
                }

                // Failures raise MyErrorCounter and go to MakeSTP with ErrorLevel; the
                // {LineNumber} placeholder takes the LI label, e.g. LI7.
                if (hasFailure)
                {
                    MyErrorCounter++;
                    ProtocolMessage = FailureMessage;
                    ProtocolMessage = ProtocolMessage.Replace("{LineNumber}", Signification);
                    Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry
                    {
                        Success = false,
                        Message = ProtocolMessage
                    });
                    MakeSTP(ErrorLevel);
                    hasFailure = false;
                }
                else
                {
                    ProtocolMessage = SuccessMessage;
                    ProtocolMessage = ProtocolMessage.Replace("{LineNumber}", Signification);
                    Algorithm.ProtocolData[ProtocolIndex].Messages.Add(new MessageEntry
                    {
                        Success = true,
                        Message = ProtocolMessage
                    });
                }
            }
        }
    }
}
