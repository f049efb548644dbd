using System.Linq;

namespace Base
{
	#region "System" command objects...
	/// <summary>
	/// Command class for adding a system
	/// </summary>
	public class SystemCmdAddSystem : CmdBase
	{
		/// <summary>
		/// Added to the system collection when Do runs.
		/// </summary>
		DBSystemItem mNewSystemItem;

		//C-tor: create system object
		public SystemCmdAddSystem(DBSystemItem inNewSystemItem)
		{ mNewSystemItem = inNewSystemItem; }

		/// <summary>
		/// Execute the 'add system' command
		/// </summary>
		public override void Do()
		{
			// Call base class to log command:
			base.Do();

			// Now add a system to our collection:
			DB.Get().SystemCollection.Add(mNewSystemItem);
		}/*Do*/
	}/*SystemCmdAddSystem*/

	/// <summary>
	/// Command class for modifying a system
	/// </summary>
	public class SystemCmdModifySystem : CmdBase
	{
		/// <summary>
		/// Its changes are committed when Do runs.
		/// </summary>
		DBSystemItem mSystemItem;

		//C-tor: create modify system object
		public SystemCmdModifySystem(DBSystemItem inSystemItem)
		{ mSystemItem = inSystemItem; }

		/// <summary>
		/// Execute the 'modify system' command
		/// </summary>
		public override void Do()
		{
			// Call base class to log command:
			base.Do();

			// Now commit the system modifications to our collection:
			DB.Get().SystemCollection.CommitModifications(mSystemItem);
		}/*Do*/
	}/*SystemCmdModifySystem*/

	/// <summary>
	/// Command class for deleteing a system
	/// </summary>
	public class SystemCmdDeleteSystem : CmdBase
	{
		/// <summary>
		/// Removed from the system collection when Do runs.
		/// </summary>
		DBSystemItem mVictimSystemItem;

		//C-tor: create rem system object
		public SystemCmdDeleteSystem(DBSystemItem inVictimSystemItem)
		{ mVictimSystemItem = inVictimSystemItem; }

		/// <summary>
		/// Execute the 'delete system' command
		/// </summary>
		public override void Do()
		{
			// Call base class to log command:
			base.Do();

			
			// base.Do runs before this try block. A DBException is told to the user; any other
			// exception from Delete reaches the caller.
			try
			{
				// Now remove the system from our collection:
				DB.Get().SystemCollection.Delete(mVictimSystemItem);
			}
			catch (DBException ex)
			{
				// The system stays; the user is told so.
				Sysout.Get().DisplayUserMessage(EMessageSeverity.eError, "The system could not be deleted: " + ex.Message);
			}/*catch*/
		}/*Do*/
	}/*SystemCmdDeleteSystem*/
	#endregion
}
