/*
 * Turns content structure settings into prepared content, which pairs a content structure with the
 * player or controller that plays it, plus any static content. Convert picks the path by the
 * settings' runtime type. Simple settings get a player from the injected factory, or become a
 * one-item sequence playlist when they are a task's main content, or a local media playlist for
 * the local medium MIME type. Templates and schedules get their own controllers. Static content is
 * converted first, recursively, and handed to whichever result is built. Template and schedule
 * objects are created inside the application dispatcher's CheckedInvoke.
 */
namespace Lorvalor.Platform.Modules.PlatformInterface.Content {
    #region using

    using System;
    using System.Windows;
    using Lorvalor.Platform.Common.Shared.Ui;
    using Lorvalor.Platform.Common.Types.Modern;
    using Lorvalor.Platform.Configuration.Interfaces;
    using Lorvalor.Platform.Configuration.Types;
    using Lorvalor.Platform.Configuration.Types.Content;
    using Lorvalor.Platform.Configuration.Types.Schedule;
    using Lorvalor.Platform.Configuration.Types.Settings;
    using Lorvalor.Platform.Configuration.Types.Templates;
    using Lorvalor.Platform.Modules.Interfaces.Base.Content;
    using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
    using Lorvalor.Platform.Modules.PlatformInterface.Schedule;
    using Lorvalor.Platform.Modules.PlatformInterface.Templates;
    using Type = Lorvalor.Platform.Configuration.Types.Log.LogCriteria.Type;

    #endregion

    public class ContentStructureConverter<T> where T : IContentSettings, IEquatable<T> {
        /// <summary>
        /// Factory for leaf players; it is also handed to template and schedule controllers, which
        /// build their child players with it.
        /// </summary>
        private readonly Func<ContentInputs<T>, IContent> _createContentPlayer;
        private readonly ILogger _logger;

        public ContentStructureConverter(Func<ContentInputs<T>, IContent> createContentPlayer, ILogger logger) {
            _createContentPlayer = createContentPlayer;
            _logger = logger;
        }

        /// <summary>
        /// Null settings still produce a player, built from null content, so the caller gets a
        /// result whose structure is null. Unknown settings types are logged and give null.
        /// isTaskMainContent only matters in the simple-content branch.
        /// </summary>
        public PreparedContent<T> Convert(IContentStructureSettings<T> sett, Size containerSize, bool isTaskMainContent) {
            if(sett == null) {
                var player = _createContentPlayer.Invoke(new ContentInputs<T>(null, containerSize));
                return new PreparedContent<T>(null, player);
            }
            IContent staticContent = null;
            if(sett.StaticContent != null) {
                // Static content is always converted with isTaskMainContent false, so a simple
                // static item never turns into a playlist; a null result leaves staticContent
                // null.
                staticContent = Convert(sett.StaticContent.Content, containerSize, false)?.Content;
            }
            if(sett is SimpleContentSettings<T> simpleContentSettings) {
                return CreateSimplePlayer(containerSize, simpleContentSettings, staticContent, isTaskMainContent);
            }
            if(sett is TemplateSettings<T> templateSettings) {
                return CreateTemplate(containerSize, templateSettings, staticContent);
            }
            if(sett is ScheduleSettings<T> scheduleSettings) {
                return CreateSchedule(scheduleSettings, containerSize, staticContent);
            }
            _logger.LogClientMsg(typeof(ContentStructureConverter<>), Type.Error, "Neexistujici typ obsahu ContentStructureSettings - " + sett.GetType().FullName);
            return null;
        }

        private PreparedContent<T> CreateSimplePlayer(Size containerSize, SimpleContentSettings<T> simpleContentSettings, IContent staticContent, bool isTaskMainContent) {
            var container = new SimpleContent<T>(simpleContentSettings);
            if (isTaskMainContent) {
                return ConvertSingleMediumToMainPlaylist(containerSize, simpleContentSettings, staticContent, container);
            }
            // Checked after the task-main case, so main content with this MIME type becomes a
            // sequence playlist, not a local media playlist.
            if (container.Item is MediumSettings medium && medium.MimeType == "application/x-lorvalor-local-1") {
                return CreateLocalMediaPlaylist(containerSize, staticContent, container);
            }
            var controller = _createContentPlayer.Invoke(new ContentInputs<T>(container, containerSize));
            return new PreparedContent<T>(container, controller, staticContent);
        }

        private PreparedContent<T> ConvertSingleMediumToMainPlaylist(
            Size containerSize,
            SimpleContentSettings<T> simpleContentSettings,
            IContent staticContent,
            SimpleContent<T> simple) {
            // Changes the caller's settings object: its length's end type is set to EndContent
            // before the item is wrapped, and the playlist reuses the item's Id and Name.
            simpleContentSettings.Length = simpleContentSettings.Length.ReplaceEndType(PlayLength.ContentEndedType.EndContent);
            var id = simpleContentSettings.Id;
            var name = simpleContentSettings.Name;
            var list = new EList<IContentStructureSettings<T>> {
                simpleContentSettings
            };
            var settings = new SequencePlaylistSettings<T>(id, name, null, list, null, null, null);
            // The wrapped item takes the same route as configured schedules, so this can also
            // return null when no playlist is created.
            return CreateSchedule(settings, containerSize, staticContent);
        }

        private PreparedContent<T> CreateTemplate(Size containerSize, TemplateSettings<T> templateSettings, IContent staticContent) {
            Template<T> template = null;
            TemplateController<T> controller = null;
            // template and controller are assigned inside the lambda and read after the call; if
            // the action has not run by then, both are passed on as null.
            Application.Current.Dispatcher.CheckedInvoke(() => {
                template = new Template<T>(templateSettings, containerSize, _logger);
                controller = new TemplateController<T>(template, _createContentPlayer, _logger);
            });
            return new PreparedContent<T>(template, controller, staticContent);
        }

        private PreparedContent<T> CreateSchedule(ScheduleSettings<T> scheduleSettings, Size containerSize, IContent staticContent) {
            PreparedContent<T> res = null;
            // res stays null when ScheduleCreator returns no playlist, and Convert passes that
            // null up to its caller.
            Application.Current.Dispatcher.CheckedInvoke(() => {
                var schedule = ScheduleCreator.CreatePlaylist(scheduleSettings);
                if (schedule != null) {
                    res = CreateScheduleController(schedule, containerSize, staticContent);
                }
            });
            return res;
        }

        private PreparedContent<T> CreateLocalMediaPlaylist(Size containerSize, IContent staticContent, SimpleContent<T> simple) {
          PreparedContent<T> res = null;
          Application.Current.Dispatcher.CheckedInvoke(() => {
            // The as-cast gives null unless the container is a SimpleContent<MediumSettings>, that
            // is, unless T is MediumSettings; the result is used only if it is also an
            // ISchedule<T>, otherwise res stays null.
            if(ScheduleCreator.CreateLocalMediaPlaylist(simple as SimpleContent<MediumSettings>, _logger) is ISchedule<T> playlist) {
              res = CreateScheduleController(playlist, containerSize, staticContent);
            }
          });
          return res;
        }

        private PreparedContent<T> CreateScheduleController(ISchedule<T> schedule, Size containerSize, IContent staticContent) {
            // Every schedule-based result (configured, task-main or local-media) gets a
            // DurableScheduleController built with the same player factory and container size.
            var controller = new DurableScheduleController<T>(schedule, _createContentPlayer, _logger, containerSize);
            return new PreparedContent<T>(schedule, controller, staticContent);
        }
    }
}
