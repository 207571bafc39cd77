using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace HondanaSan
{
    /// <summary>
    /// 処理をバックグラウンドで実行し、その進行状況を表示するダイアログです。
    /// </summary>
    public partial class ProgressDialog : Form
    {
        private BackgroundWorker _worker;

        public ProgressDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 処理を中止できるかどうかを取得または設定します。
        /// </summary>
        public bool CanCancel
        {
            get { return button_Cancel.Enabled; }
            set { button_Cancel.Enabled = value; }
        }

        private object _result;
        /// <summary>
        /// 処理の結果を取得します。処理で例外が発生した場合はその例外を返します。
        /// </summary>
        public object Result
        {
            get { return _result; }
        }

        /// <summary>
        /// 処理を開始し、終了するまでダイアログを表示します。
        /// </summary>
        /// <param name="owner">Ownerを指定します｡</param>
        /// <param name="doWork">BackgroundWorker上で実行する処理を指定します。</param>
        public DialogResult ShowDialog(IWin32Window owner, DoWorkEventHandler doWork)
        {
            _worker = new BackgroundWorker();
            _worker.WorkerReportsProgress = true;
            _worker.WorkerSupportsCancellation = CanCancel;
            _worker.DoWork += doWork;
            _worker.ProgressChanged += new ProgressChangedEventHandler(_worker_ProgressChanged);
            _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_worker_RunWorkerCompleted);
            return ShowDialog(owner);
        }

        private void ProgressDialog_Shown(object sender, EventArgs e)
        {
            _worker.RunWorkerAsync();
        }

        private void _worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
            if (e.UserState != null)
                label_State.Text = e.UserState.ToString();
        }

        private void _worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                _result = e.Error;
            else if (!e.Cancelled)
                _result = e.Result;
            DialogResult = e.Cancelled ? DialogResult.Cancel : DialogResult.OK;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            _worker.CancelAsync();
        }
    }
}
