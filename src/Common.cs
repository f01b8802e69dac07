/*
 * Holds the constants the price calculator multiplies by: the 24 karat scale, the 1000 point
 * scale, the gravity offset and the tola factor.
 */
namespace GoldLabCalculator
{
    public static class Common
    {
        public static void Init()
        {
            KaratMultiplier = 24m;
            PointMultiplier = 1000m;
            Gravity = 0.052m;
            TolaMultiplier = 11.664m;
        }

        public static decimal KaratMultiplier = 24m;
        public static decimal PointMultiplier = 1000m;
        public static decimal Gravity = 0.052m;
        public static decimal TolaMultiplier = 11.664m;
    }
}
