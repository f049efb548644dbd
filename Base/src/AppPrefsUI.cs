namespace Base
{
	/// <summary>
	/// The application's preferences panel.
	/// </summary>
	public class AppPrefsUI : UserPrefsUI
	{
		public AppPrefsUI()
		{
		}
	}
}
