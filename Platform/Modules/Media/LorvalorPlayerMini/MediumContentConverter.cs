using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
using Lorvalor.Platform.Modules.Media.Interfaces.Viewer.Interfaces;
using Lorvalor.Platform.Modules.PlatformInterface.Content;

namespace Lorvalor.Platform.Modules.Media.LorvalorPlayerMini
{
    /// <summary>
    /// Turns medium content settings into playing content; each medium is played by a
    /// <see cref="MediumPlayer"/> through the viewer factory that supports its MIME type.
    /// </summary>
    public class MediumContentConverter : ContentStructureConverter<MediumSettings>
    {
        /// <summary>
        /// Viewer factories exported by the assemblies in the application's folder.
        /// </summary>
        private static readonly Lazy<IMediaViewerFactory[]> FACTORIES = new Lazy<IMediaViewerFactory[]>(() =>
            new CompositionContainer(new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory))
                .GetExportedValues<IMediaViewerFactory>()
                .ToArray());

        public MediumContentConverter(ILogger logger)
            : base(inputs => new MediumPlayer(inputs, FACTORIES.Value, logger), logger)
        {
        }
    }
}
