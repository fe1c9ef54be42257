namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Dokumente
{
    /// <example>DOC[ NODATA,l,NODATA,l,l,l,l,l,l,l,l,l,l,0]</example>
    /// <example>DOC[ ca0_01.bmp,l,NODATA,l,l,l,l,l,l,l,l,l,l,61]</example>
    /// <example>DOC[ ca0_02.bmp,l,NODATA,l,l,l,l,l,l,l,l,l,l,61]</example>
    /// <example>DOC[ mb9_03.bmp,b,NODATA,l,l,l,l,l,l,l,l,l,l,61]</example>
    public class DOC
    {
        private const string Identifier = "DOC";

        public enum Attributes
        {
            /// <summary>
            /// Same fields as RA without Nr and Farbe, with Typ inserted at index 1, so the fields
            /// from Pen on sit at the same index as in RA.
            /// </summary>
            FName, Typ, Pen, Trans, GeoLUx, GeoLUy, GeoROx, GeoROy, BmpLUx, BmpLUy, BmpROx, BmpROy, Stufe, Dig
        }
    }
}
