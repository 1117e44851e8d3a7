// Stand-in for the Myevan Korean josa helper: each particle written as a pair, like "을(를)" or "(을)를",
// or as "(이)" or "(으)로", becomes the form that fits the final sound of the syllable before it.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Myevan
{
    public static class Korean
    {
        /// <summary>Each marker as written, mapped to (form after a final consonant, form after a vowel).</summary>
        static readonly Dictionary<string, (string consonant, string vowel)> markers = BuildMarkers();

        static readonly Regex pattern = new Regex(
            string.Join("|", markers.Keys.OrderByDescending(k => k.Length).Select(Regex.Escape)));

        static Dictionary<string, (string, string)> BuildMarkers()
        {
            var pairs = new[] { ("은", "는"), ("이", "가"), ("을", "를"), ("과", "와"), ("아", "야"), ("이여", "여"), ("이랑", "랑"), ("으로", "로") };
            var result = new Dictionary<string, (string, string)>();
            foreach (var (c, v) in pairs)
            {
                result[c + "(" + v + ")"] = (c, v);
                result[v + "(" + c + ")"] = (c, v);
                result["(" + c + ")" + v] = (c, v);
                result["(" + v + ")" + c] = (c, v);
            }
            result["(이)"] = ("이", "");
            result["(으)로"] = ("으로", "로");
            return result;
        }

        public static string ReplaceJosa(this string src)
        {
            return pattern.Replace(src, m =>
            {
                var (consonant, vowel) = markers[m.Value];
                char last = m.Index > 0 ? src[m.Index - 1] : ' ';
                // A mark after anything but a Hangul syllable (a digit, a letter, a tag) keeps the vowel form.
                if (last < '가' || last > '힣') return vowel;
                int final = (last - '가') % 28;
                if (final == 0 || (final == 8 && consonant == "으로")) return vowel;
                return consonant;
            });
        }
    }
}
