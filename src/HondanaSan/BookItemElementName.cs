/*
 * Names the fields a book item can have, each as its own bit of a 64-bit mask. It also defines
 * combined masks listing which fields each use of an item carries: stored records, Amazon results,
 * favorites, new releases, checks, searches and the cart. A field belongs to a set when (set &
 * field) != 0; for example Search & Ignore is 0x2000 while DataBase & Ignore is 0.
 */
using System;
namespace HondanaSan
{
	/// <summary>
	/// Backed by ulong because members go past bit 31, for instance UpdateDate at 0x100000000,
	/// which neither int nor uint can hold.
	/// </summary>
	[Flags]
	public enum BookItemElementName : ulong
	{
		Empty = 0x0,
		EAN = 0x00000001L,
		Asin = 0x00000002L,
		OfferListingId = 0x00000004L,
		SellerId = 0x00000008L,
		MerchantId = 0x00000010L,
		CartItemId = 0x00000020L,
		ExchangeId = 0x00000040L,
		Thumbnail = 0x00000080L,
		Title = 0x000000100L,
		/// <summary>
		/// Some fields are tagged with a value type (int, bool or DateTime), and the bool ones also
		/// get false as their default value.
		/// </summary>
		[BookItemElementNameType(typeof(int))]
		Price = 0x000000200L,
		Creater = 0x000000400L,
		Publisher = 0x000000800L,
		PublicationDate = 0x000001000L,
		[BookItemElementNameType(typeof(bool)), BookItemElementNameDefaultValue(false)]
		Ignore = 0x00002000L,
		[BookItemElementNameType(typeof(bool)), BookItemElementNameDefaultValue(false)]
		Delete = 0x00004000L,
		[BookItemElementNameType(typeof(int))]
		CartItemCount = 0x000008000L,
		CartItemShopName = 0x000010000L,
		[BookItemElementNameType(typeof(int))]
		CartItemPrice = 0x000020000L,
		DetailPageURL = 0x000040000L,
		[BookItemElementNameType(typeof(int))]
		LowestPrice = 0x000080000L,
		[BookItemElementNameType(typeof(int))]
		LowestNewPrice = 0x00100000L,
		[BookItemElementNameType(typeof(int))]
		LowestUsedPrice = 0x00200000L,
		[BookItemElementNameType(typeof(int))]
		LowestRefurbishedPrice = 0x00400000L,
		[BookItemElementNameType(typeof(int))]
		LowestCollectiblePrice = 0x00800000L,
		ProductGroup = 0x001000000L,
		[BookItemElementNameType(typeof(int))]
		SalesRank = 0x002000000L,
		AverageRating = 0x004000000L,
		[BookItemElementNameType(typeof(int))]
		SellingPrice = 0x008000000L,
		[BookItemElementNameType(typeof(int))]
		LoyaltyPoints = 0x010000000L,
		[BookItemElementNameType(typeof(int))]
		PercentageSaved = 0x020000000L,
		Availability = 0x040000000L,
		[BookItemElementNameType(typeof(int))]
		QuantityOfStock = 0x080000000L,
		[BookItemElementNameType(typeof(DateTime))]
		UpdateDate = 0x100000000L,
		[BookItemElementNameType(typeof(DateTime))]
		AddDate = 0x200000000L,
		/// <summary>
		/// Bit 0x400000000 is left unassigned between AddDate and MemoText.
		/// </summary>
		MemoText = 0x0800000000L,
		ID = 0x01000000000L,
		[BookItemElementNameType(typeof(int))]
		RecordID = 0x02000000000L,
		[BookItemElementNameType(typeof(bool)), BookItemElementNameDefaultValue(false)]
		PublicationDateCheck = 0x04000000000L,
		BasicDataBase = EAN | Asin | Thumbnail | Title | Price | Creater | Publisher |
					PublicationDate | DetailPageURL | ProductGroup | UpdateDate,
		DataBase = BasicDataBase | AddDate | ID,
		AmazonItem = BasicDataBase | OfferListingId,
		/// <summary>
		/// Favorite and NewRelease have the same value, so they cannot be told apart by value, and
		/// ToString may print either name.
		/// </summary>
		Favorite = AmazonItem | Delete,
		NewRelease = AmazonItem | Delete,
		Check = Favorite | LowestPrice | LowestNewPrice | LowestUsedPrice |
					SellingPrice | Availability | PublicationDateCheck,
		Search = AmazonItem | Ignore,
		Cart = BasicDataBase | SellerId | MerchantId | CartItemId | Delete |
					CartItemCount | CartItemShopName | CartItemPrice,
		All = 0x0ffffffffffffffffL
	}
}
