/*
 * Turns dynamic playlist settings into a DynamicScheduler of PlaylistItem entries and keeps the
 * current and next content chosen by it. The constructor maps each playlist entry to an item
 * carrying its content id, priority, interval length and repeat period, plus a DayTimeConstraint
 * when the entry has a media plan. It then primes the state by scheduling once and advancing once.
 * Each ItemPlayFinished call moves NextContent into CurrentContent and asks the scheduler for the
 * following item, which is matched back to the playlist by content id, so only one item ahead is
 * ever known.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Subjects;
using Lorvalor.Platform.Configuration.Interfaces;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
using Lorvalor.Platform.Configuration.Types.Schedule;
using Lorvalor.Platform.Modules.PlatformInterface.Exceptions;
using Lorvalor.Platform.Configuration.Types;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule
{
    public class DynamicPlaylist<T> : ScheduleBase<T>, ISchedule<T>, IContentStructure<T>
        where T : IContentSettings
    {
        private List<DynamicContentSettings<T>> PlaylistContent { get; set; }
        private List<string> ExclusiveTags { get; set; }
        /// <summary>
        /// All timing state lives in this scheduler; the playlist only maps the ids it returns back
        /// to playlist content.
        /// </summary>
        private readonly DynamicScheduler<PlaylistItem> oldScheduler;

        public IContentStructureSettings<T> NextContent { get; private set; }
        public IContentStructureSettings<T> CurrentContent { get; private set; }

        public bool Durable { get; private set; }
        public int Cut { get; private set; }

        public List<T> UsedContent
        {
            get { throw new NotImplementedException(); }
        }

        public string MimeType
        {
            get { throw new NotImplementedException(); }
        }

        public Uri MediumUri
        {
            get { throw new NotImplementedException(); }
        }

        readonly Subject<Unit> playlistFinishedSubj;

        public DynamicPlaylist(DynamicPlaylistSettings<T> sett)
            : base(sett)
        {
            playlistFinishedSubj = new Subject<Unit>();

            PlaylistContent = sett.PlaylistContent;
            ExclusiveTags = sett.ExclusiveTags;
            Durable = sett.Durable;
            Cut = sett.Cut;

            // Repeat is read as seconds, so Repeat 600 gives a ten-minute period; an entry with
            // Repeat 0 gets a zero period, which DynamicScheduler leaves out of its items, so it
            // is never picked.
            var scheduleItems = PlaylistContent
                .Select(li => new PlaylistItem
                {
                    Id = li.Content.Id,
                    MediaPlans = li.Content.MediaPlan == null ? null : new List<IScheduleConstraint>
                    {
                        new DayTimeConstraint(li.Content.MediaPlan, AllowedByMediaPlan, NextScheduleDateTime)
                    },
                    SchedulePriority = li.Priority,
                    ScheduleTime = li.IntervalLength,
                    SchedulePeriod = TimeSpan.FromSeconds(li.Repeat)
                }).ToList();

            oldScheduler = new DynamicScheduler<PlaylistItem>
            {
                Schedule = scheduleItems
            };

            try
            {
                // The first pick goes into NextContent, and ItemPlayFinished then shifts it to
                // CurrentContent and fetches a second pick. After construction, current is the
                // first item and next is the second. Any exception while priming, such as
                // ScheduleNext returning null, is swallowed and leaves the properties unset.
                var id = oldScheduler.ScheduleNext().Id;
                NextContent = PlaylistContent.First(dcs => dcs.Content.Id == id).Content;
                ItemPlayFinished(NextContent);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only one step ahead is computed. 0 returns the current content and 1 the next; negative
        /// values raise ArgumentException, and anything above 1 raises CannotLookAheadException.
        /// </summary>
        public IContentStructureSettings<T> GetContentAhead(int itemsAhead)
        {
            if (itemsAhead == 0)
            {
                return CurrentContent;
            }
            else if (itemsAhead == 1)
            {
                return NextContent;
            }
            else if (itemsAhead < 0)
            {
                throw new ArgumentException();
            }
            throw new CannotLookAheadException();
        }

        public IObservable<Unit> playlistFinishedObs()
        {
            return playlistFinishedSubj;
        }

        /// <summary>
        /// The content argument is not read; the shift always uses the stored NextContent. If the
        /// scheduler returns null, NextContent keeps its old value, so the same content can be both
        /// current and next.
        /// </summary>
        public void ItemPlayFinished(IContentStructureSettings<T> content)
        {
            CurrentContent = NextContent;

            var scheduled = oldScheduler.ScheduleNext();
            if (scheduled != null)
            {
                var nextItem = scheduled.Id;

                NextContent = PlaylistContent.First(dcs => dcs.Content.Id == nextItem).Content;
            }
        }

        public void Reset()
        {
            // Reset leaves the scheduler's timers untouched and only advances by one item, exactly
            // as a finished play would.
            ItemPlayFinished(CurrentContent);
        }

        public string SavePlaylistState()
        {
            throw new NotImplementedException();
        }

        public void LoadPlaylistState(string playlistState)
        {
            throw new NotImplementedException();
        }

        public void JumpInTime(TimeSpan time)
        {
            throw new NotImplementedException();
        }
    }
}
