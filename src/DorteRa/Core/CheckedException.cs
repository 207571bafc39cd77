namespace DorteRa.Core
{
    using System;

	/// <summary>
	/// チェック例外
	/// </summary>
	/// <remarks>
	/// チェック例外を使うのであればApplicationExceptionを使う
	/// </remarks>
	public class CheckedException : ApplicationException
	{
        /// <summary>
        /// コンストラクタ
        /// </summary>
		public CheckedException()
		{
		}

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="err">エラー</param>
		public CheckedException(Exception err)
            : base(err != null ? err.Message : "", err)
		{
            // ここにきたら問題
            if (err == null)
            {
                // The base constructor has already run with null-safe arguments, so a null err
                // still ends in ArgumentNullException rather than a NullReferenceException.
                throw new ArgumentNullException("err");
            }
		}

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="message">メッセージ</param>
		public CheckedException(string message)
			: base(message)
		{
		}

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="err">内部エラー</param>
		public CheckedException(string message, Exception err)
			: base(message + "\r\n" + err.Message, err)
		{
		}
	}

	/// <summary>
	/// 設定シリアライズ例外
	/// </summary>
	public class SettingSerializerException : CheckedException
	{
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingSerializerException()
		{
		}

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="message">メッセージ</param>
        public SettingSerializerException(string message)
			: base(message)
		{
		}

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="err">内部エラー</param>
		public SettingSerializerException(string message, Exception err)
			: base(message, err)
		{
		}
	}
}
