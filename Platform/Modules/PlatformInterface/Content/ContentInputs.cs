/*
 * Bundles the simple content and the container size that a content player factory receives; the
 * content may be null.
 */
namespace Lorvalor.Platform.Modules.PlatformInterface.Content {
    #region using

    using System;
    using System.Windows;
    using Lorvalor.Platform.Configuration.Interfaces;

    #endregion

    public class ContentInputs<T> where T : IContentSettings, IEquatable<T> {
        public SimpleContent<T> Sett { get; }

        public Size Size { get; }

        public ContentInputs(SimpleContent<T> sett, Size size) {
            Size = size;
            Sett = sett;
        }
    }
}
