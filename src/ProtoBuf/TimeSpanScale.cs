/*
 * Units for a serialized time value, Days 0 through Ticks 5. MinMax, at 15, lies outside that unit
 * range.
 */
namespace ProtoBuf
{
    /// <summary>
    /// Unit in which a serialized time value is expressed
    /// </summary>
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
