/*
 * Plain enums numbered from zero in listed order, so a default BoundsPosition is Non and a default
 * FilterType is Keyword.
 */
using System;
namespace HondanaSan
{
	public enum BoundsPosition
	{
		Non,
		Top,
		Left,
		Bottom,
		Right
	}
	public enum DoubleClickAction
	{
		Page,
		Cart,
		Copy
	}
	public enum FilterType
	{
		Keyword,
		Tag,
		TagText,
		Title,
		Creater,
		Publisher,
		Type,
		Price_Over,
		Price_Under,
		SellingPrice_Over,
		SellingPrice_Under
	}
	public enum SearchType
	{
		Tag,
		TagText
	}
}
