using System;
using System.Windows.Forms;

namespace HondanaSan
{
    /// <summary>
    /// MySettingsの設定を編集するダイアログです｡
    /// </summary>
    public partial class OptionDialog : Form
    {
        /// <summary>
        /// ダブルクリック時のアクションです。コンボボックスの項目の順に並べます。
        /// </summary>
        private static readonly DoubleClickAction[] _actions = { DoubleClickAction.Page, DoubleClickAction.Cart, DoubleClickAction.Copy };

        public OptionDialog()
        {
            InitializeComponent();
        }

        // 設定をコントロールに反映
        private void OptionDialog_Load(object sender, EventArgs e)
        {
            MySettings s = MySettings.Instance;
            comboBox_DoubleClickAction.SelectedIndex = Array.IndexOf(_actions, s.DoubleClickAction);
            comboBox_DoubleClickMarketAction.SelectedIndex = Array.IndexOf(_actions, s.DoubleClickMarketAction);
            numericUpDown_ScheduleInterval.Value = (decimal)s.ScheduleInterval.TotalHours;
            numericUpDown_AutoNewReleaseCheckItemCount.Value = s.AutoNewReleaseCheckItemCount;
            checkBox_FirstAutoSelect.Checked = s.FirstAutoSelect;
            checkBox_CreateTab_Tree.Checked = s.CreateTab_Tree;
            checkBox_CreateTab_Search.Checked = s.CreateTab_Search;
            checkBox_EnableBalloon.Checked = s.EnableBalloon;
            checkBox_StartUpSchedule.Checked = s.StartUpSchedule;
            checkBox_EnableItemCheckPublicationDateCheck.Checked = s.EnableItemCheckPublicationDateCheck;
            checkBox_EnableSalesRankView.Checked = s.EnableSalesRankView;
            checkBox_EnableAverageRatingView.Checked = s.EnableAverageRatingView;
            checkBox_EnableSellingPriceView.Checked = s.EnableSellingPriceView;
            checkBox_EnableLoyaltyPointsView.Checked = s.EnableLoyaltyPointsView;
            checkBox_EnablePercentageSavedView.Checked = s.EnablePercentageSavedView;
            checkBox_EnableAvailabilityView.Checked = s.EnableAvailabilityView;
            checkBox_EnableQuantityOfStockView.Checked = s.EnableQuantityOfStockView;
            checkBox_EnableLowestPriceView.Checked = s.EnableLowestPriceView;
            checkBox_EnableLowestNewPriceView.Checked = s.EnableLowestNewPriceView;
            checkBox_EnableLowestUsedPriceView.Checked = s.EnableLowestUsedPriceView;
            checkBox_EnableCreaterAutoTag.Checked = s.EnableCreaterAutoTag;
            checkBox_EnableTypeAutoTag.Checked = s.EnableTypeAutoTag;
            checkBox_EnableSearchItemAutoTag.Checked = s.EnableSearchItemAutoTag;
            checkBox_EnableSellingPriceCheck.Checked = s.EnableSellingPriceCheck;
            checkBox_EnableLowestPriceCheck.Checked = s.EnableLowestPriceCheck;
            checkBox_EnableLowestNewPriceCheck.Checked = s.EnableLowestNewPriceCheck;
            checkBox_EnableLowestUsedPriceCheck.Checked = s.EnableLowestUsedPriceCheck;
            checkBox_EnableTitleCheck.Checked = s.EnableTitleCheck;
            checkBox_EnablePublicationDateCheck.Checked = s.EnablePublicationDateCheck;
            checkBox_EnableReleaseCheck.Checked = s.EnableReleaseCheck;
        }

        // コントロールの値を設定に書き込んで保存
        private void button_OK_Click(object sender, EventArgs e)
        {
            MySettings s = MySettings.Instance;
            if (comboBox_DoubleClickAction.SelectedIndex >= 0)
                s.DoubleClickAction = _actions[comboBox_DoubleClickAction.SelectedIndex];
            if (comboBox_DoubleClickMarketAction.SelectedIndex >= 0)
                s.DoubleClickMarketAction = _actions[comboBox_DoubleClickMarketAction.SelectedIndex];
            s.ScheduleInterval = TimeSpan.FromHours((double)numericUpDown_ScheduleInterval.Value);
            s.AutoNewReleaseCheckItemCount = (int)numericUpDown_AutoNewReleaseCheckItemCount.Value;
            s.FirstAutoSelect = checkBox_FirstAutoSelect.Checked;
            s.CreateTab_Tree = checkBox_CreateTab_Tree.Checked;
            s.CreateTab_Search = checkBox_CreateTab_Search.Checked;
            s.EnableBalloon = checkBox_EnableBalloon.Checked;
            s.StartUpSchedule = checkBox_StartUpSchedule.Checked;
            s.EnableItemCheckPublicationDateCheck = checkBox_EnableItemCheckPublicationDateCheck.Checked;
            s.EnableSalesRankView = checkBox_EnableSalesRankView.Checked;
            s.EnableAverageRatingView = checkBox_EnableAverageRatingView.Checked;
            s.EnableSellingPriceView = checkBox_EnableSellingPriceView.Checked;
            s.EnableLoyaltyPointsView = checkBox_EnableLoyaltyPointsView.Checked;
            s.EnablePercentageSavedView = checkBox_EnablePercentageSavedView.Checked;
            s.EnableAvailabilityView = checkBox_EnableAvailabilityView.Checked;
            s.EnableQuantityOfStockView = checkBox_EnableQuantityOfStockView.Checked;
            s.EnableLowestPriceView = checkBox_EnableLowestPriceView.Checked;
            s.EnableLowestNewPriceView = checkBox_EnableLowestNewPriceView.Checked;
            s.EnableLowestUsedPriceView = checkBox_EnableLowestUsedPriceView.Checked;
            s.EnableCreaterAutoTag = checkBox_EnableCreaterAutoTag.Checked;
            s.EnableTypeAutoTag = checkBox_EnableTypeAutoTag.Checked;
            s.EnableSearchItemAutoTag = checkBox_EnableSearchItemAutoTag.Checked;
            s.EnableSellingPriceCheck = checkBox_EnableSellingPriceCheck.Checked;
            s.EnableLowestPriceCheck = checkBox_EnableLowestPriceCheck.Checked;
            s.EnableLowestNewPriceCheck = checkBox_EnableLowestNewPriceCheck.Checked;
            s.EnableLowestUsedPriceCheck = checkBox_EnableLowestUsedPriceCheck.Checked;
            s.EnableTitleCheck = checkBox_EnableTitleCheck.Checked;
            s.EnablePublicationDateCheck = checkBox_EnablePublicationDateCheck.Checked;
            s.EnableReleaseCheck = checkBox_EnableReleaseCheck.Checked;
            try
            {
                s.Save();
            }
            catch (Exception ex)
            {
                MySettings.ShowErrorDialog(this, ex.Message);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
