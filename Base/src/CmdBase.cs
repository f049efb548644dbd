using System;

namespace Base
{
	/// <summary>
	/// Base of every command pushed on the CommandStack. Do() logs the command; subclasses call it
	/// first and then do their work.
	/// </summary>
	public class CmdBase
	{
		public CmdBase()
		{
		}

		public virtual void Do()
		{
			System.Diagnostics.Trace.WriteLine(DateTime.Now.ToString() + " Command: " + GetType().Name);
		}/*Do*/
	}/*CmdBase*/
}
