// Replacement for the LorvoFen utility library, which can't be had: only the extension methods this project calls.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace LorvoFen.Extensions
{
    public static class CommonExtensions
    {
        private static readonly Regex Placeholder = new Regex(@"\{(\w+)\}");

        /// <summary>
        /// Replaces each {Name} in the template with the value of the property Name of the given object.
        /// </summary>
        public static string FormatNamed(this string template, object values)
        {
            return Placeholder.Replace(template, match =>
            {
                var property = values.GetType().GetProperty(match.Groups[1].Value);
                if (property == null)
                {
                    throw new FormatException(string.Format("No value is given for the placeholder {0}", match.Value));
                }
                return Convert.ToString(property.GetValue(values, null), CultureInfo.InvariantCulture);
            });
        }

        /// <summary>
        /// The member's name as words: underscores become spaces and, when splitCamelCase is set,
        /// a lower-case letter followed by an upper-case one is split. The letters keep their case.
        /// </summary>
        public static string ToWords(this Enum value, bool splitCamelCase = true)
        {
            var name = value.ToString().Replace('_', ' ');
            return splitCamelCase ? Regex.Replace(name, "([a-z])([A-Z])", "$1 $2") : name;
        }

        /// <summary>
        /// The member's numeric value as text.
        /// </summary>
        public static string ToValueString(this Enum value)
        {
            return value.ToString("D");
        }

        /// <summary>
        /// The exception's message followed by those of its inner exceptions.
        /// </summary>
        public static string ExtendedMessage(this Exception exception)
        {
            var message = new StringBuilder(exception.Message);
            for (var inner = exception.InnerException; inner != null; inner = inner.InnerException)
            {
                message.Append(" ---> ").Append(inner.Message);
            }
            return message.ToString();
        }
    }
}
