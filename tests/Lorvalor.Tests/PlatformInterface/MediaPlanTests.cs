/*
 * Checks the media plan rules in ScheduleBase: whether a recurring plan allows a given moment, and
 * when it next starts. PlanRules subclasses ScheduleBase only to expose its protected
 * AllowedByMediaPlan and NextScheduleDateTime. Plan builds a one-year plan of one-hour events
 * whose interval type, count, repeat cap in ExtraInfo and weekdays vary per test, with the monthly
 * rule fixed to the first Monday. Next returns DateTime.MaxValue when a plan has no further start
 * of its own.
 */
using System;
using System.Collections.Generic;
using Lorvalor.Platform.Configuration.Types;
using Lorvalor.Platform.Configuration.Types.Schedule;
using Lorvalor.Platform.Modules.PlatformInterface.Schedule;
using Xunit;
using Interval = Lorvalor.Platform.Configuration.Types.TimeIntervalDefinition.TimeIntervalBaseType;

namespace Lorvalor.Tests.PlatformInterface
{
    public class MediaPlanTests
    {
        private class PlanRules : ScheduleBase<TestMedium>
        {
            public PlanRules() : base(new SequencePlaylistSettings<TestMedium>())
            {
            }

            public bool Allowed(MediaPlan plan, DateTime date) => AllowedByMediaPlan(plan, date);

            public DateTime Next(MediaPlan plan, DateTime date) => NextScheduleDateTime(plan, date);
        }

        /// <summary>
        /// Events start at the plan start's time of day and last an hour, so at 10:00 starts 10:30
        /// falls inside an event and 12:00 outside.
        /// </summary>
        private static MediaPlan Plan(DateTime start, Interval type, int count, string cap, params WeekDay[] days) => new MediaPlan
        {
            StartDate = start,
            EndDate = start.AddYears(1),
            EventLength = TimeSpan.FromHours(1),
            IntervalDefinition = new TimeIntervalDefinition
            {
                Type = type,
                IntervalCount = count,
                ExtraInfo = cap,
                AffectedDays = new List<WeekDay>(days),
                Day = WeekDay.Monday,
                DayOrderNumber = 1
            }
        };

        [Theory]
        [InlineData(Interval.Day, "2026-01-02 10:30", "2026-01-04 10:30")]
        [InlineData(Interval.Week, "2026-01-12 10:30", "2026-01-19 10:30")]
        [InlineData(Interval.Month, "2026-02-02 10:30", "2026-03-02 10:30")]
        public void RepeatCapStopsThePlanAfterItsRepeats(Interval type, string withinCap, string pastCap)
        {
            // Daily and monthly plans start on Thursday 1 January 2026, four days before Monday 5
            // January, where weekly plans start. With count 1 and cap "2", only the first two
            // occurrences run: 1–2 January, 5 and 12 January, or 5 January and 2 February.
            var plan = Plan(new DateTime(2026, 1, 5, 10, 0, 0).AddDays(type == Interval.Week ? 0 : -4), type, 1, "2", WeekDay.Monday);
            var rules = new PlanRules();

            Assert.True(rules.Allowed(plan, DateTime.Parse(withinCap)));
            Assert.False(rules.Allowed(plan, DateTime.Parse(pastCap)));
            // Once the cap is passed there is no next start, so MaxValue comes back.
            Assert.Equal(DateTime.MaxValue, rules.Next(plan, DateTime.Parse(pastCap)));
        }

        [Theory]
        [InlineData(Interval.Day, 3, "2026-01-02 12:00", "2026-01-04 10:00")]
        [InlineData(Interval.Week, 2, "2026-01-13 12:00", "2026-01-20 10:00")]
        [InlineData(Interval.Day, 1, "2026-01-02 10:30", "2026-01-02 10:30")]
        [InlineData(Interval.Week, 2, "2026-01-19 12:00", "2026-01-20 10:00")]
        [InlineData(Interval.Week, 2, "2026-01-18 12:00", "2026-01-20 10:00")]
        [InlineData(Interval.Month, 2, "2026-02-10 12:00", "2026-03-02 10:00")]
        public void NextStartIsTheNextRepeat(Interval type, int count, string now, string expected)
        {
            var start = type == Interval.Week ? new DateTime(2026, 1, 5, 10, 0, 0) : new DateTime(2026, 1, 1, 10, 0, 0);
            var plan = Plan(start, type, count, string.Empty, WeekDay.Tuesday);

            Assert.Equal(DateTime.Parse(expected), new PlanRules().Next(plan, DateTime.Parse(now)));
        }

        [Fact]
        public void MonthWithoutTheOrderedWeekdayHasNoOccurrence()
        {
            var plan = Plan(new DateTime(2026, 1, 1, 10, 0, 0), Interval.Month, 1, string.Empty);
            // January and February 2026 have only four Mondays each, while March has a fifth on
            // the 30th.
            plan.IntervalDefinition.DayOrderNumber = 5;
            var rules = new PlanRules();

            Assert.False(rules.Allowed(plan, DateTime.Parse("2026-01-20 12:00")));
            Assert.True(rules.Allowed(plan, DateTime.Parse("2026-03-30 10:30")));
            Assert.Equal(DateTime.Parse("2026-03-30 10:00"), rules.Next(plan, DateTime.Parse("2026-01-20 12:00")));
        }

        [Fact]
        public void PlansWithoutStartsOfTheirOwnLeaveTheNextStartToOthersAndNoCapIsNone()
        {
            var rules = new PlanRules();
            // A null cap means no limit, so the daily plan still runs on its third day.
            var daily = Plan(new DateTime(2026, 1, 1, 10, 0, 0), Interval.Day, 1, null);
            Assert.True(rules.Allowed(daily, DateTime.Parse("2026-01-03 10:30")));

            var eventLock = Plan(new DateTime(2026, 1, 1, 10, 0, 0), Interval.Day, 1, null);
            // A plan with a parent, and a monthly plan with no weekday, have no starts of their
            // own and both give MaxValue.
            eventLock.ParentMediaPlan = daily;
            var monthly = Plan(new DateTime(2026, 1, 1, 10, 0, 0), Interval.Month, 1, string.Empty);
            monthly.IntervalDefinition.Day = null;

            Assert.Equal(DateTime.MaxValue, rules.Next(eventLock, DateTime.Parse("2026-01-03 12:00")));
            Assert.Equal(DateTime.MaxValue, rules.Next(monthly, DateTime.Parse("2026-01-03 12:00")));
        }
    }
}
