/*
 * Captures a form's restored size, location and window state, and later reapplies them to a form.
 * A WindowStateMode chooses whether a minimized or maximized state carries over. The Form
 * constructors take their snapshot through Save, while the other constructors set the values
 * directly. Load places the form manually at the stored bounds before it applies any window state,
 * so a form later restored to Normal returns to the saved bounds.
 */
namespace DorteRa.Core
{
	using System;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// フォーム設定を管理のみ
	/// </summary>
	public class FormSetting
	{
        /// <summary>
        /// ウィンドウの状態のモード
        /// </summary>
        public enum WindowStateMode
        {
            /// <summary>
            /// 無視しない
            /// </summary>
            NonIgnore = 2,
            /// <summary>
            /// 最小化のみ無視
            /// </summary>
            IgnoreMinimized = 1,
            /// <summary>
            /// 無視
            /// </summary>
            Ignore = 0,
        }


		#region プロパティ

		/// <summary>
		/// サイズ
		/// </summary>
		public Size Size { get; set; }

		/// <summary>
		/// 位置
		/// </summary>
		public Point Location { get; set; }

        /// <summary>
        /// ウィンドウの状態
        /// </summary>
        public FormWindowState WindowState { get; set; }

		#endregion


		#region コンストラクタ

		/// <summary>
		/// テンプレート無しコンストラクタ
		/// </summary>
		public FormSetting()
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
        /// <remarks>上記WindowStateはNormalで保存される｡</remarks>
		public FormSetting(Size size, Point location)
		{
			this.Size = size;
			this.Location = location;
			this.WindowState = FormWindowState.Normal;
		}

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormSetting(Size size, Point location, FormWindowState windowState)
        {
            this.Size = size;
            this.Location = location;
            this.WindowState = windowState;
		}

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormSetting(Form form)
        {
            // NonIgnore keeps whatever state the form is in, including Minimized.
            this.Save(form, WindowStateMode.NonIgnore);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormSetting(Form form, WindowStateMode windowStateMode)
        {
            this.Save(form, windowStateMode);
		}

        #endregion


        #region Save, Load

        /// <summary>
        /// コントロールの属性を読み込みます
        /// </summary>
        /// <param name="form">コントロール</param>
        private void Save(Form form, WindowStateMode windowStateMode)
        {
            if (form == null)
            {
                throw new ArgumentNullException("form");
            }

            // While a form is maximized or minimized, its Size and Location describe that state,
            // so RestoreBounds is read instead. For example, an 800x600 window that is maximized
            // still saves 800x600.
            this.Size = (form.WindowState != FormWindowState.Normal) ? form.RestoreBounds.Size : form.Size;
			this.Location = (form.WindowState != FormWindowState.Normal) ? form.RestoreBounds.Location : form.Location;
            // A value outside the three members matches no case and leaves WindowState unchanged,
            // which for a new instance is Normal, the default of FormWindowState.
            switch (windowStateMode)
            {
                case WindowStateMode.Ignore:
                    this.WindowState = FormWindowState.Normal;
                    break;

                case WindowStateMode.IgnoreMinimized:
                    // A minimized form is stored as Normal so that a later Load does not reopen it
                    // minimized. Maximized is kept as it is.
                    this.WindowState = (form.WindowState == FormWindowState.Minimized) ? FormWindowState.Normal : form.WindowState;
                    break;
                
                case WindowStateMode.NonIgnore:
                    this.WindowState = form.WindowState;
                    break;
            }
		}

        /// <summary>
        /// コントロールの属性を書き込みます<br/>
        /// 書式指定がなければ書式指定版と同じ
        /// </summary>
        /// <param name="form">コントロール</param>
        public void Load(Form form)
        {
            // Defaults to NonIgnore, so a stored Minimized state is applied as well.
            this.Load(form, WindowStateMode.NonIgnore);
        }

        /// <summary>
        /// コントロールの属性を書き込みます<br/>
        /// 書式指定ありの場合は、無視指定をしていしない限り通常指定となる
        /// </summary>
        /// <param name="form">コントロール</param>
        /// <param name="windowStateMode">ウィンドウの状態のモード</param>
        public void Load(Form form, WindowStateMode windowStateMode)
        {
			if (form == null)
			{
				throw new ArgumentNullException("form");
			}

			// Without Manual, the form's StartPosition would override the Location assigned on the
			// next line.
			form.StartPosition = FormStartPosition.Manual;
			form.Location = this.Location;
			// The bounds are set before WindowState, so they become the bounds the form returns to
			// when it is restored from a maximized state.
			form.Size = this.Size;

            // The window state is applied only when the current process's StartInfo.WindowStyle
            // reads Normal. Otherwise only the bounds are set.
            if (Process.GetCurrentProcess().StartInfo.WindowStyle == ProcessWindowStyle.Normal)
            {
                switch (windowStateMode)
                {
                    // Ignore leaves the form's own WindowState untouched.
                    case WindowStateMode.Ignore:
                        //何もしない
                        break;

                    case WindowStateMode.IgnoreMinimized:
                        // A stored Minimized state is skipped here, so the form keeps its current
                        // state.
                        if (this.WindowState != FormWindowState.Minimized)
                        {
                            form.WindowState = this.WindowState;
                        }
                        break;

                    case WindowStateMode.NonIgnore:
                        form.WindowState = this.WindowState;
                        break;
                }
            }
		}

		#endregion
	}
}
