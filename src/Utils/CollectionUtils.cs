using System.Collections.Generic;

namespace Daldevel.Utils;

internal static class CollectionUtils
{
    /// <summary>
    /// A null collection throws NullReferenceException rather than counting as empty.
    /// </summary>
    public static bool IsEmpty<T>(this ICollection<T> collection) => collection.Count == 0;
}
