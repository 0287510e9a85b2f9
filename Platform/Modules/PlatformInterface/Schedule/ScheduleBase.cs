using System;
using System.Collections.Generic;
using System.Linq;
using Lorvalor.Platform.Configuration.Types.Content;
using Lorvalor.Platform.Configuration.Types.Schedule;
using Lorvalor.Platform.Configuration.Utils;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule
{
    /// <summary>
    /// Zakladni vlastnosti a zpusoby chovani pro jakykoliv druh <see cref="ScheduleBase{T}"/> rozvrhu.<br/>
    /// Neimplementuje zadnou logiku ohledne prepinani sablon, to je ponechano na potomcich teto tridy.
    /// </summary>
    /// <typeparam name="T">Typ statickeho obsahu obsazeneho v <see cref="StaticContent"/>.</typeparam>
    public abstract class ScheduleBase<T> where T : Platform.Configuration.Interfaces.IContentSettings
    {
        /// <summary>
        /// ID tohoto plnovace (slouzi pro mapovani jednotlivych plans na schedule).
        /// </summary>
        public string Id { get; protected set; }

        /// <summary>
        /// Jmeno plnovace.
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// Nastaveni prelinani plnovace.
        /// </summary>
        public FadingSettings Fading { get; protected set; }

        /// <summary>
        /// Seznam tagu tohoto plnovace.
        /// </summary>
        public List<string> Tags { get; protected set; }

        /// <summary>
        /// Informace o mediaplanu pro tento plnovac.
        /// </summary>
        public List<Configuration.Types.MediaPlan> MediaPlan { get; protected set; }

        /// <summary>
        /// Delka zobrazovani plnovace.
        /// </summary>
        public Configuration.Types.PlayLength Length { get; protected set; }

        /// <summary>
        /// Transparentnost plnovace.<br/>
        /// double (min 0; max 1)
        /// </summary>
        public double Transparency { get; protected set; }

        /// <summary>
        /// Aktualni zvuk plnovace.<br/>
        /// double (min 0; max 1)
        /// </summary>
        public double Volume { get; protected set; }

        /// <summary>
        /// Staticky obsah zabrany nekterym z elementu v <see cref="StaticContentSettings{T}"/>.
        /// </summary>
        public StaticContentSettings<T> StaticContent { get; protected set; }

        /// <summary>
        /// Konstruktor bere vstup z potomka konkretniho scheduleru.
        /// </summary>
        /// <param name="settings">Konfiguracni struktura pro plnovac.</param>
        public ScheduleBase(ScheduleSettings<T> settings)
        {
            Id = settings.Id;
            Name = settings.Name;
            Fading = settings.Fading;
            Tags = settings.Tags;
            MediaPlan = settings.MediaPlan;
            Length = settings.Length;
            Transparency = settings.Transparency;
            Volume = settings.Volume;
            StaticContent = settings.StaticContent;
        }

        #region MediaPlan methods

        /// <summary>
        /// Zjisti, zda je element relevantni v aktualnim case.<br/>
        /// Slouzi pro filtrovani schedulu, kde je delka Local a je v Mediaplanu uvedeno, ze nema byt zobrazen v dany cas.
        /// </summary>
        /// <param name="plans">Seznam rozvrhu, ktere je nutno zkontrolovat.</param>
        /// <returns><c>true</c> pokud je mozne scheduler v tento cas zobrazit, <c>false</c> pokud ne.</returns>
        protected bool AllowedByMediaPlan(List<Configuration.Types.MediaPlan> plans)
        {
            // pokud je plan == null nebo pokud je prazdny, bude zobrazen
            if (plans == null || plans.Count == 0)
                return true;

            // pokud kterykoliv z planu bude povazovan za validni, tzn. aktualni cas je v jeho povolenem rozsahu,
            // bude se element zobrazovat jinak ne
            return plans.Any(p => AllowedByMediaPlan(p));
        }

        /// <summary>
        /// Zjisti, zda je element relevantni v aktualnim case.<br/>
        /// Slouzi pro filtrovani schedulu, kde je delka Local a je v Mediaplanu uvedeno, ze nema byt zobrazen v dany cas.
        /// </summary>
        /// <param name="plan">Plan, ktery je nutno zkontrolovat.</param>
        /// <returns><c>true</c> pokud je mozne scheduler v tento cas zobrazit, <c>false</c> pokud ne.</returns>
        protected bool AllowedByMediaPlan(Configuration.Types.MediaPlan plan)
        {
            return AllowedByMediaPlan(plan, DateTime.Now);
        }

        /// <summary>
        /// Zjisti, zda je element relevantni v dany cas.<br/>
        /// Slouzi pro filtrovani schedulu, kde je delka Local a je v Mediaplanu uvedeno, ze nema byt zobrazen v dany cas.
        /// </summary>
        /// <param name="plan">Plan, ktery je nutno zkontrolovat.</param>
        /// <param name="date">Cas, ktery bude testovan oproti intervalu rozvrhu.</param>
        /// <returns><c>true</c> pokud je mozne scheduler v tento cas zobrazit, <c>false</c> pokud ne.</returns>
        protected bool AllowedByMediaPlan(Configuration.Types.MediaPlan plan, DateTime date)
        {
            if (plan == null)
                return true;

            // pokud je ParentMediaPlan != null je to eventlock a
            // ten neobsahuje jiny vlastni time interval, proto kontrolovat pouze s ohledem na StartDate - EndDate
            if (plan.ParentMediaPlan != null && plan.IntervalDefinition == null)
            {
                // A plan with a parent and no interval blocks playback: it returns false inside
                // its StartDate–EndDate window and true everywhere else.
                if (plan.StartDate < date && plan.EndDate > date)
                {
                    return false;
                }

                return true;
            }

            // These bounds are checked before any interval logic, so repeats never extend past
            // EndDate. A null StartDate or EndDate compares false and lets the date through.
            if (plan.StartDate > date)
                return false;

            if (plan.EndDate < date)
                return false;

            // BackgroundEvent
            if (plan.IntervalDefinition == null)
            {
                if (plan.StartDate < date && plan.EndDate > date)
                {
                    return true;
                }

                return false;
            }

            // Day plans: whole days from StartDate to the checked date, so repeats counts the
            // occurrences so far for the cap below, and the remainder test matches every
            // IntervalCount-th day.
            if (plan.IntervalDefinition.Type == Configuration.Types.TimeIntervalDefinition.TimeIntervalBaseType.Day)
            {
                int days = (int)((date - (DateTime)plan.StartDate).TotalDays);
                int repeats = (int)(days / plan.IntervalDefinition.IntervalCount);

                if (days % plan.IntervalDefinition.IntervalCount == 0)
                {
                    // ExtraInfo, when it is neither null, "NO" nor empty, caps the number of repeats.
                    // A non-numeric one makes int.Parse throw.
                    if (plan.IntervalDefinition.ExtraInfo != null &&
                        !plan.IntervalDefinition.ExtraInfo.ToUpper().Equals("NO") &&
                        !plan.IntervalDefinition.ExtraInfo.Equals(string.Empty) &&
                        repeats >= int.Parse(plan.IntervalDefinition.ExtraInfo))
                    {
                        return false;
                    }

                    int year = date.Year;
                    int month = date.Month;
                    int day = date.Day;
                    int hour = ((DateTime)plan.StartDate).Hour;
                    int minute = ((DateTime)plan.StartDate).Minute;
                    int seconds = ((DateTime)plan.StartDate).Second;

                    // The occurrence keeps the checked date's calendar day and takes only the time
                    // of day from StartDate. Both ends are exclusive, so a date exactly at start
                    // or end is not allowed.
                    var start = new DateTime(year, month, day, hour, minute, seconds);
                    // EventLength must have a value on every repeating plan. Otherwise .Value
                    // throws InvalidOperationException.
                    var end = start.AddSeconds(plan.EventLength.Value.TotalSeconds);

                    return start < date && end > date;
                }
            }
            else if (plan.IntervalDefinition.Type == Configuration.Types.TimeIntervalDefinition.TimeIntervalBaseType.Week)
            {
                // Whole weeks, counted like the day case. For example, a date 15 days after
                // StartDate gives 15/7 = 2 weeks, which is a match when IntervalCount is 2.
                int weeks = (int)((date - (DateTime)plan.StartDate).TotalDays / 7d);
                int repeats = (int)(weeks / plan.IntervalDefinition.IntervalCount);

                if (weeks % plan.IntervalDefinition.IntervalCount == 0)
                {
                    if (plan.IntervalDefinition.ExtraInfo != null &&
                        plan.IntervalDefinition.ExtraInfo != string.Empty &&
                        plan.IntervalDefinition.ExtraInfo.ToUpper() != "NO" &&
                        repeats >= int.Parse(plan.IntervalDefinition.ExtraInfo))
                    {
                        return false;
                    }

                    bool isDay = false;
                    // The week matches only if the checked date's weekday is one of AffectedDays.
                    plan.IntervalDefinition.AffectedDays.ForEach(day =>
                    {
                        if (date.DayOfWeek == day.ToDayOfWeek())
                        {
                            isDay = true;
                        }
                    });

                    if (isDay)
                    {
                        int year = date.Year;
                        int month = date.Month;
                        int day = date.Day;
                        int hour = ((DateTime)plan.StartDate).Hour;
                        int minute = ((DateTime)plan.StartDate).Minute;
                        int seconds = ((DateTime)plan.StartDate).Second;

                        var start = new DateTime(year, month, day, hour, minute, seconds);
                        var end = start.AddSeconds(plan.EventLength.Value.TotalSeconds);

                        return start < date && end > date;
                    }
                }
            }
            else if (plan.IntervalDefinition.Type == Configuration.Types.TimeIntervalDefinition.TimeIntervalBaseType.Month)
            {
                // Months between StartDate and date, as computed by DaysTool. The repeat and cap
                // rules are the same as for days and weeks.
                int months = DaysTool.GetMonthsDifference((DateTime)plan.StartDate, date);
                int repeats = (int)(months / plan.IntervalDefinition.IntervalCount);

                if (months % plan.IntervalDefinition.IntervalCount == 0)
                {
                    if (plan.IntervalDefinition.ExtraInfo != null &&
                        plan.IntervalDefinition.ExtraInfo != string.Empty &&
                        plan.IntervalDefinition.ExtraInfo.ToUpper() != "NO" &&
                        repeats >= int.Parse(plan.IntervalDefinition.ExtraInfo))
                    {
                        return false;
                    }

                    // The monthly form needs both Day and DayOrderNumber. Without either one it
                    // falls through to false.
                    if (plan.IntervalDefinition.Day != null)
                    {
                        if (plan.IntervalDefinition.DayOrderNumber != null)
                        {
                            int weekDay = (int)plan.IntervalDefinition.Day;
                            int dayOrderNumber = (int)plan.IntervalDefinition.DayOrderNumber;

                            int iteration = 0;
                            DateTime start = (DateTime)plan.StartDate;
                            DateTime end = start;

                            // The loop finds the dayOrderNumber-th occurrence of weekDay in the
                            // checked month. For example, Day=Tuesday and DayOrderNumber=2 picks the
                            // second Tuesday. If the month has no such occurrence, start and end
                            // stay equal, so the date is not allowed.
                            for (int c = 1; c <= DateTime.DaysInMonth(date.Year, date.Month); c++)
                            {
                                DateTime d = new DateTime(date.Year, date.Month, c);

                                if ((int)d.DayOfWeek.ToWeekDay() == weekDay)
                                {
                                    if (++iteration == dayOrderNumber)
                                    {
                                        int year = date.Year;
                                        int month = date.Month;
                                        int day = c;
                                        int hour = ((DateTime)plan.StartDate).Hour;
                                        int minute = ((DateTime)plan.StartDate).Minute;
                                        int seconds = ((DateTime)plan.StartDate).Second;

                                        start = new DateTime(year, month, day, hour, minute, seconds);
                                        end = start.AddSeconds(plan.EventLength.Value.TotalSeconds);
                                        break;
                                    }
                                }
                            }

                            return start < date && end > date;
                        }
                    }
                }
            }

            // Any date that doesn't fall on a matching occurrence, or has an unknown interval
            // type, is not allowed.
            return false;
        }

        /// <summary>
        /// Vrati cas startu dalsiho nejblizsiho rozvrhu v seznamu.
        /// </summary>
        /// <param name="plans">Kolekce rozvrhu, ktere se kontroluji.</param>
        /// <returns>Vraci <see cref="DateTime.MaxValue"/>, pokud jsou vsechny rozvrhy neplatne.</returns>
        protected DateTime NextScheduleDateTime(List<Configuration.Types.MediaPlan> plans)
        {
            // This throws on a null or empty list, unlike AllowedByMediaPlan. Default(DateTime)
            // results from individual plans win the minimum.
            return plans.Min(p => NextScheduleDateTime(p));
        }

        /// <summary>
        /// Vrati cas startu dalsiho rozvrhu (pokud jeste nezacal, jinak <see cref="DateTime.Now"/>).
        /// </summary>
        /// <param name="plan">Rozvrh, ktery se kontroluje.</param>
        /// <returns>Vraci <see cref="DateTime.MaxValue"/>, pokud je neplatny.</returns>
        protected DateTime NextScheduleDateTime(Configuration.Types.MediaPlan plan)
        {
            return NextScheduleDateTime(plan, DateTime.Now);
        }

        /// <summary>
        /// Vrati cas startu dalsiho nejblizsiho rozvrhu v zadanem case (<paramref name="date"/>) nebo <see cref="DateTime.Now"/>.
        /// </summary>
        /// <param name="plan">Rozvrh, ktery se kontroluje.</param>
        /// <param name="date">Cas, ktery se pouzije pro kontrolu rozvrhu <paramref name="plan"/>.</param>
        /// <returns>Vraci <see cref="DateTime.MaxValue"/>, pokud je neplatny.</returns>
        protected DateTime NextScheduleDateTime(Configuration.Types.MediaPlan plan, DateTime date)
        {
            // A null plan counts as starting at the reference date.
            if (plan == null)
                return date;

            if (plan.ParentMediaPlan != null)
            {
                // Plans with a parent never give a real start time, so they return MaxValue and
                // leave the minimum to the other plans.
                return DateTime.MaxValue;
            }

            if (plan.StartDate > date)
                return plan.StartDate.Value;

            // BackgroundEvent
            if (plan.IntervalDefinition == null)
            {
                // Without an interval, the plan plays now while date is strictly inside its
                // window. After the window it never plays again and MaxValue is returned.
                if ((plan.StartDate < date) && (plan.EndDate > date))
                    return date;

                return DateTime.MaxValue;
            }

            if (plan.IntervalDefinition.Type == Configuration.Types.TimeIntervalDefinition.TimeIntervalBaseType.Day)
            {
                // Calendar days from StartDate's day, so the remainder is zero on every day that has
                // an occurrence, whatever date's time of day.
                double days = (date.Date - ((DateTime)plan.StartDate).Date).TotalDays;
                double repeats = days / plan.IntervalDefinition.IntervalCount;
                double remainder = days % plan.IntervalDefinition.IntervalCount;
                if (remainder == 0)
                {
                    if (plan.IntervalDefinition.ExtraInfo != null &&
                        !plan.IntervalDefinition.ExtraInfo.ToUpper().Equals("NO") &&
                        !plan.IntervalDefinition.ExtraInfo.Equals(string.Empty) &&
                        repeats >= int.Parse(plan.IntervalDefinition.ExtraInfo))
                    {
                        // Once the repeat cap is reached, the plan never starts again.
                        return DateTime.MaxValue;
                    }

                    int year = date.Year;
                    int month = date.Month;
                    int day = date.Day;
                    int hour = ((DateTime)plan.StartDate).Hour;
                    int minute = ((DateTime)plan.StartDate).Minute;
                    int seconds = ((DateTime)plan.StartDate).Second;

                    var start = new DateTime(year, month, day, hour, minute, seconds);
                    var end = start.AddSeconds(plan.EventLength.Value.TotalSeconds);

                    if (start < date && end > date)
                    {
                        return date;
                    }

                    // If today's occurrence has already ended, the next one is IntervalCount days
                    // later.
                    return start > date ? start : start.AddDays(plan.IntervalDefinition.IntervalCount);
                }
                else
                {
                    int year = date.Year;
                    int month = date.Month;
                    int day = date.Day;
                    int hour = ((DateTime)plan.StartDate).Hour;
                    int minute = ((DateTime)plan.StartDate).Minute;
                    int seconds = ((DateTime)plan.StartDate).Second;

                    var start = new DateTime(year, month, day, hour, minute, seconds);

                    // The remainder counts the days since the last repeat day, so this adds the
                    // days left to the next one. For example, IntervalCount 3 and remainder 1 gives
                    // +2 days.
                    return start.AddDays(plan.IntervalDefinition.IntervalCount - remainder);
                }
            }
            else if (plan.IntervalDefinition.Type == Configuration.Types.TimeIntervalDefinition.TimeIntervalBaseType.Week)
            {
                // The cast applies to TotalDays before the division, so this is integer week
                // division. Dividing by IntervalCount may also truncate, depending on its type.
                int weeks = (int)(date - (DateTime)plan.StartDate).TotalDays / 7;
                double repeats = weeks / plan.IntervalDefinition.IntervalCount;
                double remainder = weeks % plan.IntervalDefinition.IntervalCount;
                if (remainder == 0)
                {
                    if (plan.IntervalDefinition.ExtraInfo != null &&
                        plan.IntervalDefinition.ExtraInfo != string.Empty &&
                        plan.IntervalDefinition.ExtraInfo.ToUpper() != "NO" &&
                        repeats >= int.Parse(plan.IntervalDefinition.ExtraInfo))
                    {
                        return DateTime.MaxValue;
                    }

                    bool isDay = false;
                    plan.IntervalDefinition.AffectedDays.ForEach(day =>
                    {
                        if (date.DayOfWeek == day.ToDayOfWeek())
                        {
                            isDay = true;
                        }
                    });

                    // If the date is not an affected weekday, the next start is searched below.
                    if (isDay)
                    {
                        int year = date.Year;
                        int month = date.Month;
                        int day = date.Day;
                        int hour = ((DateTime)plan.StartDate).Hour;
                        int minute = ((DateTime)plan.StartDate).Minute;
                        int seconds = ((DateTime)plan.StartDate).Second;

                        var start = new DateTime(year, month, day, hour, minute, seconds);
                        var end = start.AddSeconds(plan.EventLength.Value.TotalSeconds);

                        if (start < date && end > date)
                        {
                            return date;
                        }

                        // After a passed occurrence the next one may be another affected day of
                        // this week or of a later repeated week.
                        return start > date ? start : NextAllowedStart(plan, date);
                    }

                    return NextAllowedStart(plan, date);
                }
                else
                {
                    // The next start is the first affected day of the next repeated week.
                    return NextAllowedStart(plan, date);
                }
            }
            else if (plan.IntervalDefinition.Type == Configuration.Types.TimeIntervalDefinition.TimeIntervalBaseType.Month)
            {
                int months = DaysTool.GetMonthsDifference((DateTime)plan.StartDate, date);
                double repeats = months / plan.IntervalDefinition.IntervalCount;
                double remainder = months % plan.IntervalDefinition.IntervalCount;
                if (remainder == 0)
                {
                    if (plan.IntervalDefinition.ExtraInfo != null &&
                        plan.IntervalDefinition.ExtraInfo != string.Empty &&
                        plan.IntervalDefinition.ExtraInfo.ToUpper() != "NO" &&
                        repeats >= int.Parse(plan.IntervalDefinition.ExtraInfo))
                    {
                        return DateTime.MaxValue;
                    }

                    if (plan.IntervalDefinition.Day != null)
                    {
                        if (plan.IntervalDefinition.DayOrderNumber != null)
                        {
                            int weekDay = (int)plan.IntervalDefinition.Day;
                            int dayOrderNumber = (int)plan.IntervalDefinition.DayOrderNumber;

                            int iteration = 0;
                            DateTime start = (DateTime)plan.StartDate;
                            DateTime end = start;

                            for (int c = 1; c <= DateTime.DaysInMonth(date.Year, date.Month); c++)
                            {
                                DateTime d = new DateTime(date.Year, date.Month, c);

                                if ((int)d.DayOfWeek.ToWeekDay() == weekDay)
                                {
                                    if (++iteration == dayOrderNumber)
                                    {
                                        int year = date.Year;
                                        int month = date.Month;
                                        int day = c;
                                        int hour = ((DateTime)plan.StartDate).Hour;
                                        int minute = ((DateTime)plan.StartDate).Minute;
                                        int seconds = ((DateTime)plan.StartDate).Second;

                                        start = new DateTime(year, month, day, hour, minute, seconds);
                                        end = start.AddSeconds(plan.EventLength.Value.TotalSeconds);
                                        break;
                                    }
                                }
                            }

                            if (start < date && end > date)
                            {
                                return date;
                            }

                            // After a passed or missing occurrence, the next one is the ordered
                            // weekday of a later repeated month.
                            return start > date ? start : NextAllowedStart(plan, date);
                        }
                    }
                }
                else
                {
                    // The next start is the ordered weekday of the next repeated month.
                    return NextAllowedStart(plan, date);
                }
            }

            // Unknown interval types, and monthly plans without Day or DayOrderNumber, never
            // start.
            return DateTime.MaxValue;
        }

        /// <summary>
        /// Vrati nejblizsi start rozvrhu v nekterem z dalsich dnu po <paramref name="date"/>, v case dne ze StartDate.
        /// </summary>
        /// <returns>Vraci <see cref="DateTime.MaxValue"/>, pokud pred EndDate zadny neni.</returns>
        private DateTime NextAllowedStart(Configuration.Types.MediaPlan plan, DateTime date)
        {
            for (var start = date.Date.AddDays(1).Add(((DateTime)plan.StartDate).TimeOfDay); start < plan.EndDate; start = start.AddDays(1))
            {
                // A day has a start when the plan allows the moment just after it.
                if (AllowedByMediaPlan(plan, start.AddTicks(1)))
                    return start;
            }

            return DateTime.MaxValue;
        }

        #endregion MediaPlan methods
    }
}
