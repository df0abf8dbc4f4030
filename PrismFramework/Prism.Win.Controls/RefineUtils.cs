using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Prism.Win.Controls
{
    /// <summary>
    /// Text helpers of the refine dialog.
    /// </summary>
    public static class RefineUtils
    {
        /// <summary>
        /// Removes a count such as "(1,234)" or "(1.234)": "4624 (1,204)" gives "4624".
        /// </summary>
        public static string RemoveCount(string value)
        {
            string result = Regex.Replace(value, @"\(\d+[,\d+]*\)", string.Empty);
            result = Regex.Replace(result, @"\(\d+[\.\d+]*\)", string.Empty);
            return result.Trim();
        }

        /// <summary>
        /// Splits description text at blanks into words; a phrase in double quotes stays one word
        /// without its quotes, and quotes inside a word such as user="a b" stay with it.
        /// </summary>
        public static List<string> initParameterList(string text)
        {
            List<string> words = new List<string>();
            StringBuilder word = new StringBuilder();
            bool quoted = false;
            foreach (char c in text + " ")
            {
                if (c == '"')
                {
                    quoted = !quoted;
                }
                if (char.IsWhiteSpace(c) && !quoted)
                {
                    string found = word.ToString();
                    if (found.Length > 1 && found.StartsWith("\"") && found.EndsWith("\""))
                    {
                        found = found.Substring(1, found.Length - 2);
                    }
                    if (found.Length > 0)
                    {
                        words.Add(found);
                    }
                    word.Length = 0;
                }
                else
                {
                    word.Append(c);
                }
            }
            return words;
        }
    }
}
