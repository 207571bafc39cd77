/*
 * Static ISBN helpers that strip separators, compute check characters for ISBN-10 and ISBN-13,
 * validate both forms, and convert between them. Each method tries the input as given and strips
 * spaces and hyphens only when the length is wrong.
 */
using System;
using System.Text;

namespace HondanaSan
{
	class IDConverter
	{
		// ハイフン,空白を削除
		public static string	Remove_Hyphen_Space(string isbn)
		{
			// Splits on half-width and full-width spaces, tabs, line breaks and hyphens, then
			// joins the pieces, e.g. "4-10-1" gives "4101".
			string [] isbnnums = isbn.Split(new char []{' ','　','\t','\r','\n','-'}, StringSplitOptions.RemoveEmptyEntries);
			StringBuilder b = new StringBuilder();
			foreach (string item in isbnnums)
			{
				b.Append(item);
			}
			return b.ToString();
		}
		public static char	GetISBN10CheckCode(string isbn9)
		{
			if (isbn9.Length != 9)
			{
				isbn9=Remove_Hyphen_Space(isbn9);
				if (isbn9.Length != 9)
				{
					throw new ArgumentException("isbn");
				}
			}
			// Each digit is weighted by its position, 1 to 9, and the sum is taken mod 11, where
			// 10 becomes 'X'. For "030640615" the sum is 145, and 145 mod 11 = 2. int.Parse throws
			// on non-digits.
			int sum = 0;
			for (int i = 0; i != isbn9.Length; i++)
			{
				sum += int.Parse(isbn9[i].ToString())*(i+1);
			}
			sum=sum%11;
			return (sum == 10) ? 'X' : (sum.ToString()[0]);
		}

		public static bool	IsISBN10(string isbn10)
		{
			try
			{
				if (isbn10.Length != 10)
				{
					isbn10=Remove_Hyphen_Space(isbn10);
					if (isbn10.Length != 10)
					{
						return false;
					}
				}
				// ToUpper lets a lowercase 'x' match. Any exception, such as non-digits or null,
				// yields false.
				return GetISBN10CheckCode(isbn10.Substring(0,9))==isbn10.ToUpper()[9];
			}
			catch
			{
				return false;
			}
		}

		public static string	CreateISBN10(string isbn9)
		{
			return isbn9+GetISBN10CheckCode(isbn9);
		}
		public static char	GetISBN13CheckCode(string isbn12)
		{
			if (isbn12.Length != 12)
			{
				isbn12=Remove_Hyphen_Space(isbn12);
				if (isbn12.Length != 12)
				{
					throw new ArgumentException("isbn");
				}
			}
			// Even indices get weight 1 and odd indices weight 3. For "978030640615" that is 27 +
			// 22×3 = 93, then 93 mod 10 = 3, and (10−3) mod 10 = 7. The outer mod maps a remainder
			// of 0 to '0'.
			int sum_odd = 0;
			int sum_even = 0;
			for (int i = 0; i != isbn12.Length; i++)
			{
				if (i % 2 == 0)
				{
					sum_odd += int.Parse(isbn12[i].ToString());
				}
				else if (i % 2 != 0)
				{
					sum_even += int.Parse(isbn12[i].ToString());
				}
			}
			int sum=(sum_even*3 + sum_odd) % 10;
			return ((10 - sum) % 10).ToString()[0];
		}
		public static bool	IsISBN13(string isbn13)
		{
			try
			{
				if (isbn13.Length != 13)
				{
					isbn13 = Remove_Hyphen_Space(isbn13);
					if (isbn13.Length != 13)
					{
						return false;
					}
				}
				return GetISBN13CheckCode(isbn13.Substring(0,12))==isbn13[12];
			}
			catch
			{
				return false;
			}
		}
		public static string	CreateISBN13(string isbn12)
		{
			return isbn12+GetISBN13CheckCode(isbn12);
		}
		public static string	ISBN13toISBN10(string isbn13)
		{
			if (isbn13.Length != 13)
			{
				isbn13=Remove_Hyphen_Space(isbn13);
				if (isbn13.Length != 13)
				{
					throw new ArgumentException("isbn");
				}
			}
			// Drops the first three digits without checking them, then recomputes the ISBN-10
			// check character.
			return CreateISBN10(isbn13.Substring(3,9));
		}
		public static string	ISBN10toISBN13(string isbn10)
		{
			if (isbn10.Length != 10)
			{
				isbn10=Remove_Hyphen_Space(isbn10);
				if (isbn10.Length != 10)
				{
					throw new ArgumentException("isbn");
				}
			}
			// Drops the old check digit and prefixes 978 before recomputing.
			return CreateISBN13("978"+isbn10.Substring(0,9));
		}
		public static bool	IsISBN(string isbn)
		{
			isbn=Remove_Hyphen_Space(isbn);
			if (isbn.Length == 10)
			{
				return IsISBN10(isbn);
			}
			else if (isbn.Length == 13)
			{
				return IsISBN13(isbn);
			}
			return false;
		}
	}
}
