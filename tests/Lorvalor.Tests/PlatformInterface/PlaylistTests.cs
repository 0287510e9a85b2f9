/*
 * Checks the playlists that ScheduleCreator.CreatePlaylist builds from settings: sequence,
 * shuffle, dynamic, and durable ones kept between calls. Each test drives a playlist by reading
 * CurrentContent and NextContent and reporting ItemPlayFinished for the current item, which
 * advances it. NOT_YET is a media plan starting tomorrow, so items carrying it are skipped in the
 * sequence and dynamic tests. Items turns settings into the list type the constructors expect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvalor.Platform.Configuration.Interfaces;
using Lorvalor.Platform.Configuration.Types;
using Lorvalor.Platform.Configuration.Types.Schedule;
using Lorvalor.Platform.Modules.PlatformInterface;
using Lorvalor.Platform.Modules.PlatformInterface.Schedule;
using Xunit;
using static Lorvalor.Tests.TestMedium;

namespace Lorvalor.Tests.PlatformInterface
{
    public class PlaylistTests
    {
        /// <summary>
        /// Built from DateTime.Now when the class is first used, so the plan stays in the future
        /// for any run shorter than a day.
        /// </summary>
        private static readonly List<MediaPlan> NOT_YET = new List<MediaPlan>
        {
            new MediaPlan { StartDate = DateTime.Now.AddDays(1), EndDate = DateTime.Now.AddDays(2) }
        };

        private static List<IContentStructureSettings<TestMedium>> Items(params IContentStructureSettings<TestMedium>[] items) => items.ToList();

        [Fact]
        public void SequencePlaysAllowedItemsInOrderThenSignalsTheEnd()
        {
            // b carries NOT_YET and is left out, so the order becomes a, c.
            var playlist = ScheduleCreator.CreatePlaylist(new SequencePlaylistSettings<TestMedium>(
                "sequence", "sequence", null, Items(Item("a"), Item("b", NOT_YET), Item("c")), null, null, null));
            var ended = 0;
            playlist.playlistFinishedObs().Subscribe(_ => ended++);

            Assert.Equal("a", playlist.CurrentContent.Id);
            // NextContent already skips the blocked item and names c.
            Assert.Equal("c", playlist.NextContent.Id);
            playlist.ItemPlayFinished(playlist.CurrentContent);
            Assert.Equal("c", playlist.CurrentContent.Id);
            Assert.Null(playlist.NextContent);
            // Reaching the last item does not signal the end; only finishing it does, after which
            // CurrentContent is null and the observable has fired once.
            Assert.Equal(0, ended);
            playlist.ItemPlayFinished(playlist.CurrentContent);
            Assert.Null(playlist.CurrentContent);
            Assert.Equal(1, ended);
        }

        [Fact]
        public void ShufflePlaysEveryItemOncePerPass()
        {
            var ids = Enumerable.Range(0, 8).Select(i => "item" + i).ToList();
            var playlist = ScheduleCreator.CreatePlaylist(new ShufflePlaylistSettings<TestMedium>
            {
                Id = "shuffle",
                Sequence = ids.Select(id => (IContentStructureSettings<TestMedium>)Item(id)).ToList()
            });

            Assert.IsType<ShufflePlaylist<TestMedium>>(playlist);
            for (var pass = 0; pass < 2; pass++)
            {
                var played = new List<string>();
                while (playlist.CurrentContent != null)
                {
                    played.Add(playlist.CurrentContent.Id);
                    playlist.ItemPlayFinished(playlist.CurrentContent);
                }
                // Sorting the played ids must give exactly the original list, so no item is
                // skipped or repeated within a pass, and Reset starts the second pass.
                Assert.Equal(ids, played.OrderBy(id => id));
                playlist.Reset();
            }
        }

        [Fact]
        public void DynamicPicksByRepeatPeriodAndPlaysItemsWithoutMediaPlan()
        {
            // often and rarely differ only in Repeat, 20 against 40, while later is kept out by
            // its future plan.
            var playlist = ScheduleCreator.CreatePlaylist(new DynamicPlaylistSettings<TestMedium>
            {
                Id = "dynamic",
                PlaylistContent =
                {
                    new DynamicContentSettings<TestMedium> { Content = Item("often"), IntervalLength = TimeSpan.FromSeconds(10), Repeat = 20 },
                    new DynamicContentSettings<TestMedium> { Content = Item("rarely"), IntervalLength = TimeSpan.FromSeconds(10), Repeat = 40 },
                    new DynamicContentSettings<TestMedium> { Content = Item("later", NOT_YET), IntervalLength = TimeSpan.FromSeconds(10), Repeat = 20 }
                }
            });

            // often plays first and rarely next; after one finishes the two swap, and later never
            // appears.
            Assert.Equal("often", playlist.CurrentContent?.Id);
            Assert.Equal("rarely", playlist.NextContent?.Id);
            playlist.ItemPlayFinished(playlist.CurrentContent);
            Assert.Equal("rarely", playlist.CurrentContent.Id);
            Assert.Equal("often", playlist.NextContent.Id);
        }

        [Fact]
        public void DurablePlaylistIsKeptByIdUntilResetAll()
        {
            // Each call builds a fresh settings object with the same Id, so the shared instance is
            // found by Id rather than by settings identity.
            SequencePlaylistSettings<TestMedium> Settings() => new SequencePlaylistSettings<TestMedium>
            {
                Id = "durable",
                Durable = true,
                Sequence = Items(Item("a"))
            };

            var first = ScheduleCreator.CreatePlaylist(Settings());
            Assert.Same(first, ScheduleCreator.CreatePlaylist(Settings()));
            // ResetAll clears the stored durable playlists, which are shared across the test run,
            // so the next call builds a new one.
            DurablePlaylistsStorage.ResetAll();
            Assert.NotSame(first, ScheduleCreator.CreatePlaylist(Settings()));
        }
    }
}
