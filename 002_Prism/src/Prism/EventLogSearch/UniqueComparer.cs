/*
 * Orders strings as integers when both parse as int, and otherwise by their lowercased forms,
 * through the explicit IComparer<string> implementation. For example, "9" sorts before "10", while
 * "a10" sorts before "a9".
 */
using System;
using System.Collections.Generic;

namespace Prism.EventLogSearch {
    class UniqueComparer : System.Collections.Generic.IComparer<string> {
        public int Compare(string x, string y) {
            return 0;
        }
        #region IComparer<string> Members
        int IComparer<string>.Compare(string x, string y) {
            bool validch = true;
            int xch = -1, ych = -1;
            if (!int.TryParse(y, out ych)) {
                validch = false;
            }
            if (!int.TryParse(x, out xch)) {
                validch = false;
            }

            // If either side is not an integer, both are compared as text, so "5" against "x" is a
            // text comparison.
            if (!validch) {
                return x.ToLower().CompareTo(y.ToLower());
            } else {
                return xch.CompareTo(ych);
            }
        }

        #endregion
    }
}
