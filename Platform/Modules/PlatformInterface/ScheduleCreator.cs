/*
 * Creates playlists from schedule settings. CreatePlaylist chooses shuffle, sequence or dynamic
 * playlists by the settings' runtime type. For durable settings it first looks in
 * DurablePlaylistsStorage and afterwards stores the new playlist under settings.Id. Repeated calls
 * with the same id therefore return one object until ResetAll clears the store.
 * CreateLocalMediaPlaylist builds an uncached local media playlist from a single medium's
 * parameters.
 */
using System;
using Lorvalor.Platform.Modules.PlatformInterface.Schedule;
using Lorvalor.Platform.Configuration.Types.Schedule;
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Configuration.Interfaces;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Modules.PlatformInterface.Content;

namespace Lorvalor.Platform.Modules.PlatformInterface
{
    public static class ScheduleCreator
    {
        public static ISchedule<T> CreatePlaylist<T>(ScheduleSettings<T> settings)
            where T : IContentSettings, IEquatable<T>
        {
            ISchedule<T> result = null;
            // Null settings throw NullReferenceException here.
            if (settings.Durable)
            {
                var set = DurablePlaylistsStorage.GetSchedules<T>();
                if (set.ContainsKey(settings.Id))
                {
                    // A cached schedule is returned as is, even if it was built from settings of
                    // another playlist subtype.
                    return set[settings.Id];
                }
            }
            // Any other settings subtype raises ArgumentException before anything is stored.
            if (settings is ShufflePlaylistSettings<T>)
            {
                result = new ShufflePlaylist<T>((ShufflePlaylistSettings<T>)settings);
            }
            else if (settings is SequencePlaylistSettings<T>)
            {
                result = new SequencePlaylist<T>((SequencePlaylistSettings<T>)settings);
            }
            else if (settings is DynamicPlaylistSettings<T>)
            {
                result = new DynamicPlaylist<T>((DynamicPlaylistSettings<T>)settings);
            }
            else throw new ArgumentException();

            if (settings.Durable)
            {
                var set = DurablePlaylistsStorage.GetSchedules<T>();
                // The indexer assignment overwrites any entry already stored under the same id.
                set[settings.Id] = result;
            }
            return result;
        }

        public static ISchedule<MediumSettings> CreateLocalMediaPlaylist(
            SimpleContent<MediumSettings> settings, INiceLogger logger)
        {
            // The item's Stretch is assigned after the contract is emitted, so it replaces
            // whatever Stretching the parameters produced.
            var concreteSettings = settings.Item.Parameters.EmitContract<LocalMediaPlaylistSettingsContract>(logger);
            concreteSettings.Stretching = settings.Item.Stretch;
            // Uri.LocalPath throws InvalidOperationException for a relative Uri.
            return new LocalMediaPlaylist(new LocalMediaPlaylistSettings<MediumSettings>(settings.Id, settings.Name, settings.Item.UriPath.LocalPath, settings.Length, concreteSettings), logger);
        }
    }
}
