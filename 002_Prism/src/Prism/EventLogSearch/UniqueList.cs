/*
 * Keeps strings free of case-insensitive duplicates: adding "ERROR" after "Error" keeps only
 * "Error".
 */
using System;
using System.Collections.Generic;

namespace Prism.EventLogSearch {
    public class UniqueList : List<string> {
        public void Add(string item) {
            if (!Contains(item)) {
                base.Add(item);
            }
        }

        /// <summary>
        /// Each call scans the whole list and lowercases both sides of every comparison.
        /// </summary>
        private bool Contains(string item) {
            bool found = false;
            foreach (string str in this)
                {
                    if (str.ToLower() == item.ToLower())
                    {
                        found = true;
                        break;
                    }
                }
            return found;
        }
    }
}
