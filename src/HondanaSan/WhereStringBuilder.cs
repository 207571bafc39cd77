/*
 * Builds LIKE filter expressions that require every search word to appear in at least one of the
 * given columns. FormatRegular escapes one word for use inside a quoted pattern, and Build splits
 * the input, escapes each word and joins the per-column tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HondanaSan
{
    public class WhereStringBuilder
    {
        public WhereStringBuilder()
        {
        }
        public WhereStringBuilder(params char[] literalChars)
        {
            for (int i=0;i!=literalChars.Length;i++)
            {
                _literalChars.Add(literalChars[i],null);
            }
        }

        /// <summary>
        /// Characters given to the constructor are wrapped in brackets by FormatRegular. Passing
        /// the same character twice makes Dictionary.Add throw.
        /// </summary>
        Dictionary<char, object> _literalChars = new Dictionary<char, object>();

        public string FormatRegular(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                // Trace with literal char '%': a%b'c[ becomes a[%]b''c[[]. Brackets are bracketed,
                // and single quotes are doubled so the word cannot end the quoted literal.
                switch (c)
                {
                    case '[':
                        sb.Append("[[]"); break;
                    case ']':
                        sb.Append("[]]"); break;
                    case '\'':
                        sb.Append("''"); break;
                    default:
                        if (_literalChars.ContainsKey(c))
                        {
                            sb.Append("["+c+"]");
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.ToString();
        }
        public string Build(string text, string paramName)
        {
            return Build(text, paramName, false);
        }

        public string Build(string text, string paramName, bool word)
        {
            char[] separators = {' ', '　', '\t', '\r', '\n'};
            string[] wordList = text.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            string[] paramNameArray = paramName.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            // Column names are split like the text, and having none throws. Empty or all-blank
            // text yields no words, so an empty string is returned.
            if (paramNameArray.Length == 0)
                throw new ArgumentNullException("paramName");

            StringBuilder whereBuilder = new StringBuilder();

            foreach (string term in wordList)
            {
                if (whereBuilder.Length > 0)
                    whereBuilder.Append(" AND ");
                whereBuilder.Append("(");

                string pattern = FormatRegular(term);
                StringBuilder columnsFilter = new StringBuilder();
                foreach (string column in paramNameArray)
                {
                    if (columnsFilter.Length > 0)
                        columnsFilter.Append(" OR ");
                    if (word == false)
                    {
                        // Build("cat dog", "Title Author") gives (Title LIKE '%cat%' OR Author
                        // LIKE '%cat%') AND (Title LIKE '%dog%' OR Author LIKE '%dog%'). Column
                        // names are inserted as given.
                        columnsFilter.Append(string.Format("{0} LIKE '%{1}%'", column, pattern));
                    }
                    else
                    {
                        // Padding the value with a leading space and a trailing " |" lets '% cat
                        // %' match cat as the first or last space-separated word, but not inside
                        // catalog.
                        columnsFilter.Append(string.Format("(' '+{0}+' |' LIKE '% {1} %')", column, pattern));
                    }
                }
                whereBuilder.Append(columnsFilter);
                whereBuilder.Append(")");
            }
            return whereBuilder.ToString();
        }
    }
}
