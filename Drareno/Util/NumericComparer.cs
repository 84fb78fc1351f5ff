/*
 * Orders file names by their non-numeric stem and then by the integer formed from their trailing
 * digits, so numbered names sort by value rather than character by character.
 */
using System;
using System.Collections;
using System.IO;

namespace Drareno.Util {

    internal class NumericComparer : IComparer {

        public int Compare(object x, object y) {
            string xs = x as string;
            string ys = y as string;
            if (xs == null || ys == null) {
                throw new ArgumentException("Can't compare the given objects");
            }
            string xPrefix;
            int xSuffix;
            Split(xs, out xPrefix, out xSuffix);
            string yPrefix;
            int ySuffix;
            Split(ys, out yPrefix, out ySuffix);
            int res = xPrefix.CompareTo(yPrefix);
            if (res == 0) {
                // For "page2.xml" and "page10.xml" the stems match and 2 < 10 puts page2 first,
                // which plain string order would not.
                res = xSuffix.CompareTo(ySuffix);
            }
            return res;
        }

        private void Split(string name, out string prefix, out int suffix) {
            string filename = Path.GetFileNameWithoutExtension(name);
            int idx = filename.Length;
            while (idx > 0 && Char.IsDigit(filename[idx - 1])) {
                idx--;
            }
            prefix = filename.Substring(0, idx);
            // -1 means no trailing digits, so "page" sorts before "page0".
            suffix = -1;
            if (idx < filename.Length) {
                suffix = int.Parse(filename.Substring(idx));
            }
        }
    }
}
