/*
 * Version dialog whose constructor fills the designer-built labels and link from MySettings;
 * clicking the link calls MySettings.ShowHomePage.
 */
using System;
using System.Windows.Forms;

namespace HondanaSan
{
    /// <summary>
    /// バージョン情報を表示するダイアログです。
    /// </summary>
    public partial class VersionDialog : Form
    {
        public VersionDialog()
        {
            // Must run first, because it creates the labels written below.
            InitializeComponent();
            label_Version.Text = MySettings.ApplicationVersionTitle;
            label_Copyright.Text = MySettings.Copyright;
            linkLabel_HomePage.Text = MySettings.HomePageAddress;
        }

        private void linkLabel_HomePage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MySettings.ShowHomePage();
        }
    }
}
