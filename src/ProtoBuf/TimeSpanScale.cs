/*
 * Unit codes for encoded time spans, Days 0 through Ticks 5, plus MinMax at 15.
 */
namespace ProtoBuf
{
    internal enum TimeSpanScale
    {
        Days = 0,
        Hours = 1,
        Minutes = 2,
        Seconds = 3,
        Milliseconds = 4,
        Ticks = 5,
        MinMax = 15
    }
}
