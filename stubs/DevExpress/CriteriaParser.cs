// Stand-in for DevExpress's filter criteria language, which no registry here serves: it reads the
// forms Form1 writes (Not, AND, Contains([Field], 'text') and [Field] = value) into a row test.
// A null field equals nothing and contains nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering
{
    internal class CriteriaParser
    {
        private readonly List<string> tokens;
        private int next;

        private CriteriaParser(string text)
        {
            tokens = Regex.Matches(text, @"\[[^\]]*\]|'(?:[^']|'')*'|\w+|\S").Cast<Match>().Select(m => m.Value).ToList();
        }

        internal static Predicate<object> Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;
            var parser = new CriteriaParser(text);
            var test = parser.And();
            if (parser.next < parser.tokens.Count)
                throw new FormatException("Unexpected '" + parser.tokens[parser.next] + "' in filter " + text);
            return test;
        }

        private Predicate<object> And()
        {
            var test = Unary();
            // Only AND joins terms here, while DevExpress's criteria language also accepts OR,
            // grouping parentheses and comparisons such as <. This stub rejects each of those with
            // a FormatException.
            while (Accept("AND"))
            {
                var left = test;
                var right = Unary();
                test = row => left(row) && right(row);
            }
            return test;
        }

        private Predicate<object> Unary()
        {
            if (Accept("Not"))
            {
                var operand = Unary();
                return row => !operand(row);
            }
            if (Accept("Contains"))
            {
                Expect("(");
                var containsField = Field();
                Expect(",");
                var part = Literal();
                Expect(")");
                return row => Text(containsField(row))?.Contains(part) ?? false;
            }
            var field = Field();
            Expect("=");
            var value = Literal();
            return row => Text(field(row)) == value;
        }

        private Func<object, object> Field()
        {
            var token = Take();
            if (!token.StartsWith("["))
                throw new FormatException("Expected a [Field], found '" + token + "'");
            var name = token.Substring(1, token.Length - 2);
            return row => TypeDescriptor.GetProperties(row)[name]?.GetValue(row);
        }

        private string Literal()
        {
            var token = Take();
            return token.StartsWith("'") ? token.Substring(1, token.Length - 2).Replace("''", "'") : token;
        }

        private static string Text(object value) => value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);

        private bool Accept(string token)
        {
            if (next < tokens.Count && string.Equals(tokens[next], token, StringComparison.OrdinalIgnoreCase))
            {
                next++;
                return true;
            }
            return false;
        }

        private void Expect(string token)
        {
            if (!Accept(token))
                throw new FormatException("Expected '" + token + "' in the filter");
        }

        private string Take() => next < tokens.Count ? tokens[next++] : throw new FormatException("The filter ends too soon");
    }
}
