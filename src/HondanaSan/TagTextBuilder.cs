/*
 * Handles tag strings: tags are separated by ASCII or full-width spaces, tabs, or line breaks.
 * Tags are compared after TagTextRegular, which makes characters full-width, turns katakana into
 * hiragana and lowers case. Add, Remove, Contains and Toggle edit one tag within such a string,
 * and CreateTagText removes duplicates.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.VisualBasic;

namespace HondanaSan;

public class TagTextBuilder
{
    public static string CreateTagText(string text)
    {
        string[] tags = text.Split(new char[] { ' ', '　', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        text = null;
        bool appended = false;
        Dictionary<string, object> seenTags = new Dictionary<string, object>();
        // Keeps the first spelling of each normalized tag, in order, joined by single spaces. For
        // example, "Abc abc ａｂｃ x" gives "Abc x". Input with no tags gives null.
        foreach (string tag in tags)
        {
            if (!seenTags.ContainsKey(TagTextRegular(tag)))
            {
                if (appended)
                {
                    text += " ";
                }

                appended = true;
                text += tag;
                seenTags.Add(TagTextRegular(tag), null);
            }
        }

        return text;
    }

    public static string CreateTagWord(string text)
    {
        if (!string.IsNullOrEmpty(text))
        {
            // Removes all separators, so "a b" becomes "ab"; null or empty input is returned as
            // is.
            string[] words = text.Split(new char[] { ' ', '　', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            StringBuilder stringBuilder = new StringBuilder();
            foreach (string value in words)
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

    public static string TagTextAdd(string text, string tag)
    {
        if (!string.IsNullOrEmpty(text))
        {
            if (!TagTextContains(text, tag))
            {
                // A present tag is left alone, so adding is idempotent; empty text becomes the tag
                // itself.
                text = $"{text} {tag}";
            }
        }
        else
        {
            text = tag;
        }

        return text;
    }

    public static string TagTextRemove(string text, string tag)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }

        tag = TagTextRegular(tag);
        string[] tags = GetTags(text);
        text = null;
        bool appended = false;
        // Drops every tag equal to the target after normalization and rejoins the rest with single
        // spaces; if nothing is left, the result is null.
        foreach (string current in tags)
        {
            if (TagTextRegular(current) != tag)
            {
                if (appended)
                {
                    text += " ";
                }

                appended = true;
                text += current;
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

        // Padding both sides with a space makes the substring test match whole tags only, so "ab"
        // is not found in "abc".
        text = TagTextRegular(" " + text + " ");
        tag = TagTextRegular(" " + tag + " ");
        return text.Contains(tag);
    }

    public static string[] GetTags(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return new string[0];
        }

        return text.Split(new char[] { ' ', '　', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
    }

    public static string TagTextRegular(string text)
    {
        text = Strings.StrConv(text, VbStrConv.Wide | VbStrConv.Hiragana);
        return text.ToLower();
    }
}
