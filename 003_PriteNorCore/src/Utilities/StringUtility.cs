/*
 * String extensions that change only the leading characters: ToCamel lowercases the initial run of
 * capitals, and ToPascal uppercases the first character.
 */
using System;
using System.Linq;
using System.Text;

namespace PriteNor.Core.Utilities
{
    /// <summary>
    /// Extension Methods to Strings
    /// </summary>
    public static class StringUtility
    {
        /// <summary>
        /// As Camel Case - camelCase
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static String ToCamel(this string s)
        {
            // http://stackoverflow.com/questions/7955994/how-to-convert-pascal-case-aka-upper-camel-to-camel-case

            var sb = new StringBuilder();

            bool first = true;
            // A null string throws when enumerated here.
            foreach (char c in s)
            {
                // first stays true only while every character so far is uppercase, so the whole
                // leading capital run is lowered: "PascalCase" gives "pascalCase", and
                // "HTMLParser" gives "htmlparser".
                first &= Char.IsUpper(c);
                if (first)
                {
                    sb.Append(Char.ToLower(c));
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// As Pascal Case - PascalCase
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string ToPascal(this string s)
        {
            // http://stackoverflow.com/questions/955548/c-sharp-string-utility-trimtotitlecase-and-camelcase

            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                // Only index 0 is changed and the rest is copied, so "camelCase" gives "CamelCase"
                // and an empty string gives an empty result.
                if (i == 0)
                    sb.Append(Char.ToUpper(c));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
