/*
 * Hands out process-wide unique outline ids, counting up from 1.
 */
using System.Threading;

namespace CSUtility
{
    public class GenId
    {
        static readonly GenId instance = new GenId();
        long last;

        public static GenId Instance() { return instance; }

        public long GetID() { return Interlocked.Increment(ref last); }
    }
}
