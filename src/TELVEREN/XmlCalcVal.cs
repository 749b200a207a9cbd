/*
 * Converts distances in metres to degrees of longitude and latitude on a spherical model.
 */
using System;

namespace TELVEREN
{
    public static class XmlCalcVal
    {
        /// <summary>
        /// メートルを経度に変換
        /// </summary>
        /// <param name="meter"></param>
        /// <param name="lat"></param>
        /// <returns></returns>
        public static double MeterToLon(double meter, double lat)
        {
            double r = 6366197.7236758135;
            // The circle of latitude shrinks with cos(lat). Example: at lat 0 one degree is
            // r·2π/360 ≈ 111,111 m, so 1000 m gives about 0.009°; at lat 60 this halves to about
            // 55,556 m, so 1000 m gives about 0.018°.
            double circleOfLatitudeRadius = Math.Cos(lat / 180 * Math.PI) * r;
            double meterPerDegree = circleOfLatitudeRadius * 2 * Math.PI / 360;
            return meter / meterPerDegree;
        }

        /// <summary>
        /// メートルを緯度に変換
        /// </summary>
        /// <param name="meter"></param>
        /// <returns></returns>
        public static double MeterToLat(double meter)
        {
            return meter / 111263.283;
        }
    }
}
