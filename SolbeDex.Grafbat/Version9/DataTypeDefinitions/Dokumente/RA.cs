namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Dokumente
{
    /// <example>RA[ 20, NODATA,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,0,n]</example>
    /// <example>RA[ 20, NODATA,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,0,n]</example>
    /// <example>RA[ 20, NODATA,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,0,n]</example>
    /// <example>RA[ 20, NODATA,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,0,n]</example>
    /// <example>RA[ 20, NODATA,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,0,n]</example>
    /// <example>RA[ 20,ab100r.bmp,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,61,n]</example>
    /// <example>RA[ 21, NODATA,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,0,n]</example>
    /// <example>RA[ 21,000030.bmp,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,61,n]</example>
    /// <example>RA[ 21, NODATA,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,61,n]</example>
    /// <example>RA[ 21, NODATA,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,0,n]</example>
    /// <example>RA[ 21, NODATA,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,0,n]</example>
    /// <example>RA[ 21, NODATA,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,61,n]</example>
    /// <example>RA[ 21,000030.bmp,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,0,n]</example>
    /// <example>RA[ 21,000162.bmp,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,61,n]</example>
    /// <example>RA[ 21, NODATA,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,61,n]</example>
    /// <example>RA[ 21,000030.bmp,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,0,n]</example>
    /// <example>RA[ 21, NODATA,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,0,n]</example>
    /// <example>RA[ 21, NODATA,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,61,n]</example>
    /// <example>RA[ 21, NODATA,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,0,n]</example>
    /// <example>RA[ 21, NODATA,NODATA,NODATA,l,l,l,l,l,l,l,l,NODATA,0,n]</example>
    public class RA
    {
        /// <summary>
        /// Examples pad values with leading spaces and fill unused fields with NODATA rather than
        /// leaving them out, so each value keeps its place.
        /// </summary>
        private const string Identifier = "RA";

        public enum Attributes
        {
            /// <summary>
            /// Member order is the field order, Nr = 0 through Farbe = 14. Inserting or moving a
            /// member renumbers every later field, so lookups by position would pick the wrong
            /// value.
            /// </summary>
            Nr, FName, Pen, Trans, GeoLUx, GeoLUy, GeoROx, GeoROy, BmpLUx, BmpLUy, BmpROx, BmpROy, Stufe, Dig, Farbe
        }
    }
}
