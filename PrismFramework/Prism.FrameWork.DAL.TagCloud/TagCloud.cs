using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Prism.Common;
using Prism.Win.Controls;

namespace Prism.FrameWork.DAL.TagCloud
{
    /// <summary>
    /// HTML tag cloud: one link a tag, with ids tag1 to tagN in the order added, the bare value as
    /// text, and a font size from 10 to 30 pixels by its count.
    /// </summary>
    public class TagCloud
    {
        private readonly List<string> keys = new List<string>();
        private readonly List<string> texts = new List<string>();
        private readonly List<int> counts = new List<int>();

        public TagCloud(AppId appId)
        {
            Application = appId;
        }

        public AppId Application { get; private set; }

        public void Add(string key, string text, int count)
        {
            keys.Add(key);
            texts.Add(text);
            counts.Add(count);
        }

        public string TagsCollection()
        {
            int least = int.MaxValue, most = 0;
            foreach (int count in counts)
            {
                least = Math.Min(least, count);
                most = Math.Max(most, count);
            }
            StringBuilder html = new StringBuilder();
            for (int i = 0; i < texts.Count; i++)
            {
                int size = most == least ? 20 : 10 + 20 * (counts[i] - least) / (most - least);
                html.AppendFormat("<a id=\"tag{0}\" title=\"{1}\" href=\"#\" style=\"font-size:{2}px;margin:4px\">{3}</a> ",
                    i + 1, WebUtility.HtmlEncode(keys[i] + " (" + counts[i].ToString("n0") + ")"), size, WebUtility.HtmlEncode(texts[i]));
            }
            return html.ToString();
        }

        /// <summary>
        /// Adds each item, "value" or "value (1,234)", with its count (1 without one), and gives
        /// the cloud.
        /// </summary>
        public string PopulateCloud(IEnumerator<string> items)
        {
            while (items.MoveNext())
            {
                string value = RefineUtils.RemoveCount(items.Current);
                string count = Regex.Match(items.Current, @"\((\d[\d,\.]*)\)\s*$").Groups[1].Value.Replace(",", "").Replace(".", "");
                Add(value, value, count.Length > 0 ? int.Parse(count) : 1);
            }
            return TagsCollection();
        }
    }
}
