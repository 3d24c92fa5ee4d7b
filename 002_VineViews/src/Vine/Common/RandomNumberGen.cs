/*
 * Shared, lazily created wrapper around System.Random that returns integers from an inclusive
 * range.
 */
using System;

namespace Vine.Common
{
    public class RandomNumberGen
    {
        private static RandomNumberGen _current;
        private Random _rand;
        public static RandomNumberGen Current
        {
            get
            {
                if (_current == null)
                    _current = new RandomNumberGen();
                return _current;
            }
        }

        public RandomNumberGen()
        {
            _rand = new Random();
        }

        public int IntRange(int startInclusive, int endInclusive)
        {
            // Random.Next excludes its upper bound, hence the +1. For example, IntRange(1, 6)
            // yields 1 through 6.
            return _rand.Next(startInclusive, endInclusive + 1);
        }
    }
}
