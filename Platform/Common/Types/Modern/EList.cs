using System.Collections.Generic;

namespace Lorvalor.Platform.Common.Types.Modern
{
    /// <summary>
    /// List used in settings.
    /// </summary>
    public class EList<T> : List<T>
    {
    }
}
