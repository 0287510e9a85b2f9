/*
 * Checks four platform services: reading a typed contract out of loose settings, delivering events
 * on the shared EventBus, ending playback through PlayLengthHandler, and handing content to a
 * player through ContentStructureConverter. Contract supplies defaults and ContractName aliases
 * for EmitContract. OtherEvent is an event type nobody subscribes to, used to show that delivery
 * goes by type. The PlayLengthHandler tests subscribe to EndedObs before calling Start and wait
 * with a timeout, so a handler that never ends yields false instead of hanging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Subjects;
using System.Threading;
using System.Windows;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Utils;
using Lorvalor.Platform.Configuration.Enums.LocalMedia;
using Lorvalor.Platform.Configuration.Types;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Modules.Events;
using Lorvalor.Platform.Modules.Events.Events;
using Lorvalor.Platform.Modules.PlatformInterface.Content;
using Xunit;

namespace Lorvalor.Tests.PlatformInterface
{
    public class PlatformServicesTests
    {
        public class Contract
        {
            public int Limit { get; set; } = 7;

            /// <summary>
            /// Both names are aliases of X, and the settings below use "posX".
            /// </summary>
            [ContractName("posX")]
            [ContractName("Left")]
            public double X { get; set; } = 1.5;

            public SortDirection Direction { get; set; }

            public bool Shown { get; set; } = true;
        }

        private class OtherEvent : BaseEvent
        {
        }

        [Fact]
        public void EmitContractReadsNamesAndAliasesAndKeepsDefaultsOfBadValues()
        {
            var logger = new TestLogger();
            // Values arrive as strings or already typed: "12.5" is parsed to a double through the
            // posX alias, "descending" matches the enum member, and the key "direction" fills
            // Direction.
            var contract = new SettingsParameters(new Dictionary<string, object>
            {
                { "posX", "12.5" }, { "direction", "descending" }, { "Shown", false }, { "Limit", "many" }
            }).EmitContract<Contract>(logger);

            Assert.Equal(12.5, contract.X);
            Assert.Equal(SortDirection.Descending, contract.Direction);
            Assert.False(contract.Shown);
            // "many" cannot be parsed as an int, so Limit keeps its default 7 and the logger gets
            // a message naming the property.
            Assert.Equal(7, contract.Limit);
            Assert.Contains(logger.Messages, m => m.Contains("Limit"));
        }

        [Fact]
        public void EventBusDeliversByTypeToEverySubscriberUntilDisposed()
        {
            var first = new List<string>();
            var second = new List<string>();
            // The first subscription is kept in a variable so it can be disposed while the second
            // stays active.
            var firstSubscription = EventBus.Instance.SubscribeToEvent<TemplateRegionVisibilityEvent>(SubscribingModules.All, e => first.Add(e.BlockName));
            using (EventBus.Instance.SubscribeToEvent<TemplateRegionVisibilityEvent>(SubscribingModules.All, e => second.Add(e.BlockName)))
            {
                // An event of another type reaches neither handler.
                EventBus.Instance.SendEvent(new OtherEvent());
                // The overload with three leading strings still delivers the event to both
                // handlers.
                EventBus.Instance.SendEvent("test", "test", "1", new TemplateRegionVisibilityEvent("one", true));
                firstSubscription.Dispose();
                // After the first subscription is disposed, only the second handler receives
                // "two".
                EventBus.Instance.SendEvent(new TemplateRegionVisibilityEvent("two", false));
            }

            Assert.Equal(new[] { "one" }, first);
            Assert.Equal(new[] { "one", "two" }, second);
        }

        [Fact]
        public void PlayLengthHandlerEndsByTimeExactTimeOrWhenAllContentEnded()
        {
            // Returns whether EndedObs fired within waitMs. whileRunning runs after Start, so the
            // content-ended signals arrive while the handler is running.
            bool Ends(PlayLength length, List<IObservable<Unit>> contentEnded, Action whileRunning = null, int waitMs = 2000)
            {
                var handler = new PlayLengthHandler(length, null);
                var ended = new ManualResetEventSlim();
                handler.EndedObs.Subscribe(_ => ended.Set());
                handler.Start(contentEnded);
                whileRunning?.Invoke();
                return ended.Wait(waitMs);
            }

            Assert.True(Ends(PlayLength.FromSeconds(0.05), new List<IObservable<Unit>>()));
            // A null content list is accepted for time-based lengths.
            Assert.True(Ends(PlayLength.FromPreciseTime(DateTime.Now.AddMilliseconds(50)), null));
            // Forever never ends, so the 200 ms wait times out.
            Assert.False(Ends(new PlayLength(PlayLength.ContentEndedType.Forever), null, null, 200));

            var first = new Subject<Unit>();
            var second = new Subject<Unit>();
            var content = new List<IObservable<Unit>> { first, second };
            // With EndContent, one of two content streams signalling is not enough; in the next
            // call both signal and the handler ends.
            Assert.False(Ends(new PlayLength(PlayLength.ContentEndedType.EndContent), content, () => first.OnNext(Unit.Default), 200));
            Assert.True(Ends(new PlayLength(PlayLength.ContentEndedType.EndContent), content, () =>
            {
                first.OnNext(Unit.Default);
                second.OnNext(Unit.Default);
            }));
        }

        [Fact]
        public void StoppedPlayLengthHandlerDoesNotEnd()
        {
            var handler = new PlayLengthHandler(PlayLength.FromSeconds(0.05), null);
            var ended = false;
            handler.EndedObs.Subscribe(_ => ended = true);
            handler.Start(null);
            // Stop comes before the 50 ms elapse, and the 200 ms sleep leaves the timer ample time
            // to fire, so a false flag shows the end was suppressed.
            handler.Stop();
            Thread.Sleep(200);
            Assert.False(ended);
        }

        [Fact]
        public void SimpleContentIsHandedToThePlayerWithTheContainerSize()
        {
            ContentInputs<TestMedium> given = null;
            // The player factory only records the inputs it receives and returns null, yet Convert
            // still returns prepared content whose details come from the item.
            var converter = new ContentStructureConverter<TestMedium>(inputs => { given = inputs; return null; }, new TestLogger());

            var prepared = converter.Convert(TestMedium.Item("a"), new Size(800, 600), false);
            Assert.Equal("a", prepared.ContentDetails.Id);
            Assert.Equal("a", given.Sett.Item.Id);
            Assert.Equal(800, given.Size.Width);

            // Null content still reaches the factory, with Sett set to null.
            converter.Convert(null, new Size(800, 600), false);
            Assert.Null(given.Sett);
        }
    }
}
