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

    /// <summary>
    /// Turns content structure settings into prepared content paired with a player or controller.
    /// </summary>
    public class ContentStructureConverter<T> where T : IContentSettings, IEquatable<T> {
        private readonly Func<ContentInputs<T>, IContent> _createContentPlayer;
        private readonly ILogger _logger;

        public ContentStructureConverter(Func<ContentInputs<T>, IContent> createContentPlayer, ILogger logger) {
            _createContentPlayer = createContentPlayer;
            _logger = logger;
        }

        public PreparedContent<T> Convert(IContentStructureSettings<T> sett, Size containerSize, bool isTaskMainContent) {
            if(sett == null) {
                // With no settings, the factory still creates a player, which receives null
                // settings.
                var player = _createContentPlayer.Invoke(new ContentInputs<T>(null, containerSize));
                return new PreparedContent<T>(null, player);
            }
            IContent sttcCnt = null;
            if(sett.StaticContent != null) {
                // Static content is converted recursively and never as main content, so it cannot
                // itself be wrapped into a playlist.
                sttcCnt = Convert(sett.StaticContent.Content, containerSize, false)?.Content;
            }
            if(sett is SimpleContentSettings<T> ss) {
                return CreateSimplePlayer(containerSize, ss, sttcCnt, isTaskMainContent);
            }
            if(sett is TemplateSettings<T> settings) {
                return CreateTemplate(containerSize, settings, sttcCnt);
            }
            if(sett is ScheduleSettings<T> scheduleSettings) {
                return CreateSchedule(scheduleSettings, containerSize, sttcCnt);
            }
            // An unknown settings type is logged and yields null, so callers must handle a null
            // result.
            _logger.LogClientMsg(typeof(ContentStructureConverter<>), Type.Error, "Neexistujici typ obsahu ContentStructureSettings - " + sett.GetType().FullName);
            return null;
        }

        private PreparedContent<T> CreateSimplePlayer(Size containerSize, SimpleContentSettings<T> simpleContentSettings, IContent sttcCnt, bool isTaskMainContent) {
            var container = new SimpleContent<T>(simpleContentSettings);
            // Main task content is checked before the local-media MIME type, so main content is
            // always wrapped into a one-item playlist.
            if (isTaskMainContent) {
                return ConvertSingleMediumToMainPlaylist(containerSize, simpleContentSettings, sttcCnt, container);
            }
            // This MIME type marks a folder of local media, which is played as a generated
            // playlist.
            if (container.Item is MediumSettings s && s.MimeType == "application/x-lorvalor-local-1") {
                return CreateLocalMediaPlaylist(containerSize, sttcCnt, container);
            }
            var controller = _createContentPlayer.Invoke(new ContentInputs<T>(container, containerSize));
            return new PreparedContent<T>(container, controller, sttcCnt);
        }

        private PreparedContent<T> ConvertSingleMediumToMainPlaylist(
            Size containerSize,
            SimpleContentSettings<T> simpleContentSettings,
            IContent sttcCnt,
            SimpleContent<T> simple) {
            // This changes the caller's settings object so that the item ends when its content
            // ends; other holders of the same settings see the change.
            simpleContentSettings.Length = simpleContentSettings.Length.ReplaceEndType(PlayLength.ContentEndedType.EndContent);
            var id = simpleContentSettings.Id;
            var name = simpleContentSettings.Name;
            var list = new EList<IContentStructureSettings<T>> {
                simpleContentSettings
            };
            var settings = new SequencePlaylistSettings<T>(id, name, null, list, null, null, null);
            return CreateSchedule(settings, containerSize, sttcCnt);
        }

        private PreparedContent<T> CreateTemplate(Size containerSize, TemplateSettings<T> templateSettings, IContent sttcCnt) {
            Template<T> tpl = null;
            TemplateController<T> controller = null;
            // Templates create WPF objects, so they are built on the UI dispatcher.
            Application.Current.Dispatcher.CheckedInvoke(() => {
                tpl = new Template<T>(templateSettings, containerSize, _logger);
                controller = new TemplateController<T>(tpl, _createContentPlayer, _logger);
            });
            return new PreparedContent<T>(tpl, controller, sttcCnt);
        }

        private PreparedContent<T> CreateSchedule(ScheduleSettings<T> scheduleSettings, Size containerSize, IContent sttcCnt) {
            PreparedContent<T> res = null;
            Application.Current.Dispatcher.CheckedInvoke(() => {
                var schedule = ScheduleCreator.CreatePlaylist(scheduleSettings);
                // If no playlist can be created from the settings, the result is null.
                if (schedule != null) {
                    res = CreateScheduleController(schedule, containerSize, sttcCnt);
                }
            });
            return res;
        }

        private PreparedContent<T> CreateLocalMediaPlaylist(Size containerSize, IContent sttcCnt, SimpleContent<T> simple) {
          PreparedContent<T> res = null;
          Application.Current.Dispatcher.CheckedInvoke(() => {
            // The content is cast to SimpleContent<MediumSettings>; if T is not MediumSettings,
            // the cast gives null, and the result is null unless the playlist also implements
            // ISchedule<T>.
            if(ScheduleCreator.CreateLocalMediaPlaylist(simple as SimpleContent<MediumSettings>, _logger) is ISchedule<T> playlist) {
              res = CreateScheduleController(playlist, containerSize, sttcCnt);
            }
          });
          return res;
        }

        private PreparedContent<T> CreateScheduleController(ISchedule<T> schedule, Size containerSize, IContent sttcCnt) {
            var controller = new DurableScheduleController<T>(schedule, _createContentPlayer, _logger, containerSize);
            return new PreparedContent<T>(schedule, controller, sttcCnt);
        }
    }
}
