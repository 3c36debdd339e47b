// Stand-in for the ArabicSupport plug-in's ArabicFixer: shapes Arabic letters into their
// presentation forms (Unicode Arabic Presentation Forms-B, U+FE70..U+FEFF), joins lam-alef into
// one ligature and reverses the text, so that a renderer which lays glyphs out left to right (as
// Unity's text does) shows Arabic joined and reading right to left.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        const char Lam = '\u0644';
        const char Tatweel = '\u0640';

        // Letters that join only to the letter before them (on their right), never to the next.
        const string RightJoining = "\u0622\u0623\u0624\u0625\u0627\u0629\u062F\u0630\u0631\u0632\u0648\u0649";

        // Letter -> its isolated form; the final, initial and medial forms follow it in that order.
        static readonly Dictionary<char, int> Isolated = new Dictionary<char, int>();
        // Letter -> number of forms: 1 joins nothing (hamza), 2 joins the previous letter only, 4 both.
        static readonly Dictionary<char, int> FormCount = new Dictionary<char, int>();

        // Alef variant after a lam -> isolated lam-alef ligature (the final form is the next code).
        static readonly Dictionary<char, int> LamAlef = new Dictionary<char, int>
        {
            { '\u0622', 0xFEF5 }, // alef with madda above
            { '\u0623', 0xFEF7 }, // alef with hamza above
            { '\u0625', 0xFEF9 }, // alef with hamza below
            { '\u0627', 0xFEFB }, // alef
        };

        static ArabicFixer()
        {
            // The letters U+0621..U+063A and U+0641..U+064A have their forms one after another,
            // in the same order, from U+FE80 (hamza) to U+FEF4 (medial yeh).
            int form = 0xFE80;
            for (char c = '\u0621'; c <= '\u064A'; c++)
            {
                if (c > '\u063A' && c < '\u0641')
                    continue; // U+063B..U+0640: no presentation forms (U+0640 is the tatweel)
                int count = c == '\u0621' ? 1 : RightJoining.IndexOf(c) >= 0 ? 2 : 4;
                Isolated[c] = form;
                FormCount[c] = count;
                form += count;
            }
        }

        public static string Fix(string str)
        {
            return Fix(str, false, false);
        }

        /// <summary>
        /// Shapes and reverses each line of str. Text with no Arabic letter is returned unchanged.
        /// showTashkeel keeps the harakat (U+064B..U+0652), else they are dropped; hinduNumbers
        /// turns the digits 0-9 into Arabic-Indic ones (U+0660..U+0669).
        /// </summary>
        public static string Fix(string str, bool showTashkeel, bool hinduNumbers)
        {
            if (string.IsNullOrEmpty(str) || !HasArabicLetter(str))
                return str;

            var sb = new StringBuilder(str.Length);
            foreach (char c in str)
            {
                if (IsHaraka(c) && !showTashkeel)
                    continue;
                sb.Append(hinduNumbers && c >= '0' && c <= '9' ? (char)(c - '0' + 0x0660) : c);
            }

            // Lines stay in their order; each one is shaped and reversed on its own.
            string[] lines = sb.ToString().Split('\n');
            for (int i = 0; i < lines.Length; i++)
                lines[i] = Reverse(Shape(lines[i]));
            return string.Join("\n", lines);
        }

        static bool HasArabicLetter(string s)
        {
            foreach (char c in s)
                if (FormCount.ContainsKey(c))
                    return true;
            return false;
        }

        static bool IsHaraka(char c)
        {
            return c >= '\u064B' && c <= '\u0652';
        }

        // Whether c connects to the letter after it.
        static bool JoinsNext(char c)
        {
            int n;
            return c == Tatweel || (FormCount.TryGetValue(c, out n) && n == 4);
        }

        // Whether c connects to the letter before it.
        static bool JoinsPrevious(char c)
        {
            int n;
            return c == Tatweel || (FormCount.TryGetValue(c, out n) && n >= 2);
        }

        // Index of the nearest character before (step -1) or after (step 1) i that is not a
        // haraka, which joining looks through; -1 if there is none.
        static int Neighbour(string s, int i, int step)
        {
            for (int j = i + step; j >= 0 && j < s.Length; j += step)
                if (!IsHaraka(s[j]))
                    return j;
            return -1;
        }

        // Replaces each letter of s, in logical order, with its contextual presentation form.
        static string Shape(string s)
        {
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (!FormCount.ContainsKey(c))
                {
                    sb.Append(c);
                    continue;
                }
                int prev = Neighbour(s, i, -1), next = Neighbour(s, i, 1);
                bool joinPrev = FormCount[c] > 1 && prev >= 0 && JoinsNext(s[prev]);
                int ligature;
                if (c == Lam && next >= 0 && LamAlef.TryGetValue(s[next], out ligature))
                {
                    sb.Append((char)(ligature + (joinPrev ? 1 : 0)));
                    sb.Append(s, i + 1, next - i - 1); // harakat between lam and alef
                    i = next;
                    continue;
                }
                bool joinNext = FormCount[c] == 4 && next >= 0 && JoinsPrevious(s[next]);
                int offset = joinPrev && joinNext ? 3 : joinNext ? 2 : joinPrev ? 1 : 0;
                sb.Append((char)(Isolated[c] + offset));
            }
            return sb.ToString();
        }

        static bool IsRightToLeft(char c)
        {
            return (c >= '\u0590' && c <= '\u08FF' && !char.IsDigit(c))
                || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF');
        }

        static bool IsLeftToRight(char c)
        {
            return char.IsLetterOrDigit(c) && !IsRightToLeft(c);
        }

        static char Mirror(char c)
        {
            const string pairs = "()[]{}<>";
            int k = pairs.IndexOf(c);
            return k < 0 ? c : pairs[k ^ 1];
        }

        // Reverses s for left-to-right drawing. Harakat stay after their letter, runs of Latin
        // letters and digits (with the spaces and punctuation inside them) keep their own order,
        // and brackets outside such runs are mirrored.
        static string Reverse(string s)
        {
            var clusters = new List<string>();
            foreach (char c in s)
            {
                if (IsHaraka(c) && clusters.Count > 0)
                    clusters[clusters.Count - 1] += c;
                else
                    clusters.Add(c.ToString());
            }
            clusters.Reverse();

            for (int i = 0; i < clusters.Count; )
            {
                if (!IsLeftToRight(clusters[i][0]))
                {
                    if (clusters[i].Length == 1)
                        clusters[i] = Mirror(clusters[i][0]).ToString();
                    i++;
                    continue;
                }
                int end = i;
                for (int j = i; j < clusters.Count && !IsRightToLeft(clusters[j][0]); j++)
                    if (IsLeftToRight(clusters[j][0]))
                        end = j;
                clusters.Reverse(i, end - i + 1);
                i = end + 1;
            }
            return string.Concat(clusters);
        }
    }
}
