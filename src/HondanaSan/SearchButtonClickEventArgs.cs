/*
 * Carries a search button click; NewTab stays false unless the second constructor sets it.
 */
using System;
namespace HondanaSan
{
	public class SearchButtonClickEventArgs : EventArgs
	{
		public bool NewTab;
		public SearchButtonClickEventArgs()
			:base()
		{

		}
		public SearchButtonClickEventArgs(bool newTab)
			:this()
		{
			this.NewTab = newTab;
		}
	}
}
