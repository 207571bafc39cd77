/*
 * Shows a multiline box for one code per line and returns the entered codes, skipping blank lines
 * and passing each through IDConverter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace HondanaSan
{
    /// <summary>
    /// EAN(ISBN)を1行に1つずつ入力するダイアログです。
    /// </summary>
    public partial class EANInputDialog : Form
    {
        public EANInputDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 入力されたEANの一覧を取得します。ISBN-10はEANに変換します。
        /// </summary>
        public string[] EAN
        {
            get
            {
                List<string> eans = new List<string>();
                foreach (string line in textBox_EAN.Lines)
                {
                    // Hyphens and spaces are stripped first, so a line that is blank after
                    // stripping is skipped; lines that IDConverter.IsISBN10 accepts go through
                    // ISBN10toISBN13, and others are kept as they are.
                    string id = IDConverter.Remove_Hyphen_Space(line);
                    if (id.Length == 0)
                        continue;
                    eans.Add(IDConverter.IsISBN10(id) ? IDConverter.ISBN10toISBN13(id) : id);
                }
                return eans.ToArray();
            }
        }
    }
}
