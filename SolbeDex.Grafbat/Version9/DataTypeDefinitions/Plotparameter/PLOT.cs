/*
 * Defines the PLOT record and four single-field records, AMT, STEMPEL, LEGENDE and ARTEN, whose
 * one enum member sits at position 0. Each enum value is the field's zero-based position.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Plotparameter
{
    /// <example>PLOT[UB410.41,16,1,NODATA,NODATA,NODATA,3,3,1,20.00,13.00,2.00,2.00,2.00, 4.00, 4.00, 4.00,0.10, 40,130,0.25,NODATA,NODATA]</example>
    public class PLOT
    {
        private const string Identifier = "PLOT";

        /// <summary>
        /// PLOT has 24 fields, frame at 0 through faltmark at 23; reordering the members shifts the
        /// position of every later field.
        /// </summary>
        public enum Attributes
        {
            frame, frametxt, exppen, clpsaum, clpschr, clptxt, rahmennr, bed, bedtart, restd, rested, restrand, restts, restas, rests, markd, marked, marks, markr, markts, markas, gitter, usedef, faltmark
        }
    }

    /// <example>AMT[180003]</example>
    /// <example>AMT[170005]</example>
    /// <example>AMT[170005]</example>
    /// <example>AMT[170005]</example>
    public class AMT
    {
        /// <summary>
        /// Each of these four classes names its one field after the lower-cased tag, as amt for
        /// AMT.
        /// </summary>
        private const string Identifier = "AMT";

        public enum Attributes
        {
            amt
        }
    }

    /// <example>STEMPEL[A4H]</example>
    /// <example>STEMPEL[B4]</example>
    /// <example>STEMPEL[B4]</example>
    public class STEMPEL
    {
        private const string Identifier = "STEMPEL";

        public enum Attributes
        {
            stempel
        }
    }

    /// <example>LEGENDE[Legende_1]</example>
    /// <example>LEGENDE[Legende_1]</example>
    public class LEGENDE
    {
        private const string Identifier = "LEGENDE";

        public enum Attributes
        {
            legende
        }
    }

    /// <example>ARTEN[Arten_1]</example>
    /// <example>ARTEN[Arten_1]</example>
    public class ARTEN
    {
        private const string Identifier = "ARTEN";

        public enum Attributes
        {
            arten
        }
    }
}
