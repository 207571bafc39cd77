/*
 * Exception carrying one AWS error, with the message "Message : Code".
 */
using System;
using System.Windows.Forms;

namespace HondanaSan
{
	public class AWSException : Exception
	{
		public HondanaSan.Amazon.ErrorsError Error;
		/// <summary>
		/// Keeps only errors[0]; an empty array throws IndexOutOfRangeException.
		/// </summary>
		public AWSException(HondanaSan.Amazon.ErrorsError[] errors)
			: base(String.Format("{0} : {1}", errors[0].Message, errors[0].Code))
		{
			Error = errors[0];
		}
		public AWSException(HondanaSan.Amazon.ErrorsError error)
			: base(String.Format("{0} : {1}", error.Message, error.Code))
		{
			Error = error;
		}
	}
}
