using System;

namespace SolbeDex.Algorithms.Helper
{
   /// <summary>
   /// Implements methods supports calculation within the ETRS (European Terrestrial Reference System ETRS89)
   /// </summary>
    public static class ETRS89
    {
       /// <summary>
       /// Calculation of local distance two-dimensional within the ETRS (ETRS89)
       /// </summary>
       /// <param name="meanRadiusGaussianSphere">Average radius of Gauss sphere (Main point PKT North East)</param>
       /// <param name="euclideanDistance">Horizontal distance (Distance PKT North-East)</param>
       /// <param name="averageEastValue">Middle Easting (East value of end and start points</param>
       /// <param name="averageEllipsoidalHeight">Middle ellipsoidal height (Ellipsoidal height of end and start points) </param>
       /// <returns></returns>
       public static double GetLocalDistance2D(double meanRadiusGaussianSphere, double euclideanDistance, double averageEastValue, double averageEllipsoidalHeight)
       {
            // Scale factor
            double SFactor = (1 + (Math.Pow((averageEastValue - 500), 2) / (2 * Math.Pow(((meanRadiusGaussianSphere) / 1000), 2)))) * 0.9996;
            // The distance is divided by the scale factor and stretched by height over radius. For
            // example, with easting 500 the factor is exactly 0.9996, so 1000 at height 0 becomes
            // about 1000.4.
            return (euclideanDistance/ SFactor) * (1 + (averageEllipsoidalHeight / meanRadiusGaussianSphere));

       } 
       /// <summary>
       /// Calculation of the local distance three-dimensional based on the ETRS (ETRS89)
       /// </summary>
       /// <param name="localDistance2D">Distance between two points including the average ellipsoidal height</param>
       /// <param name="meanRadiusGaussianSphere">Average radius of Gauss sphere (Main point PKT North East)</param>
       /// <param name="averageEllipsoidalHeight">Middle ellipsoidal height (Ellipsoidal height of end and start points</param>
       /// <param name="zValuePNr1">Ellipsoidal height (Ellipsoidal height of start)</param>
       /// <param name="zValuePNr2">Ellipsoidal height (Ellipsoidal height of end)</param>
       /// <returns></returns>
       public static double GetLocalDistance3D(double localDistance2D, double meanRadiusGaussianSphere, double averageEllipsoidalHeight, double zValuePNr1, double zValuePNr2)
       {
            // Radius PKT NR1 and PKT NR2 
            double RadiusPNR = Math.Asin((localDistance2D / 2) / (meanRadiusGaussianSphere + averageEllipsoidalHeight));

            // This is the law of cosines on two radii, R plus each point's height, that enclose
            // the central angle 2 times RadiusPNR. When both heights equal the mean height, the
            // result reduces to localDistance2D.
            return Math.Sqrt((Math.Pow((meanRadiusGaussianSphere + zValuePNr1), 2)) + (Math.Pow((meanRadiusGaussianSphere + zValuePNr2), 2)) -
            2 * (meanRadiusGaussianSphere + zValuePNr1) * (meanRadiusGaussianSphere + zValuePNr2) * Math.Cos(2 * RadiusPNR));
            
       }
        
       
    }
}
