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

			// Only DBException is swallowed, so a failed delete gives no feedback; other
			// exceptions propagate.
			try
			{
				// Now remove the victim user from our collection:
				DB.Get().UserCollection.Delete(mVictimUserItem);
			}
			catch (DBException)
			{
				// Deletion failures are ignored.
			}/*catch*/
		}/*Do*/
	}/*UserCmdDeleteUser*/
	#endregion
}
