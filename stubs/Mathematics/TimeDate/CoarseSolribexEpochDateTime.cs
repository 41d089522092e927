// Stand-in for Solribex.Mathematics: a coarse (whole-second) date and time.
using System;
using System.Globalization;

namespace Solribex.Mathematics.Model.TimeDate
{
    public readonly struct CoarseSolribexEpochDateTime
    {
        public CoarseSolribexEpochDateTime(DateTime dateTime)
        {
            DateTime = new DateTime(dateTime.Ticks - dateTime.Ticks % TimeSpan.TicksPerSecond, dateTime.Kind);
        }

        public DateTime DateTime { get; }

        public override string ToString()
        {
            return DateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
