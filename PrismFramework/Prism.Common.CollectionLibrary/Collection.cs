using System;
using System.Collections;

namespace Prism.Common.CollectionLibrary
{
    public static class Collection
    {
        /// <summary>
        /// The items as an ArrayList, in ordinal order when sorted is set.
        /// </summary>
        public static ArrayList ConvertArrayToArrayList(string[] items, bool sorted)
        {
            ArrayList list = new ArrayList(items);
            if (sorted)
            {
                list.Sort(StringComparer.Ordinal);
            }
            return list;
        }
    }
}
