namespace DorteRa.Core
{
	using System;

	/// <summary>
	/// プラグインにつける属性の記述
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class PluginAttribute : Attribute
	{
        #region プロパティ

		/// <summary>
		/// タイトル
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// 説明
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// 製作者
		/// </summary>
		public string Author { get; set; }

		/// <summary>
		/// バージョン
		/// </summary>
		public string Version { get; set; }

        #endregion


        #region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="title">タイトル</param>
		public PluginAttribute(string title)
		{
            // An empty title is rejected, so every attached attribute carries a non-empty Title.
            if (string.IsNullOrEmpty(title))
            {
                throw new ArgumentNullException("title");
            }

			this.Title = title;
		}

        #endregion


		#region static

		/// <summary>
        /// PluginAttributeを取得する
		/// </summary>
		/// <param name="type">型</param>
		/// <returns>PluginAttribute</returns>
		public static PluginAttribute GetPluginAttribute(Type type)
		{
			// 型がNULLじゃなかったらやる
			if (type != null)
			{
				// With inherit false, an attribute on a base class is not found for a derived
				// plug-in type.
				object[] attributes = type.GetCustomAttributes(typeof(PluginAttribute), false);
				for (int i = 0; i < attributes.Length; i++)
				{
					// Only the first attribute is returned; the usage allows one per class, so
					// there is at most one.
					return (PluginAttribute)attributes[i];
				}
			}

			// なかったらnullを返す
			return null;
		}

		/// <summary>
		/// プラグインのタイトルを返す
		/// </summary>
		/// <param name="type">型</param>
		/// <returns>プラグインのタイトル</returns>
		public static string GetPluginTitle(Type type)
		{
			PluginAttribute att = PluginAttribute.GetPluginAttribute(type);

            // Types without the attribute fall back to their type name, so a title is always
            // produced.
            return (att != null) ? att.Title : type.Name;
		}

		/// <summary>
		/// プラグインの説明を返す
		/// </summary>
		/// <param name="type">型</param>
		/// <returns>プラグインの説明</returns>
		public static string GetPluginDescription(Type type)
		{
			PluginAttribute att = GetPluginAttribute(type);
            // Null means either there is no attribute or its Description was never set.
            return (att != null) ? att.Description : null;
		}

		/// <summary>
		/// プラグインの製作者を返す
		/// </summary>
		/// <param name="type">型</param>
		/// <returns>プラグインの製作者</returns>
		public static string GetPluginAuthor(Type type)
		{
			PluginAttribute att = GetPluginAttribute(type);
            return (att != null) ? att.Author : null;
		}

		/// <summary>
		/// プラグインのバージョンを返す
		/// </summary>
		/// <param name="type">型</param>
		/// <returns>プラグインのバージョン</returns>
		public static string GetPluginVersion(Type type)
		{
			PluginAttribute att = GetPluginAttribute(type);
            return (att != null) ? att.Version : null;
		}

		#endregion
	}
}
