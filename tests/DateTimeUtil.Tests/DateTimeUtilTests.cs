/*
 * Tests the DateTime extensions BetweenRange, AbsoluteStart and AbsoluteEnd, which compare and
 * clamp values by whole days.
 */
using System;
using Xunit;

namespace DateTimeUtil.Tests
{
    public class DateTimeUtilTests
    {
        [Fact]
        public void BetweenRangeWidensBothBoundsToWholeDays()
        {
            var from = new DateTime(2024, 3, 5, 9, 0, 0);
            var to = new DateTime(2024, 3, 5, 10, 0, 0);
            // From is 09:00 and to is 10:00 on 5 March, yet midnight and 23:59:59 of that day pass
            // while the neighbouring days fail, so both bounds widen to the whole day.
            Assert.True(new DateTime(2024, 3, 5, 0, 0, 0).BetweenRange(from, to));
            Assert.True(new DateTime(2024, 3, 5, 23, 59, 59).BetweenRange(from, to));
            Assert.False(new DateTime(2024, 3, 6, 0, 0, 0).BetweenRange(from, to));
            Assert.False(new DateTime(2024, 3, 4, 23, 59, 59).BetweenRange(from, to));
        }

        [Fact]
        public void BetweenRangeIsFalseWhenTheRangeIsReversed()
        {
            var day = new DateTime(2024, 3, 5, 12, 0, 0);
            // A reversed range is not swapped; it matches nothing.
            Assert.False(day.BetweenRange(day.AddDays(1), day.AddDays(-1)));
        }

        [Fact]
        public void AbsoluteStartAndEndBoundTheDayAndKeepTheKind()
        {
            var value = new DateTime(2024, 2, 29, 13, 45, 10, DateTimeKind.Utc);
            Assert.Equal(new DateTime(2024, 2, 29, 0, 0, 0, DateTimeKind.Utc), value.AbsoluteStart());
            // This check is needed apart from the line above, since DateTime equality ignores
            // Kind.
            Assert.Equal(DateTimeKind.Utc, value.AbsoluteStart().Kind);
            // 2024 is a leap year, so 29 February ends one tick before 1 March. The expected value
            // carries no Kind, which equality ignores.
            Assert.Equal(new DateTime(2024, 3, 1).AddTicks(-1), value.AbsoluteEnd());
        }

        [Fact]
        public void AbsoluteEndOfTheLastDayThrows()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => DateTime.MaxValue.AbsoluteEnd());
        }
    }
}
