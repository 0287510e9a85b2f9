/*
 * Creates media viewers for the MIME types listed in a static table, reachable as a MEF export or
 * through the lazy Instance singleton. CreateInstance validates the medium's MIME type and stores
 * the supplied logger in LoggerManager for the view controls. It then builds the mapped viewer
 * type by reflection, passing the medium as the sole constructor argument.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Attributes.Enums;
using Lorvalor.Platform.Common.Shared.GlobalTimer;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
using Lorvalor.Platform.Modules.Media.Interfaces.Viewer.Interfaces;

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer
{
    [Export(typeof(IMediaViewerFactory))]
    public class ModernBarViewerFactory : IMediaViewerFactory
    {
        #region Singleton
        private static readonly Object INSTANCE_LOCK = new Object();
        private static ModernBarViewerFactory _instance;
        protected ModernBarViewerFactory() { }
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
        #endregion
        /// <summary>
        /// IsSupported and CreateInstance both consult only this table. Adding an entry makes both
        /// accept a new type, provided that type has a public constructor taking the medium.
        /// </summary>
        private static readonly Dictionary<String, Type> SUPPORTED_MIME_TYPES = new Dictionary<String, Type>
        {
            {"application/x-lorvalor-dll-bar-1", typeof(Viewers.ModernBarViewer)}
        };

        public IMediaViewer CreateInstance(IMedium medium, ILogger logger)
        {
            if (String.IsNullOrWhiteSpace(medium.MimeType)) throw new ArgumentException("Medium mime type seems to be empty");
            if (!SUPPORTED_MIME_TYPES.ContainsKey(medium.MimeType)) throw new ArgumentException("This medium is not supported by ModernBarViewerFactory");

            var viewerType = SUPPORTED_MIME_TYPES[medium.MimeType];
            // The logger is set before construction, so anything reading LoggerManager inside the
            // viewer's constructor already sees this logger.
            LoggerManager.Instance.Logger = logger;
            // The `as` cast yields null, rather than throwing, if the mapped type does not
            // implement IMediaViewer.
            return Activator.CreateInstance(viewerType, medium) as IMediaViewer;
        }

        public Boolean IsSupported(String mimeType)
        {
            // Uses the dictionary's default ordinal, case-sensitive comparison, so
            // "Application/..." is not supported, and a null mimeType makes ContainsKey throw
            // ArgumentNullException.
            return SUPPORTED_MIME_TYPES.ContainsKey(mimeType);
        }
    }
}
