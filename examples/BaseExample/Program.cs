using System;
using System.Linq;
using System.Windows.Forms;
using Base;
using CommandManagement;

namespace BaseExample
{
	// A command that reports itself through Sysout when done:
	class HelloCmd : CmdBase
	{
		public override void Do()
		{
			base.Do();
			Sysout.Get().DisplayUserMessage(EMessageSeverity.eInformational, "Hello command done (" + CommandStack.Get().Count + " before it).");
		}
	}

	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Form form = new Form { Text = "Base example", Width = 480, Height = 240 };
			MenuStrip menu = new MenuStrip();
			ToolStripMenuItem commands = new ToolStripMenuItem("Commands");
			ToolStripMenuItem hello = new ToolStripMenuItem("Say hello");
			commands.DropDownItems.Add(hello);
			menu.Items.Add(commands);
			MessageBar bar = new MessageBar();
			form.Controls.Add(bar);
			form.Controls.Add(menu);
			form.MainMenuStrip = menu;

			Sysout.MF = form;
			Sysout.Get().MessageBar = bar;
			Command cmd = new Command("example.hello", (c, command) => CommandStack.Get().PushAndDo(new HelloCmd()), (c, command) => command.Enabled = true);
			CommandManager.Get().Commands.Add(cmd);
			cmd.CommandUIControls.Add(hello);

			// The record database: store a user, then list the users on the message bar.
			CommandStack.Get().PushAndDo(new UserCmdAddUser(new DBUserItem { Name = "user " + DateTime.Now.ToString("HHmmss") }));
			Sysout.Get().DisplayUserMessage(EMessageSeverity.eInformational, "Users: " + string.Join(", ", DB.Get().UserCollection.Select(u => u.Name)));

			Application.Run(form);
		}
	}
}
