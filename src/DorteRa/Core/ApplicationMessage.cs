namespace DorteRa.Core
{
	using System;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;

	/// <summary>
	/// アプリケーションのメッセージ表示
	/// </summary>
	public class ApplicationMessage
	{
		/// <summary>
		/// LOGファイルのパス
		/// </summary>
		public string LogPath { get; private set; }

		/// <summary>
		/// アプリケーションのタイトル
		/// </summary>
		public string ApplicationTitle
		{
			get
			{
				return Application.ProductName;
			}
		}

		/// <summary>
		/// アプリケーションのバージョン
		/// </summary>
		public string ApplicationVersion
		{
			get
			{
				// This assumes the executable carries an AssemblyFileVersionAttribute; without it,
				// att is null.
				AssemblyFileVersionAttribute att = (AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(Assembly.LoadFile(Application.ExecutablePath), typeof(AssemblyFileVersionAttribute));
				return att.Version;
			}
		}

		/// <summary>
		/// アプリケーションのバージョンタイトル表示
		/// </summary>
		public string ApplicationVersionTitle
		{
			get
			{
				return string.Format("{0} Ver.{1}", this.ApplicationTitle, this.ApplicationVersion);
			}
		}

		/// <summary>
		/// ログ表示
		/// </summary>
		public bool IsWriteLog { get; set; }

		/// <summary>
		/// エラー表示
		/// </summary>
		public bool IsErrorMessage { get; set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="logPath">ログファイルのパス</param>
		/// <param name="isErrorMessage">エラーメッセージを表示するかどうか</param>
		/// <param name="isWriteLog">ログを保存するかどうか</param>
		public ApplicationMessage(string logPath, bool isErrorMessage, bool isWriteLog)
		{
			// An empty path is rejected as well as null, so every write has a target file.
			if (string.IsNullOrEmpty(logPath))
			{
				throw new ArgumentNullException("logPath");
			}

			this.LogPath = logPath;
			this.IsErrorMessage = isErrorMessage;
			this.IsWriteLog = isWriteLog;
		}

		/// <summary>
		/// メッセージをします
		/// </summary>
		/// <param name="message">メッセージ</param>
		public void Message(string message)
		{
			// The log is written before the message box, so the entry exists even while the dialog
			// is still open.
			if (this.IsWriteLog)
			{
				this.WriteLog(message);
			}

			this.ShowMessage(message);
		}

		/// <summary>
		/// エラーをします
		/// </summary>
		/// <param name="err">エラー</param>
		public void Message(Exception err)
		{
			if (this.IsWriteLog)
			{
				this.WriteLog(err);
			}

			// Only the exception message is shown; the log receives the full ToString with its
			// stack trace.
			this.ShowMessage(err.Message);
		}

		/// <summary>
		/// メッセージとエラーのメッセージします
		/// </summary>
		/// <param name="message">メッセージ</param>
		/// <param name="err">エラー</param>
		public void Message(string message, Exception err)
		{
			if (this.IsWriteLog)
			{
				this.WriteLog(message, err);
			}

			// The user sees the caller's text and the exception message on two lines.
			this.ShowMessage(message + "\r\n" + err.Message);
		}

		/// <summary>
		/// エラーのメッセージをログにかきこみます
		/// </summary>
		/// <param name="err">エラー</param>
		public void WriteLog(Exception err)
		{
			this.WriteLog(err.ToString());
		}

		/// <summary>
		/// メッセージとエラーのメッセージをログにかきこみます
		/// </summary>
		/// <param name="message">メッセージ</param>
		/// <param name="err">エラー</param>
		public void WriteLog(string message, Exception err)
		{
			this.WriteLog(message + "\r\n" + err.ToString());
		}

		/// <summary>
		/// メッセージをログにかきこみます
		/// </summary>
		/// <param name="message">メッセージ</param>
		public void WriteLog(string message)
		{
			// Any failure while writing the log is swallowed, so logging never interrupts the
			// caller or hides the message box that follows.
			try
			{
				// Append mode adds to the file and creates it if absent.
				using (StreamWriter sw = new StreamWriter(this.LogPath, true))
				{
					// Each entry is a timestamp with the version title, the message, then a blank
					// line as separator.
					sw.WriteLine(DateTime.Now.ToString() + ":" + this.ApplicationVersionTitle);
					sw.WriteLine(message);
					sw.WriteLine();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// メッセージを表示します
		/// </summary>
		/// <param name="message">メッセージ</param>
		protected void ShowMessage(string message)
		{
			// The flag only picks the icon; the box is shown in both cases.
			if (this.IsErrorMessage)
			{
				MessageBox.Show(message, this.ApplicationVersionTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				MessageBox.Show(message, this.ApplicationVersionTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
	}
}
