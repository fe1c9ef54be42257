/*
 * Names the five PKRES fields in order: id, antrag, nbz, pa and pe at positions 0 to 4.
 */
namespace SolbeDex.Grafbat.Version9.DataTypeDefinitions.Punktnummernreservierung
{
    /// <example>PKRES[S000190001,830076,LD250,135336,135336]</example>
    public class PKRES
    {
        private const string Identifier = "PKRES";

        public enum Attributes
        {
            id, antrag, nbz, pa, pe
        }
    }
}
