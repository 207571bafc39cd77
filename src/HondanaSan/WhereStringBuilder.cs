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
        /// <summary>
        /// Listed characters are bracketed so LIKE matches them literally. A duplicate character
        /// makes Add throw.
        /// </summary>
        public WhereStringBuilder(params char[] array)
        {
            for (int c=0;c!=array.Length;c++)
            {
                _dic.Add(array[c],null);
            }
        }

        Dictionary<char, object> _dic = new Dictionary<char, object>();

        public string FormatRegular(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                switch (c)
                {
                    // Brackets become [[] and []], and a quote is doubled so it cannot end the
                    // literal: "O'Neil [2]" gives "O''Neil [[]2[]]".
                    case '[':
                        sb.Append("[[]"); break;
                    case ']':
                        sb.Append("[]]"); break;
                    case '\'':
                        sb.Append("''"); break;
                    default:
                        if (_dic.ContainsKey(c))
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
            char[] s = {' ', '　', '\t', '\r', '\n'};
            // Every word must match (AND) in at least one column (OR). Text with no words gives an
            // empty filter.
            string[] wordList = text.Split(s, StringSplitOptions.RemoveEmptyEntries);
            string[] paramNameArray = paramName.Split(s, StringSplitOptions.RemoveEmptyEntries);
            // A column list of only whitespace counts as missing.
            if (paramNameArray.Length == 0)
                throw new ArgumentNullException("paramName");

            StringBuilder whereBilder = new StringBuilder();

            foreach (string word1 in wordList)
            {
                if (whereBilder.Length > 0)
                    whereBilder.Append(" AND ");
                whereBilder.Append("(");

                string word2 = FormatRegular(word1);
                StringBuilder w = new StringBuilder();
                foreach (string paramName1 in paramNameArray)
                {
                    if (w.Length > 0)
                        w.Append(" OR ");
                    if (word == false)
                    {
                        w.Append(string.Format("{0} LIKE '%{1}%'", paramName1, word2));
                    }
                    else
                    {
                        // Word mode pads the value with spaces, so "red fox" becomes " red fox |",
                        // which matches '% fox %' but not '% fo %'.
                        w.Append(string.Format("(' '+{0}+' |' LIKE '% {1} %')", paramName1, word2));
                    }
                }
                whereBilder.Append(w);
                whereBilder.Append(")");
            }
            return whereBilder.ToString();
        }
    }
}
