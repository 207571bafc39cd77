/*
 * Gives each search index its own bit so attribute masks can combine several with |, and lists the
 * kinds of input control.
 */
using System;
namespace HondanaSan
{
	/// <summary>
	/// サーチインデックス
	/// </summary>
	[Flags]
	public enum SearchIndexType : uint
	{
		Blended = 0x00000001,
		Books = 0x00000002,
		ForeignBooks = 0x00000004,
		Music = 0x00000008,
		Classical = 0x00000010,
		Video = 0x00000020,
		DVD = 0x00000040,
		VHS = 0x00000080,
		Electronics = 0x00000100,
		Toys = 0x00000200,
		VideoGames = 0x00000400,
		Kitchen = 0x00000800,
		Software = 0x00001000,
		SportingGoods = 0x00002000,
		HealthPersonalCare = 0x00004000,
		MusicTracks = 0x00008000,
		Watches = 0x00010000,
		Baby = 0x00020000,
		Apparel = 0x00040000,
		/// <summary>
		/// All sets every bit, so (All &amp; x) != 0 for each index.
		/// </summary>
		All = 0xffffffff
	}
	/// <summary>
	/// 検索条件の入力に使用するコントロールのタイプ
	/// </summary>
	public enum SearchIndexControlType
	{
		/// <summary>
		/// TextBox is 0, the default a RequestPropertyAttribute gets.
		/// </summary>
		TextBox,
		ComboBox,
		NumericUpDown
	}
}
