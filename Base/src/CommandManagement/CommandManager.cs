using System;
using System.Collections;
using System.Windows.Forms;

namespace CommandManagement
{
	/// <summary>
	/// Singleton that holds the registered commands, gives each kind of control its executor and
	/// refreshes every command's controls when the application is idle.
	/// </summary>
	public class CommandManager
	{
		#region Singleton
		private class Nested
		{
			internal static readonly CommandManager instance = new CommandManager();
		}

		public static CommandManager Get()
		{
			return Nested.instance;
		}
		#endregion

		private CommandsList mCommands;
		private Hashtable mExecutors = new Hashtable();

		private CommandManager()
		{
			mCommands = new CommandsList(this);
			Application.Idle += new EventHandler(OnIdle);
		}

		public CommandsList Commands
		{
			get { return mCommands; }
		}

		/// <summary>
		/// The executor for the control's kind; one per kind, as it maps each control to its
		/// command. SmallButton is a Button, so it is tested first.
		/// </summary>
		public CommandExecutor GetCommandExecutor(object control)
		{
			Type kind;
			if (control is Base.SmallButton)
				kind = typeof(SmallButtonCommandExecutor);
			else if (control is Button)
				kind = typeof(ButtonCommandExecutor);
			else if (control is ToolStripMenuItem)
				kind = typeof(ToolStripMenuItemCommandExecutor);
			else if (control is ToolStripButton)
				kind = typeof(ToolStripButtonCommandExecutor);
			else if (control is MenuItem)
				kind = typeof(MenuCommandExecutor);
			else if (control is ToolBarButton)
				kind = typeof(ToolbarCommandExecutor);
			else
				throw new ArgumentException("No command executor for " + control.GetType().Name);

			lock (mExecutors)
			{
				if (!mExecutors.ContainsKey(kind))
					mExecutors[kind] = Activator.CreateInstance(kind);
				return (CommandExecutor)mExecutors[kind];
			}
		}

		private void OnIdle(object sender, EventArgs e)
		{
			foreach (Command cmd in mCommands)
				cmd.ProcessUpdates(null);
		}

		#region CommandsList
		public class CommandsList : CollectionBase
		{
			private CommandManager mManager;

			public CommandsList(CommandManager inManager)
			{
				mManager = inManager;
			}

			public void Add(Command inCommand)
			{
				inCommand.Manager = mManager;
				List.Add(inCommand);
			}

			public void Remove(Command inCommand)
			{
				List.Remove(inCommand);
			}

			public Command this[string inTag]
			{
				get
				{
					foreach (Command cmd in List)
						if (cmd.Tag == inTag)
							return cmd;
					return null;
				}
			}
		}
		#endregion
	}
}
