/*
 * Delegate signatures for the program's events, each taking the sender and an event-specific args
 * object, except AllEndRequestHandler, which takes only the sender.
 */
using System.ComponentModel;
using System.Windows.Forms;
namespace HondanaSan
{
	public delegate void AddCartEventHandler(object sender, AddCartEventArgs e);
	public delegate void AllEndRequestHandler(object sender);
	public delegate void CheckBookItemsChangedEvent(object sender, CheckBookItemsChangedEventArgs e);
	public delegate void EndRequestHandler(object sender, RequestQueueEndEventArgs e);
	public delegate void FileWriteExceptionEvent(object sender, FileWriteExceptionEventArgs e);
	public delegate void NewItemEvent(object sender, NewItemEventArgs e);
	public delegate void ReleaseItemEvent(object sender, ReleaseItemEventArgs e);
	public delegate void RequestExceptionHandler(object sender, RequestQueueExceptionEventArgs e);
	public delegate void RequestHandler(object sender, RequestQueueEventArgs e);
	public delegate void SearchButtonClickEventHandler(object sender, SearchButtonClickEventArgs e);
	/// <summary>
	/// The message is passed by ref so a handler can alter it in place, and CancelEventArgs gives
	/// it a Cancel flag the raiser can read.
	/// </summary>
	public delegate void WindowProcEventHandler(object sender, ref Message m, CancelEventArgs e);
}
