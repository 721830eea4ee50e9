// Stands in for the Operations Manager SDK and management server: the criteria language of
// MonitoringObjectCriteria, MonitoringPerformanceDataCriteria, ManagementPackCriteria and
// ManagementServerCriteria, in the forms the product's code builds:
//   prop = 'value'   prop == 'value'   prop != 'value'   prop <> 'value'   prop LIKE 'a%_'
//   prop < 3  (also <=, >, >=)   prop IS NULL   prop IS NOT NULL
// joined with AND / OR / NOT and parentheses; '' inside a quoted value stands for one quote.
// Strings compare without regard to case, as the server's database does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.EnterpriseManagement.Common;

namespace Microsoft.EnterpriseManagement
{
    internal abstract class CriteriaExpression
    {
        /// <summary>Resolves a property name to its value; returns false for an unknown name.</summary>
        internal delegate bool Resolver(string name, out object value);

        public abstract bool Evaluate(Resolver resolve);
        public abstract IEnumerable<string> PropertyNames();

        public static CriteriaExpression Parse(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("criteria");
            }
            Parser parser = new Parser(text);
            CriteriaExpression e = parser.ParseOr();
            parser.ExpectEnd();
            return e;
        }

        private sealed class Binary : CriteriaExpression
        {
            public bool IsAnd;
            public CriteriaExpression Left, Right;

            public override bool Evaluate(Resolver resolve)
            {
                return IsAnd ? Left.Evaluate(resolve) && Right.Evaluate(resolve)
                             : Left.Evaluate(resolve) || Right.Evaluate(resolve);
            }

            public override IEnumerable<string> PropertyNames()
            {
                return Left.PropertyNames().Concat(Right.PropertyNames());
            }
        }

        private sealed class Not : CriteriaExpression
        {
            public CriteriaExpression Inner;

            public override bool Evaluate(Resolver resolve)
            {
                return !Inner.Evaluate(resolve);
            }

            public override IEnumerable<string> PropertyNames()
            {
                return Inner.PropertyNames();
            }
        }

        private sealed class Comparison : CriteriaExpression
        {
            public string Property;
            public string Operator;
            public string Value;

            public override IEnumerable<string> PropertyNames()
            {
                yield return Property;
            }

            public override bool Evaluate(Resolver resolve)
            {
                object actual;
                if (!resolve(Property, out actual))
                {
                    throw new InvalidCriteriaException("Unknown property in criteria: " + Property);
                }
                switch (Operator)
                {
                    case "IS NULL": return actual == null;
                    case "IS NOT NULL": return actual != null;
                }
                if (actual == null)
                {
                    return false;
                }
                string actualText = actual is DateTime
                    ? ((DateTime)actual).ToString("o", CultureInfo.InvariantCulture)
                    : Convert.ToString(actual, CultureInfo.InvariantCulture);
                if (Operator == "LIKE")
                {
                    return Regex.IsMatch(actualText, LikeToRegex(Value), RegexOptions.IgnoreCase | RegexOptions.Singleline);
                }
                int order = CompareValues(actual, actualText, Value);
                switch (Operator)
                {
                    case "=": return order == 0;
                    case "<>": return order != 0;
                    case "<": return order < 0;
                    case "<=": return order <= 0;
                    case ">": return order > 0;
                    default: return order >= 0;
                }
            }

            private static int CompareValues(object actual, string actualText, string expected)
            {
                double a, b;
                if (!(actual is string) && !(actual is bool)
                    && double.TryParse(actualText, NumberStyles.Float, CultureInfo.InvariantCulture, out a)
                    && double.TryParse(expected, NumberStyles.Float, CultureInfo.InvariantCulture, out b))
                {
                    return a.CompareTo(b);
                }
                return string.Compare(actualText, expected, StringComparison.OrdinalIgnoreCase);
            }

            /// <summary>
            /// Only % and _ become wildcards here, and every other character, [ and ] included, is
            /// matched literally, whereas the server's LIKE also reads [abc] and [^abc] as
            /// character sets.
            /// </summary>
            private static string LikeToRegex(string pattern)
            {
                StringBuilder sb = new StringBuilder("^");
                foreach (char c in pattern)
                {
                    if (c == '%') sb.Append(".*");
                    else if (c == '_') sb.Append('.');
                    else sb.Append(Regex.Escape(c.ToString()));
                }
                return sb.Append('$').ToString();
            }
        }

        private sealed class Parser
        {
            private readonly string text;
            private int pos;

            public Parser(string text)
            {
                this.text = text;
            }

            private InvalidCriteriaException Error(string what)
            {
                return new InvalidCriteriaException("Invalid criteria '" + text + "': " + what + " at position " + pos);
            }

            private void SkipSpace()
            {
                while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++;
            }

            private bool Keyword(string word)
            {
                SkipSpace();
                if (string.Compare(text, pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) == 0
                    && (pos + word.Length == text.Length || !IsNameChar(text[pos + word.Length])))
                {
                    pos += word.Length;
                    return true;
                }
                return false;
            }

            private static bool IsNameChar(char c)
            {
                return char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == '$';
            }

            public void ExpectEnd()
            {
                SkipSpace();
                if (pos != text.Length) throw Error("unexpected text");
            }

            public CriteriaExpression ParseOr()
            {
                CriteriaExpression left = ParseAnd();
                while (Keyword("OR"))
                {
                    left = new Binary { IsAnd = false, Left = left, Right = ParseAnd() };
                }
                return left;
            }

            private CriteriaExpression ParseAnd()
            {
                CriteriaExpression left = ParseFactor();
                while (Keyword("AND"))
                {
                    left = new Binary { IsAnd = true, Left = left, Right = ParseFactor() };
                }
                return left;
            }

            private CriteriaExpression ParseFactor()
            {
                SkipSpace();
                if (pos < text.Length && text[pos] == '(')
                {
                    pos++;
                    CriteriaExpression inner = ParseOr();
                    SkipSpace();
                    if (pos >= text.Length || text[pos] != ')') throw Error("')' expected");
                    pos++;
                    return inner;
                }
                if (Keyword("NOT"))
                {
                    return new Not { Inner = ParseFactor() };
                }
                return ParseComparison();
            }

            private CriteriaExpression ParseComparison()
            {
                SkipSpace();
                int start = pos;
                while (pos < text.Length && IsNameChar(text[pos])) pos++;
                if (pos == start) throw Error("property name expected");
                Comparison c = new Comparison { Property = text.Substring(start, pos - start) };

                if (Keyword("IS"))
                {
                    c.Operator = Keyword("NOT") ? "IS NOT NULL" : "IS NULL";
                    if (!Keyword("NULL")) throw Error("NULL expected");
                    return c;
                }
                bool negate = false;
                if (Keyword("NOT"))
                {
                    negate = true;
                    if (!Keyword("LIKE")) throw Error("LIKE expected");
                    c.Operator = "LIKE";
                }
                else if (Keyword("LIKE"))
                {
                    c.Operator = "LIKE";
                }
                else
                {
                    SkipSpace();
                    string[] operators = { "==", "!=", "<>", "<=", ">=", "=", "<", ">" };
                    string op = operators.FirstOrDefault(o => string.CompareOrdinal(text, pos, o, 0, o.Length) == 0);
                    if (op == null) throw Error("comparison operator expected");
                    pos += op.Length;
                    c.Operator = op == "==" ? "=" : op == "!=" ? "<>" : op;
                }
                c.Value = ParseValue();
                return negate ? (CriteriaExpression)new Not { Inner = c } : c;
            }

            private string ParseValue()
            {
                SkipSpace();
                if (pos < text.Length && text[pos] == '\'')
                {
                    StringBuilder sb = new StringBuilder();
                    pos++;
                    while (true)
                    {
                        if (pos >= text.Length) throw Error("unterminated string");
                        char ch = text[pos++];
                        if (ch == '\'')
                        {
                            if (pos < text.Length && text[pos] == '\'')
                            {
                                sb.Append('\'');
                                pos++;
                                continue;
                            }
                            return sb.ToString();
                        }
                        sb.Append(ch);
                    }
                }
                int start = pos;
                while (pos < text.Length && (IsNameChar(text[pos]) || text[pos] == '-' || text[pos] == '+')) pos++;
                if (pos == start) throw Error("value expected");
                return text.Substring(start, pos - start);
            }
        }
    }
}
