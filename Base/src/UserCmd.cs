using System.Linq;

namespace Base
{
	#region "User" command objects...
	/// <summary>
	/// Command class for adding a user
	/// </summary>
	public class UserCmdAddUser : CmdBase
	{
		/// <summary>
		/// Added to the user collection when Do runs; exceptions from Add are not caught.
		/// </summary>
		DBUserItem mNewUserItem;

		//C-tor: create user object
		public UserCmdAddUser(DBUserItem inNewUserItem)
		{
			mNewUserItem = inNewUserItem;
		}

		/// <summary>
		/// Execute the 'add user' command
		/// </summary>
		public override void Do()
		{
			// Call base class to log command:
			base.Do();

			// Now add a user to our collection:
			DB.Get().UserCollection.Add(mNewUserItem);
		}/*Do*/
	}/*UserCmdAddUser*/

	/// <summary>
	/// Command class for modifying a user
	/// </summary>
	public class UserCmdModifyUser : CmdBase
	{
		/// <summary>
		/// Its changes are committed when Do runs.
		/// </summary>
		DBUserItem mUserItem;

		//C-tor: create modify user object
		public UserCmdModifyUser(DBUserItem inUserItem)
		{ mUserItem = inUserItem; }

		/// <summary>
		/// Execute the 'modify user' command
		/// </summary>
		public override void Do()
		{
			// Call base class to log command:
			base.Do();

			// Now commit the user modifications to our collection:
			DB.Get().UserCollection.CommitModifications(mUserItem);
		}/*Do*/
	}/*UserCmdModifyUser*/

	/// <summary>
	/// Command class for deleting a user
	/// </summary>
	public class UserCmdDeleteUser : CmdBase
	{
		/// <summary>
		/// Removed from the user collection when Do runs.
		/// </summary>
		DBUserItem mVictimUserItem;

		//C-tor: create rem user object
		public UserCmdDeleteUser(DBUserItem inVictimUserItem)
		{ mVictimUserItem = inVictimUserItem; }

		/// <summary>
		/// Execute the 'delete user' command
		/// </summary>
		public override void Do()
		{
			// Call base class to log command:
			base.Do();

			// A DBException is told to the user; other exceptions propagate.
			try
			{
				// Now remove the victim user from our collection:
				DB.Get().UserCollection.Delete(mVictimUserItem);
			}
			catch (DBException ex)
			{
				// The user stays; the user at the keyboard is told so.
				Sysout.Get().DisplayUserMessage(EMessageSeverity.eError, "The user could not be deleted: " + ex.Message);
			}/*catch*/
		}/*Do*/
	}/*UserCmdDeleteUser*/
	#endregion
}
