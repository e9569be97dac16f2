using System;
using System.Text.RegularExpressions;

namespace BradaRex.Text
{
    /// <summary>
    /// A wildcard pattern: '*' stands for any run of characters, '?' for exactly one. The whole
    /// input from the start index must match. With JIT the matcher is built once, as a compiled
    /// Regex; without it the pattern is walked on each call. Both give the same results.
    /// </summary>
    public class Pattern
    {
        private readonly Regex _regex;

        private readonly string _text;
        public string Text
        {
            get
            {
                return _text;
            }
        }

        private readonly bool _caseSensitive;

        private readonly bool _jit;
        public bool JIT
        {
            get
            {
                return _jit;
            }
        }

        public Pattern(string text, bool caseSensitive, bool jit)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            _text = text;
            _caseSensitive = caseSensitive;
            _jit = jit;
            if (jit)
            {
                string expression = "^" + Regex.Escape(text).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
                RegexOptions options = RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant;
                _regex = new Regex(expression, caseSensitive ? options : options | RegexOptions.IgnoreCase);
            }
        }

        public bool IsMatch(string input, int startIndex)
        {
            if (_jit)
            {
                return _regex.IsMatch(input.Substring(startIndex));
            }

            // matched[j]: the pattern's first j characters match the input read so far.
            bool[] matched = new bool[_text.Length + 1];
            matched[0] = true;
            for (int j = 0; j < _text.Length && _text[j] == '*'; j++)
            {
                matched[j + 1] = true;
            }
            for (int i = startIndex; i < input.Length; i++)
            {
                bool[] next = new bool[_text.Length + 1];
                for (int j = 0; j < _text.Length; j++)
                {
                    char p = _text[j];
                    if (p == '*')
                    {
                        next[j + 1] = next[j] || matched[j + 1];
                    }
                    else
                    {
                        next[j + 1] = matched[j] && (p == '?' || sameChar(p, input[i]));
                    }
                }
                matched = next;
            }
            return matched[_text.Length];
        }

        private bool sameChar(char a, char b)
        {
            return _caseSensitive ? a == b : char.ToUpperInvariant(a) == char.ToUpperInvariant(b);
        }
    }
}
