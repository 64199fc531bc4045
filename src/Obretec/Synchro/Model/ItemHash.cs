using System;
using System.Collections.Generic;
using System.Linq;

namespace Obretec.Synchro.Model
{
    /// <summary>
    /// Hashes a list item by item, in order, so equal lists held by distinct instances hash alike.
    /// </summary>
    internal static class ItemHash
    {
        internal static int Of<T>(IEnumerable<T> items)
        {
            return items.Aggregate(0, (h, item) => HashCode.Combine(h, item));
        }
    }
}
