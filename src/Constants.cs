using System;

namespace mm
{
    static class Constants
    {
        /// <summary>
        /// Double.Epsilon is the smallest positive double, so with the default tolerance Equals
        /// only holds for values that differ by less than one ulp near zero.
        /// </summary>
        public const double EPSILON = Double.Epsilon;
        public const double SAMEPOINTEQUALITY = 0.0000000001;
        public const int SAMPLECIRCLESEGMENTS = 40;
        public const int BOUNDCIRCLESEGMENTS = 1000;
        public const double GROUNDMODELINGTOLERANCE = 0.00001;
        // epsilon on Double.Epsilon, joka on pienin mahdollinen desimaaliluku on double tietotyypille
        public static bool Equals(double a, double b, double eps = Double.Epsilon)
        {
            return (Math.Abs(a - b) < eps);
        }
    }
}
