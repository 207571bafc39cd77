using System.Collections.Generic;
using System.Text;
using Microsoft.VisualBasic;

namespace HondanaSan;

public class TagTextBuilder
{
    public static string CreateTagText(string text)
    {
        string text2 = text;
        // Splits on ASCII space, ideographic space, tab and line breaks, and keeps the first
        // spelling of each tag after normalization. If there are no tags, the result is null
        // rather than an empty string.
        string[] array = text2.Split(new char[5] { ' ', '　', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        text2 = null;
        bool flag = false;
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        string[] array2 = array;
        foreach (string text3 in array2)
        {
            if (!dictionary.ContainsKey(TagTextRegular(text3)))
            {
                if (flag)
                {
                    text2 += " ";
                }

                flag = true;
                text2 += text3;
                dictionary.Add(TagTextRegular(text3), null);
            }
        }

        return text2;
    }

    /// <summary>
    /// Joins all the pieces without separators, turning the text into a single tag word. Null or
    /// empty input is returned as it is.
    /// </summary>
    public static string CreateTagWord(string text)
    {
        if (!string.IsNullOrEmpty(text))
        {
            string[] array = text.Split(new char[5] { ' ', '　', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            StringBuilder stringBuilder = new StringBuilder();
            string[] array2 = array;
            foreach (string value in array2)
            {
                stringBuilder.Append(value);
            }

            return stringBuilder.ToString();
        }

        return text;
    }

    public static string TagTextToggle(string text, string tag)
    {
        if (TagTextContains(text, tag))
        {
            return TagTextRemove(text, tag);
        }

        return TagTextAdd(text, tag);
    }

    /// <summary>
    /// Appends the tag with a space unless an equivalent tag is already present. Empty text becomes
    /// the tag itself.
    /// </summary>
    public static string TagTextAdd(string text, string tag)
    {
        if (!string.IsNullOrEmpty(text))
        {
            if (!TagTextContains(text, tag))
            {
                text = $"{text} {tag}";
            }
        }
        else
        {
            text = tag;
        }

        return text;
    }

    /// <summary>
    /// Drops every tag that normalizes equal to the given tag. If nothing remains, the result is
    /// null.
    /// </summary>
    public static string TagTextRemove(string text, string tag)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }

        tag = TagTextRegular(tag);
        string[] tags = GetTags(text);
        text = null;
        bool flag = false;
        string[] array = tags;
        foreach (string text2 in array)
        {
            if (!(TagTextRegular(text2) == tag))
            {
                if (flag)
                {
                    text += " ";
                }

                flag = true;
                text += text2;
            }
        }

        return text;
    }

    public static bool TagTextContains(string text, string tag)
    {
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }

        if (text == tag)
        {
            return true;
        }

        // Padding with spaces makes the substring test match whole tags only. The test still
        // relies on text being separated by ASCII spaces.
        text = TagTextRegular(" " + text + " ");
        tag = TagTextRegular(" " + tag + " ");
        if (text.Contains(tag))
        {
            return true;
        }

        return false;
    }

    public static string[] GetTags(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return new string[0];
        }

        string[] array = text.Split(new char[5] { ' ', '　', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        return array;
    }

    /// <summary>
    /// Converts to full-width hiragana and then lowercase, so that width, kana type and letter case
    /// do not affect tag comparisons.
    /// </summary>
    public static string TagTextRegular(string text)
    {
        text = Strings.StrConv(text, VbStrConv.Wide | VbStrConv.Hiragana);
        return text.ToLower();
    }
}
