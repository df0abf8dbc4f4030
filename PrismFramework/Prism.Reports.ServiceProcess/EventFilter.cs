/*
 * Compiles a report's search text once into a predicate that is then run against each event. The
 * constructor first tries the whole text as a single "Name: values" term. Otherwise it rewrites
 * simple parenthesized terms into quoted ones, tokenizes the text, and parses the tokens by
 * recursive descent: ParseOr calls ParseAnd, which calls ParseUnary. The parse shares the tokens
 * list and position and builds nested lambdas whose leaves come from Term. "and" binds tighter
 * than "or", so "a b or c" means (a and b) or c.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Prism.FrameWork.DAL;

namespace Prism.Reports.ServiceProcess
{
    /// <summary>
    /// The search text as a test of one event. Terms are "key:v1,v2" in double quotes (any value
    /// matches; "!(" and ")!" stand for literal parentheses), joined by "&amp;", "and" or nothing
    /// and by "or", grouped with parentheses; a bare word matches the description. A whole text,
    /// or all of a group in parentheses, such as "Event Type: Error" is one term. Log and event
    /// types match by code or name.
    /// </summary>
    internal class EventFilter
    {
        /// <summary>
        /// Maps search names, as normalized by Key, to event columns. Both "cat" and "category"
        /// reach CategoryId, and "desc" is the column that bare words search.
        /// </summary>
        private static readonly Dictionary<string, string> Columns = new Dictionary<string, string>
        {
            { "logtype", "LogType" }, { "eventtype", "EventType" }, { "eventid", "EventId" }, { "computer", "Computer" },
            { "domain", "Domain" }, { "eventsource", "EventSource" }, { "user", "EventUser" }, { "cat", "CategoryId" },
            { "category", "CategoryId" }, { "desc", "Description" }
        };
        /// <summary>
        /// Each match skips leading blanks and captures one token: a double-quoted string with its
        /// quotes, "(", ")", "&amp;", or a run of other characters. So "or" and "and" arrive as
        /// ordinary words.
        /// </summary>
        private static readonly Regex Token = new Regex("\\s*(\"[^\"]*\"|\\(|\\)|&|[^\\s\"()&]+)");
        /// <summary>
        /// Accepts letters, blanks or underscores, a colon, then values without quotes, "&amp;" or
        /// parentheses. For example, "Event Type: Error, Warning" gives "Event Type" and " Error,
        /// Warning".
        /// </summary>
        private static readonly Regex SingleTerm = new Regex("^\\s*([A-Za-z _]+):\\s*([^\"&()]+)$");
        private static readonly Regex Group = new Regex("\\(([^\"&()]*)\\)");

        /// <summary>
        /// Parser state used only while the constructor runs; position indexes the next unread
        /// token.
        /// </summary>
        private readonly List<string> tokens = new List<string>();
        private int position;
        /// <summary>
        /// Takes a function that maps a column name to that column's text for one event.
        /// </summary>
        private readonly Func<Func<string, string>, bool> test;

        public EventFilter(string searchText)
        {
            searchText = searchText ?? "";
            Match single = SingleTerm.Match(searchText);
            // Only a name found in Columns counts, so "foo: bar" falls through to the general
            // parse and becomes description words.
            if (IsWholeTerm(single))
            {
                test = Term(single.Groups[1].Value, single.Groups[2].Value);
                return;
            }
            // Turns "(computer: web1) or boot" into "(\"computer: web1\") or boot", so the
            // tokenizer keeps the term whole and ParseUnary reads it as a column term.
            searchText = Group.Replace(searchText, group => IsWholeTerm(SingleTerm.Match(group.Groups[1].Value)) ? "(\"" + group.Groups[1].Value + "\")" : group.Value);
            foreach (Match match in Token.Matches(searchText))
            {
                tokens.Add(match.Groups[1].Value);
            }
            // Null, empty or blank text gives no tokens and so a test that is always true.
            test = tokens.Count == 0 ? (Func<Func<string, string>, bool>)(field => true) : ParseOr();
            // Leftover tokens, such as the ")" in "a ) b", mean the text is malformed; the message
            // shows the text after the group rewrite.
            if (position < tokens.Count)
            {
                throw new FormatException("Unexpected '" + tokens[position] + "' in search text: " + searchText);
            }
        }

        /// <summary>
        /// True when the event whose column values the function gives matches the search.
        /// </summary>
        public bool IsMatch(Func<string, string> field)
        {
            return test(field);
        }

        private string Next
        {
            get { return position < tokens.Count ? tokens[position] : null; }
        }

        private bool IsWord(string word)
        {
            return string.Equals(Next, word, StringComparison.OrdinalIgnoreCase);
        }

        private Func<Func<string, string>, bool> ParseOr()
        {
            Func<Func<string, string>, bool> left = ParseAnd();
            while (IsWord("or"))
            {
                position++;
                // first and second copy the current lambdas, because a lambda that captured left
                // itself would call itself once left is reassigned.
                Func<Func<string, string>, bool> first = left, second = ParseAnd();
                left = field => first(field) || second(field);
            }
            return left;
        }

        private Func<Func<string, string>, bool> ParseAnd()
        {
            Func<Func<string, string>, bool> left = ParseUnary();
            // Adjacent terms are joined by an implied and. The loop stops at the end, at a ")"
            // that belongs to an enclosing group, or at "or" so that ParseOr can take it.
            while (Next != null && Next != ")" && !IsWord("or"))
            {
                // "&" and "and" are optional separators. If no term follows one, as in "a &" or "a
                // & & b", ParseUnary throws.
                if (Next == "&" || IsWord("and"))
                {
                    position++;
                }
                Func<Func<string, string>, bool> first = left, second = ParseUnary();
                left = field => first(field) && second(field);
            }
            return left;
        }

        private Func<Func<string, string>, bool> ParseUnary()
        {
            string token = Next;
            if (token == null || token == ")" || token == "&")
            {
                throw new FormatException("A search term is missing.");
            }
            position++;
            if (token == "(")
            {
                // A group is a full or-expression and must be closed, so "(a or b" throws.
                Func<Func<string, string>, bool> inner = ParseOr();
                if (Next != ")")
                {
                    throw new FormatException("A ')' is missing.");
                }
                position++;
                return inner;
            }
            if (token.StartsWith("\""))
            {
                token = token.Trim('"');
                int colon = token.IndexOf(':');
                // A quoted token becomes a column term only with a known name before a colon past
                // its first character. Any other quoted phrase searches the description without
                // its quotes.
                if (colon > 0 && Columns.ContainsKey(Key(token.Substring(0, colon))))
                {
                    return Term(token.Substring(0, colon), token.Substring(colon + 1));
                }
            }
            return Term("desc", token);
        }

        private static bool IsWholeTerm(Match single)
        {
            return single.Success && Columns.ContainsKey(Key(single.Groups[1].Value));
        }

        private static string Key(string name)
        {
            return name.Replace(" ", "").Replace("_", "").ToLowerInvariant();
        }

        private static Func<Func<string, string>, bool> Term(string key, string values)
        {
            // Callers pass only known names or "desc"; an unknown key would throw here.
            string column = Columns[Key(key)];
            List<string> wanted = new List<string>();
            foreach (string value in values.Split(','))
            {
                // For example, "Error, Warning" gives two values. An empty piece, such as one from
                // a trailing comma, is kept.
                wanted.Add(value.Replace("!(", "(").Replace(")!", ")").Trim());
            }
            return field =>
            {
                string actual = field(column).Trim();
                foreach (string value in wanted)
                {
                    // In Description, a value matches as a case-insensitive substring, so an empty
                    // value is found in every text. Other columns need an exact case-insensitive
                    // match. Log and event types also match when PmsLogEnumLookup's name for the
                    // stored code equals the value.
                    if (column == "Description" ? actual.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0
                        : string.Equals(actual, value, StringComparison.OrdinalIgnoreCase)
                          || (column == "LogType" && string.Equals(PmsLogEnumLookup.GetLogType(actual), value, StringComparison.OrdinalIgnoreCase))
                          || (column == "EventType" && string.Equals(PmsLogEnumLookup.GetEventType(actual), value, StringComparison.OrdinalIgnoreCase)))
                    {
                        return true;
                    }
                }
                return false;
            };
        }
    }
}
