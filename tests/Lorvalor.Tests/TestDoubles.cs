/*
 * Provides test doubles: a logger that records each call as a prefixed string in a list, and a
 * medium identified only by a string id. The medium has a fixed ten-second length and no URI, and
 * a static helper wraps it into playlist items. Tests can then assert on logged messages and
 * compare media by id.
 */
using System;
using System.Collections.Generic;
using Lorvalor.Platform.Configuration.Interfaces;
using Lorvalor.Platform.Configuration.Types;
using Lorvalor.Platform.Configuration.Types.Content;
using Lorvalor.Platform.Configuration.Types.Log;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;

namespace Lorvalor.Tests
{
    /// <summary>
    /// Logger that keeps what it was given.
    /// </summary>
    internal class TestLogger : ILogger
    {
        /// <summary>
        /// Entries accumulate in call order and are never cleared; each starts with the level name
        /// or the LogCriteria type, then a colon.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();

        public void Debug(object sender, string message) => Messages.Add("Debug: " + message);
        public void Info(object sender, string message) => Messages.Add("Info: " + message);
        public void Warning(object sender, string message) => Messages.Add("Warning: " + message);
        public void Warning(object sender, Exception exception) => Messages.Add("Warning: " + exception.Message);
        public void Error(object sender, Exception exception) => Messages.Add("Error: " + exception.Message);
        /// <summary>
        /// Message and exception text are joined with no separator, so "failed" and "boom" record
        /// "Error: failedboom".
        /// </summary>
        public void Error(object sender, Exception exception, string message) => Messages.Add("Error: " + message + exception.Message);
        public void LogClientMsg(object sender, LogCriteria.Type type, Exception exception) => Messages.Add(type + ": " + exception.Message);
        public void LogClientMsg(object sender, LogCriteria.Type type, string message) => Messages.Add(type + ": " + message);
        /// <summary>
        /// Only the message is recorded; the exception text is dropped.
        /// </summary>
        public void LogClientMsg(object sender, LogCriteria.Type type, Exception exception, string message) => Messages.Add(type + ": " + message);
    }

    /// <summary>
    /// Playable item without WPF types, so playlists over it load under Mono.
    /// </summary>
    internal class TestMedium : IContentSettings, IEquatable<TestMedium>
    {
        public TestMedium(string id)
        {
            Id = id;
        }

        public string Id { get; }
        public string Name => Id;
        /// <summary>
        /// Every medium reports ten seconds, so a playlist's total length depends only on its item
        /// count.
        /// </summary>
        public PlayLength Length => PlayLength.FromSeconds(10);
        public string MimeType => "test/medium";
        public Uri UriPath => null;

        /// <summary>
        /// Equality compares Id alone; a null other matches only when Id is also null.
        /// </summary>
        public bool Equals(TestMedium other) => other?.Id == Id;

        /// <summary>
        /// Wraps a new medium in a playlist item, passing null as the second argument and the
        /// optional media plan through unchanged.
        /// </summary>
        public static SimpleContentSettings<TestMedium> Item(string id, List<MediaPlan> mediaPlan = null)
            => new SimpleContentSettings<TestMedium>(new TestMedium(id), null, mediaPlan);
    }
}
