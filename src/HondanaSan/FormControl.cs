/*
 * Interface requiring two EventHandler events, FormValueChanged and FormEnter, from each
 * implementer.
 */
using System;
namespace HondanaSan
{
	public interface FormControl
	{
		event EventHandler FormValueChanged;
		event EventHandler FormEnter;
	}
}
