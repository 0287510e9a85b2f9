/*
 * Steps through a fixed list of content items in order, skipping any item whose media plan
 * AllowedByMediaPlan rejects. _cursor holds the index of the current item. SetContent finds the
 * first allowed item at or after a given index and fills CurrentContent, plus NextContent as the
 * following allowed item. ItemPlayFinished moves past the current item, and once no allowed item
 * remains, CurrentContent becomes null and playlistFinishedObs fires. Reset goes back to the start
 * of the list. Saving state, loading state and jumping in time all throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Subjects;
using Lorvalor.Platform.Configuration.Interfaces;
using Lorvalor.Platform.Configuration.Types.Schedule;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule
{
    public class SequencePlaylist<T> : ScheduleBase<T>, ISchedule<T>
        where T : IContentSettings
    {
        private readonly Subject<Unit> _playlistFinishedSubj;

        protected List<IContentStructureSettings<T>> PlaylistContent { get; set; }

        /// <summary>
        /// Index of CurrentContent in PlaylistContent. Once past the end it can equal or exceed
        /// Count.
        /// </summary>
        protected int _cursor;

        public IContentStructureSettings<T> NextContent { get; protected set; }

        public IContentStructureSettings<T> CurrentContent { get; protected set; }

        /// <summary>
        /// Indikator durability Playlistu ( viz ScheduleSettings).
        /// </summary>
        public bool Durable { get; private set; }

        /// <summary>
        /// Indikator cutu Playlistu ( viz ScheduleSettings).
        /// </summary>
        public int Cut { get; private set; }

        /// <summary>
        /// Leaves PlaylistContent unassigned, while SetContent, Reset and ItemPlayFinished all read
        /// it, so it has to be set before any of them is called.
        /// </summary>
        internal SequencePlaylist(ScheduleSettings<T> sett) : base(sett)
        {
            _playlistFinishedSubj = new Subject<Unit>();
            Durable = sett.Durable;
            Cut = sett.Cut;
        }

        /// <summary>
        /// Zajistuje jednoduchou sekvencni playlistu
        /// </summary>
        /// <param name="sett">Nastaveni ScheduleSettings</param>
        public SequencePlaylist(SequencePlaylistSettings<T> sett) : base(sett)
        {
            _playlistFinishedSubj = new Subject<Unit>();
            PlaylistContent = sett.Sequence;
            Durable = sett.Durable;
            Cut = sett.Cut;
            // Only matters for an empty list, where SetContent returns early; the list then leaves
            // CurrentContent null. Otherwise SetContent overwrites it.
            CurrentContent = PlaylistContent.FirstOrDefault();
            NextContent = null;
            _cursor = SetContent(0);
        }

        public IObservable<Unit> playlistFinishedObs()
        {
            return _playlistFinishedSubj;
        }

        /// <summary>
        /// The argument is ignored, and the cursor advances from its stored index. With allowed
        /// entries [no, yes, no, yes] and the cursor at 1, the first call moves to index 3. A
        /// second call goes past the end, sets CurrentContent to null and fires the finished event.
        /// </summary>
        public void ItemPlayFinished(IContentStructureSettings<T> content)
        {
            _cursor = SetContent(_cursor + 1);
            if (CurrentContent == null)
            {
                _playlistFinishedSubj.OnNext(default(Unit));
            }
        }

        public void Reset()
        {
            CurrentContent = PlaylistContent.FirstOrDefault();
            NextContent = null;
            _cursor = SetContent(0);
        }

        /// <summary>
        /// Returns the index of the first allowed entry at or after newIndex. With entries allowed as
        /// [no, yes, no, yes], SetContent(0) sets current to index 1 and next to index 3, and
        /// returns 1. An empty list returns newIndex and leaves both properties unchanged.
        /// </summary>
        protected int SetContent(int newIndex)
        {
            if (PlaylistContent.Count <= 0)
                return newIndex;

            IContentStructureSettings<T> currentContent = null;
            IContentStructureSettings<T> nextContent = null;

            while (currentContent == null)
            {
                // Running off the end leaves currentContent null, so both properties become null.
                if (PlaylistContent.Count <= newIndex)
                    break;

                if (CheckMediaPlanValidity(PlaylistContent[newIndex].MediaPlan))
                {
                    currentContent = PlaylistContent[newIndex];
                }
                else
                {
                    newIndex++;
                }
            }

            if (currentContent != null)
            {
                // The search for the next item starts just after the current one and runs only if
                // a current item was found.
                int i = newIndex + 1;
                while (nextContent == null)
                {
                    if (PlaylistContent.Count <= i)
                        break;

                    if (CheckMediaPlanValidity(PlaylistContent[i].MediaPlan))
                    {
                        nextContent = PlaylistContent[i];
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            CurrentContent = currentContent;
            NextContent = nextContent;
            // If no allowed item exists, this equals Count. For [no, yes, no, no], SetContent(2)
            // returns 4.
            return newIndex;
        }

        private bool CheckMediaPlanValidity(List<Configuration.Types.MediaPlan> mediaPlan)
        {
            return AllowedByMediaPlan(mediaPlan);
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
