/*
 * Wraps a template as one playable IContent whose regions each hold their own content. The first
 * Start builds a content for each region through ContentStructureConverter and places its Display
 * in the region on the template's dispatcher. It then starts the regions currently marked visible
 * and hands every region's end stream to a PlayLengthHandler, whose end is forwarded to
 * PlayingEndedObs. Volume and IsMuted are pushed to every region content, and changes in the
 * static TemplateRegionsVisibility map start or stop single regions. Unload runs once: it detaches
 * the visibility handler, empties the template's elements and unloads every region content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Subjects;
using System.Windows;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Attributes.Enums;
using Lorvalor.Platform.Common.Utils;
using Lorvalor.Platform.Configuration.Interfaces;
using Lorvalor.Platform.Configuration.Settings;
using Lorvalor.Platform.Configuration.Types;
using Lorvalor.Platform.Configuration.Types.Log;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Modules.Interfaces.Base;
using Lorvalor.Platform.Modules.Interfaces.Base.Content;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
using Lorvalor.Platform.Modules.PlatformInterface.Content;
using Defensive = Lorvalor.Platform.Common.Utils.Defensive;

namespace Lorvalor.Platform.Modules.PlatformInterface.Templates
{
    public class TemplateController<T> : DependencyObject, IContent
        where T : IContentSettings, IEquatable<T>
    {
        /// <summary>
        /// Maps each region to its prepared content; it is null until the first Start and again
        /// after Unload, and only regions whose conversion gave content get an entry.
        /// </summary>
        public Dictionary<TemplateRegion<T>, PreparedContent<T>> _contents;
        private bool _isUnloaded;
        private readonly Subject<Unit> _playingEndedSubj;
        private readonly Func<ContentInputs<T>, IContent> _prepareContentMethod;
        private readonly Template<T> _template;
        private double _volume;
        /// <summary>
        /// Guards only the test and set of _isUnloaded.
        /// </summary>
        private readonly object _unloadLock;
        private bool _isMuted;

        public UIElement Display
        {
            get
            {
                this.VerifyAccess();
                // Null when the controller was built without a template.
                UIElement ui = null;
                if (_template != null)
                {
                    ui = _template.Display;
                }
                return ui;
            }
        }

        public ILogger Logger { get; }

        private PlayLengthHandler PlayLengthHandler { get; set; }

        public double Volume
        {
            get { return _volume; }
            set
            {
                // The stored value is kept so that contents created later in PrepareContent get
                // the same level.
                _volume = value;
                _contents?.Values.ToList().ForEach(pc =>
                {
                    if (pc.Content != null)
                    {
                        // The effective level is the product of the set and template volumes, e.g.
                        // a set volume of 0.5 and a template volume of 0.8 give 0.4.
                        pc.Content.Volume = CalculateVolume(_volume, _template.Volume);
                    }
                });
            }
        }

        private double CalculateVolume(double setVolume, double templateVolume)
        {
            return setVolume*templateVolume;
        }

        public bool IsMuted
        {
            get { return _isMuted; }
            set
            {
                _isMuted = value;
                _contents?.Values.ToList().ForEach(pc =>
                {
                    if (pc.Content != null)
                    {
                        // Muting passes through unchanged, with no template factor.
                        pc.Content.IsMuted = value;
                    }
                });
            }
        }

        public TemplateController(Template<T> template, Func<ContentInputs<T>, IContent> getContentReadyMethod, ILogger logger)
        {
            // Must be built on the main thread, because a DependencyObject is bound to the thread
            // that creates it and every later VerifyAccess checks against that thread.
            Defensive.VerifyMainThread();
            _volume = 1;
            _playingEndedSubj = new Subject<Unit>();
            _template = template;
            _prepareContentMethod = getContentReadyMethod;
            Logger = logger;
            PlayLengthHandler = null;
            _unloadLock = new object();
            
            // The static event keeps this instance reachable until Unload removes the handler.
            TemplateRegionsVisibility.Changed += TemplateRegionsVisibilityOnChanged;
        }

        public TimeSpan PlayingTime
        {
            get
            {
                // Zero before the first Start, since the handler is only created there.
                if (PlayLengthHandler != null)
                {
                    return PlayLengthHandler.RunningTime;
                }
                return TimeSpan.FromSeconds(0);
            }
        }

        public IObservable<Unit> PlayingEndedObs
        {
            get { return _playingEndedSubj; }
        }

        void IContent.Start(PlayLength length)
        {
            this.VerifyAccess();
            Start(length);
        }

        void IContent.Stop()
        {
            this.VerifyAccess();
            Stop();
        }

        public void Unload()
        {
            this.VerifyAccess();
            // The test and set under the lock make repeated or concurrent calls return early, so
            // the rest of the method runs once.
            lock (_unloadLock)
            {
                if (_isUnloaded)
                {
                    return;
                }
                _isUnloaded = true;
            }
            TemplateRegionsVisibility.Changed -= TemplateRegionsVisibilityOnChanged;
            PlayLengthHandler?.Unload();
            if (_template?.Display != null)
            {
                //Unload any elements we may have placed in template:
                _template.Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                        _template.Regions.ForEach(tr => { tr.Display.Child = null; });
                        _template.Display.Child = null;
                    }
                    catch (Exception ex)
                    {
                        Logger.LogClientMsg(this, LogCriteria.Type.Critical, ex);
                    }
                }));
            }
            // je to disposable jednorazovka, radsi to disposenout a pak to resetnout...
            _contents?.Values.ToList().ForEach(pc =>
            {
                pc.Content.Unload();
            });
            
            _contents = null;
        }
 
        [Obsolete]
        public Tuple<IContentStructureSettings<MediaModuleSettings>, PreparedContent<MediaModuleSettings>> ChangeContent(string presentationRegionModuleId,
            IContentStructureSettings<MediaModuleSettings> item1, PreparedContent<MediaModuleSettings> item2)
        {
            this.VerifyAccess();
            // Always throws once the access check passes.
            throw new NotSupportedException();
        }

        [ThreadSafety(SafetyKind.CallableViaDispatcher)]
        private static void ApplyRegionVisibility(TemplateRegion<T> region, [CanBeNull] PreparedContent<T> content)
        {
            var isVisible = TemplateRegionsVisibility.IsVisible(region);

            // Acts only when the shown state differs from the wanted one, so repeated events for
            // an unchanged region do nothing; showing starts the content looping and hiding stops
            // it, while null content, as passed from PrepareContent, changes only the region's
            // Visibility.
            if (region.Display.IsVisible != isVisible)
            {
                if (isVisible)
                {
                    Console.WriteLine("Showing region " + region.Name);
                    content?.Content.Start(new PlayLength(PlayLength.ContentEndedType.Loops));

                    region.Display.Visibility = Visibility.Visible;
                }
                else
                {
                    Console.WriteLine("Hiding region " + region.Name);
                    content?.Content.Stop();

                    region.Display.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void TemplateRegionsVisibilityOnChanged(object sender, EventArgs eventArgs)
        {
            // Changed is raised on whichever thread ran ChangeVisibility, so the update is run
            // synchronously on the template's dispatcher.
            _template.Dispatcher.Invoke(new Action(ApplyRegionsVisibility));
        }

        [ThreadSafety(SafetyKind.CallableViaDispatcher)]
        private void ApplyRegionsVisibility()
        {
            this.VerifyAccess();
            if (_contents != null)
            {
                //pro vsechny mozne regiony setupni viditelnost
                foreach (var key in _contents.Keys)
                {
                    ApplyRegionVisibility(key, _contents.ContainsKey(key) ? _contents[key] : null);
                }
            }
        }

        private void PrepareContent()
        {
            // Runs only once per controller: an existing map, even an empty one, means preparation
            // has already happened.
            if (_contents != null)
            {
                return;
            }

            _contents = new Dictionary<TemplateRegion<T>, PreparedContent<T>>();

            // If Unload has already run, preparation stops here and leaves the map empty.
            lock (_unloadLock)
            {
                if (_isUnloaded)
                {
                    return;
                }
            }


            if (_template == null)
            {
                return;
            }

            var template = _template; // lokalni promenna, protoze by se mohla pri destroy() videoplayeru meit

            // vyprdni obsah kvuli unloadu
            _contents.Clear();


            foreach (var region in template.Regions)
            {
                try
                {
                    // A new converter is made for each region, and each call passes that region's
                    // size so the content is built for its area.
                    var operations = new ContentStructureConverter<T>(_prepareContentMethod, Logger);
                    // A region whose conversion yields null, or no content, is skipped and gets no
                    // entry, so Volume, IsMuted, Start and Stop never reach it.
                    var ready = operations.Convert(region.RegionContent, region.Size, false);
                    if (ready?.Content == null)
                    {
                        continue;
                    }

                    if (ready.Content != null)
                    {
                        // New content takes the current volume and mute state before it is stored,
                        // so it matches the contents already present.
                        ready.Content.Volume = CalculateVolume(_volume, _template.Volume);
                        ready.Content.IsMuted = IsMuted;
                    }

                    _contents.Add(region, ready);
                    if (region.RegionContent != null && region.RegionContent.UsedContent.Count != 0)
                    {
                        try
                        {
                            var previewedContent = (T) region.RegionContent.UsedContent.First();
                        }
                        catch (Exception ex)
                        {
                            Logger.LogClientMsg(this, LogCriteria.Type.Critical, ex);
                        }
                    }

                    // The Display is placed in the region on the template's dispatcher;
                    // ApplyRegionVisibility with null content only sets Visibility and leaves
                    // starting to Start.
                    _template.Dispatcher.Invoke(new Action(() =>
                    {
                        try
                        {
                            region.Content = ready.Content.Display;
                            ApplyRegionVisibility(region, null);
                        }
                        catch (Exception ex)
                        {
                            Logger.LogClientMsg(this, LogCriteria.Type.Critical, ex);
                        }
                    }));
                }
                catch (Exception ex)
                {
                    // Exceptions are caught per region, so a failing region is logged and skipped
                    // while the others are still prepared; with debug messages on, a dump is also
                    // attempted.
                    Logger.Error(this, ex, "Region prepare");
                    if (GlobalSettings.Instance.LogDebugMessages)
                    {
                        DumpCreator.TryCreate();
                        
                    }
                }
            }

            // The mute state is set again on every stored content after all regions are built.
            foreach (var content in _contents)
            {
                content.Value.Content.IsMuted = IsMuted;
            }
        }

        private void Start(PlayLength length)
        {
            this.VerifyAccess();

            PrepareContent();

            // _isUnloaded is checked before the lock and again inside it, so an Unload that
            // finishes in between stops the start.
            if (!_isUnloaded)
            {
                lock (_unloadLock)
                {
                    if (!_isUnloaded)
                    {
                        // Only visible regions start, each with its own length from
                        // ContentDetails, or looping when none is given.
                        _contents
                            ?.Where(kvp => TemplateRegionsVisibility.IsVisible(kvp.Key)).Select(kvp => kvp.Value)
                            .ToList()
                            .ForEach(ci => { ci.Content.Start(ci.ContentDetails?.Length ?? new PlayLength(PlayLength.ContentEndedType.Loops)); });
                        // Each Start creates a new handler using the length given to the
                        // controller, and its end is forwarded to PlayingEndedObs.
                        PlayLengthHandler = new PlayLengthHandler(length, Logger);
                        PlayLengthHandler.EndedObs.Subscribe(v => _playingEndedSubj.OnNext(v));
                        // End streams from every region, hidden ones included, are passed to the
                        // handler.
                        PlayLengthHandler.Start(
                            _contents?.Select(kvp => kvp.Value.Content.PlayingEndedObs).ToList());
                    }
                }
            }
        }

        private void Stop()
        {
            this.VerifyAccess();
            // Stops the handler and every region content, whether visible or not.
            PlayLengthHandler?.Stop();
            _contents?.Values.ToList().ForEach(ci => { ci.Content.Stop(); });
        }
    }
}
