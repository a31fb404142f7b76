/*
 * Fills named placeholders in error message templates with values appended beforehand, keeping one
 * value per name.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace GalriMex.Platform.FluentPropertyValidator
{
    public class MessageFormatter
    {
        public MessageFormatter AppendArgument (string name, object value)
        {
            // Braces are stripped, so "{PropertyName}" and "PropertyName" address the same slot. A
            // later value for a name replaces the earlier one.
            var sanitizedKey = name.Replace ("{", "").Replace ("}", "");
            _placeholderValues[sanitizedKey] = value;

            return this;
        }

        public MessageFormatter AppendPropertyName (string name)
        {
            return AppendArgument ("{PropertyName}", name);
        }

        public MessageFormatter AppendValidatedValue (object value)
        {
            return AppendArgument ("{ValidatedValue}", value);
        }

        public virtual string BuildMessage (string messageTemplate)
        {
            // Each {Name} or {Name:format} is looked up. A known name with a format goes through
            // string.Format, so {Count:D3} with 7 yields 007. An unknown name is left in the text
            // as written.
            return _keyRegex.Replace (messageTemplate, m =>
            {
                string key = m.Groups[1].Value;
                if (_placeholderValues.TryGetValue (key, out object? replacement))
                {
                    var outputFormat = m.Groups[2].Success
                        ? "{0:" + m.Groups[2].Value + "}"
                        : null;

                    if (outputFormat != null)
                        return string.Format (outputFormat, replacement);
                    return replacement?.ToString ();
                }

                return m.Value;
            });
        }

        readonly Dictionary<string, object?> _placeholderValues = new Dictionary<string, object?> ();

        static readonly Regex _keyRegex = new Regex (@"{([^{}:]+)(?::([^{}]+))?}", RegexOptions.Compiled);

        internal void Reset ()
        {
            _placeholderValues.Clear ();
        }
    }
}
