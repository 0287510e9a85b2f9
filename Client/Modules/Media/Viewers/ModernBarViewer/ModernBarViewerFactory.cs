/*
 * Exported through MEF as a media viewer factory, it maps supported MIME types to viewer classes,
 * checks a medium's type, stores the caller's logger in the shared LoggerManager and builds the
 * viewer by reflection.
 */
namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using Lorvalor.Client.Modules.Interfaces.Base.Interfaces;
    using Interfaces.Viewer.Interfaces;
    using Viewers;

    [Export(typeof(IMediaViewerFactory))]
    public class ModernBarViewerFactory : IMediaViewerFactory
    {
        private static readonly object INSTANCE_LOCK = new object();

        /// <summary>
        /// Lookup uses the default ordinal comparer, so keys match only with exact case.
        /// </summary>
        private static readonly Dictionary<string, Type> SUPPORTED_MIME_TYPES = new Dictionary<string, Type>
        {
            { "application/x-lorvalor-dll-bar-1", typeof(ModernBarViewer) }
        };

        private static ModernBarViewerFactory _instance;

        protected ModernBarViewerFactory()
        {
        }

        public static ModernBarViewerFactory Instance
        {
            get
            {
                lock (INSTANCE_LOCK)
                {
                    return _instance ?? (_instance = new ModernBarViewerFactory());
                }
            }
        }

        public IMediaViewer CreateInstance(IMedium medium, ILogger logger)
        {
            if (string.IsNullOrWhiteSpace(medium.MimeType))
            {
                throw new ArgumentException("Medium mime type seems to be empty");
            }

            if (!SUPPORTED_MIME_TYPES.ContainsKey(medium.MimeType))
            {
                throw new ArgumentException("This medium is not supported by ModernBarViewerFactory");
            }

            var viewerType = SUPPORTED_MIME_TYPES[medium.MimeType];
            // Set before the viewer is constructed, so it is already in place while that
            // constructor runs; it replaces any logger from earlier calls.
            LoggerManager.Instance.Logger = logger;
            // The medium is passed as the sole constructor argument; the as cast yields null
            // instead of throwing if the created type is not an IMediaViewer.
            var result = Activator.CreateInstance(viewerType, medium) as IMediaViewer;

            return result;
        }

        public bool IsSupported(string mimeType)
        {
            return SUPPORTED_MIME_TYPES.ContainsKey(mimeType);
        }
    }
}
