// Stand-in for the Qarth framework's RandomHelper: random numbers from one seedable generator.
using System;

namespace Qarth
{
    public static class RandomHelper
    {
        static int s_Seed = Environment.TickCount;
        static Random s_Random = new Random(s_Seed);

        public static int seed
        {
            get { return s_Seed; }
            set
            {
                s_Seed = value;
                s_Random = new Random(value);
            }
        }

        /// <summary>An int in [min, max): max is exclusive; max &lt;= min gives min.</summary>
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return s_Random.Next(min, max);
        }
    }
}
