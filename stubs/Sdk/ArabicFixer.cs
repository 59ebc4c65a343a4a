// Stand-in for the right-to-left text fixer asset: joins Persian/Arabic letters into their
// presentation forms and orders each line for a display that draws left to right.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // Letter -> first presentation form (isolated); the next codes are final, initial, medial.
        // Right-joining letters have only isolated and final forms.
        private static readonly Dictionary<char, int> Forms = new Dictionary<char, int>();
        private static readonly HashSet<char> RightJoinOnly = new HashSet<char>();

        static ArabicFixer()
        {
            // Dual-joining (four forms), Unicode Arabic Presentation Forms-B and Persian ones from Forms-A.
            Add("\u0626\u0628\u062A\u062B\u062C\u062D\u062E", 0xFE89, 0xFE8F, 0xFE95, 0xFE99, 0xFE9D, 0xFEA1, 0xFEA5);
            Add("\u0633\u0634\u0635\u0636\u0637\u0638\u0639\u063A", 0xFEB1, 0xFEB5, 0xFEB9, 0xFEBD, 0xFEC1, 0xFEC5, 0xFEC9, 0xFECD);
            Add("\u0641\u0642\u0643\u0644\u0645\u0646\u0647\u064A", 0xFED1, 0xFED5, 0xFED9, 0xFEDD, 0xFEE1, 0xFEE5, 0xFEE9, 0xFEF1);
            Add("\u067E\u0686\u06A9\u06AF\u06CC", 0xFB56, 0xFB7A, 0xFB8E, 0xFB92, 0xFBFC);
            // Right-joining only (two forms): alef madda, hamza alefs, waw hamza, alef, teh marbuta,
            // dal, thal, reh, zain, waw, alef maksura, jeh.
            string right = "\u0622\u0623\u0624\u0625\u0627\u0629\u062F\u0630\u0631\u0632\u0648\u0649\u0698";
            Add(right, 0xFE81, 0xFE83, 0xFE85, 0xFE87, 0xFE8D, 0xFE93, 0xFEA9, 0xFEAB, 0xFEAD, 0xFEAF, 0xFEED, 0xFEEF, 0xFB8A);
            foreach (char c in right) RightJoinOnly.Add(c);
            Forms['\u0621'] = 0xFE80; // hamza: isolated only, joins nothing
        }

        private static void Add(string letters, params int[] firsts)
        {
            for (int i = 0; i < letters.Length; i++) Forms[letters[i]] = firsts[i];
        }

        private static bool IsMark(char c) { return (c >= '\u064B' && c <= '\u065F') || c == '\u0670'; }
        private static bool JoinsForward(char c) { return JoinsBack(c) && !RightJoinOnly.Contains(c); }
        private static bool JoinsBack(char c) { return Forms.ContainsKey(c) && c != '\u0621'; }
        private static bool IsRtl(char c)
        {
            return (c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF');
        }

        // Lam followed by these alefs becomes one ligature: isolated code (final is +1).
        private static int LamAlef(char alef)
        {
            switch (alef)
            {
                case '\u0622': return 0xFEF5;
                case '\u0623': return 0xFEF7;
                case '\u0625': return 0xFEF9;
                case '\u0627': return 0xFEFB;
                default: return 0;
            }
        }

        public static string Fix(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                bool cr = lines[i].EndsWith("\r");
                string line = cr ? lines[i].Substring(0, lines[i].Length - 1) : lines[i];
                lines[i] = Reorder(Shape(line)) + (cr ? "\r" : "");
            }
            return string.Join("\n", lines);
        }

        // Neighbour letter in logical order, stepping over diacritic marks.
        private static char Neighbour(string s, int i, int step)
        {
            for (i += step; i >= 0 && i < s.Length; i += step)
                if (!IsMark(s[i])) return s[i];
            return '\0';
        }

        private static string Shape(string s)
        {
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (!Forms.ContainsKey(c))
                {
                    if (c != '\u200C') sb.Append(c); // zero-width non-joiner only breaks joining
                    continue;
                }
                bool joinBefore = JoinsBack(c) && JoinsForward(Neighbour(s, i, -1));
                char next = Neighbour(s, i, 1);
                if (c == '\u0644' && LamAlef(next) != 0)
                {
                    sb.Append((char)(LamAlef(next) + (joinBefore ? 1 : 0)));
                    i = s.IndexOf(next, i + 1);
                    continue;
                }
                bool joinAfter = JoinsForward(c) && JoinsBack(next);
                int form = joinBefore ? (joinAfter ? 3 : 1) : (joinAfter ? 2 : 0);
                sb.Append((char)(Forms[c] + form));
            }
            return sb.ToString();
        }

        private static bool IsLtr(char c) { return char.IsDigit(c) || (char.IsLetter(c) && !IsRtl(c)); }

        // Reverses the line for left-to-right drawing; runs of digits/Latin keep their own order,
        // each letter keeps its marks after it, and bracket pairs are mirrored.
        private static string Reorder(string s)
        {
            var units = new List<string>();
            for (int i = 0; i < s.Length; i++)
            {
                if (IsLtr(s[i]))
                {
                    int last = i;
                    for (int k = i + 1; k < s.Length && !IsRtl(s[k]); k++)
                        if (IsLtr(s[k])) last = k;
                    units.Add(s.Substring(i, last - i + 1));
                    i = last;
                }
                else
                {
                    int end = i;
                    while (end + 1 < s.Length && IsMark(s[end + 1])) end++;
                    units.Add(Mirror(s.Substring(i, end - i + 1)));
                    i = end;
                }
            }
            units.Reverse();
            return string.Concat(units);
        }

        private static string Mirror(string u)
        {
            const string pairs = "()[]{}\u00AB\u00BB";
            int p = u.Length == 1 ? pairs.IndexOf(u[0]) : -1;
            return p < 0 ? u : pairs[p ^ 1].ToString();
        }
    }
}
