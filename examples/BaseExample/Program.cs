/*
 * Builds a form with a Commands menu and a message bar, and hands both to Sysout. It registers a
 * command whose action pushes a HelloCmd on the command stack. It stores a user record through
 * UserCmdAddUser and lists the users, then shows a signal-quality dialog that a timer feeds with
 * two synthetic channels.
 */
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
		static double Gaussian(Random r)
		{
			// Box-Muller turns two uniform draws into one standard normal sample. 1 - NextDouble()
			// lies in (0, 1], so Log never receives 0; a draw of 0.0 gives Log(1) = 0 and a zero
			// sample.
			return Math.Sqrt(-2 * Math.Log(1 - r.NextDouble())) * Math.Cos(2 * Math.PI * r.NextDouble());
		}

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

			// The signal-quality dialog with two synthetic EMG channels: a quiet one with bursts of
			// activity, and one with mains hum that clips now and then.
			DialogSignalQuality quality = new DialogSignalQuality();
			var quiet = new SQ.SignalQualityProcessing.SQ_AnalogInputBlockChannel(2000, 0.005);
			var humming = new SQ.SignalQualityProcessing.SQ_AnalogInputBlockChannel(2000, 0.005);
			quality.AddChan("EMG 1 (quiet)", quiet);
			quality.AddChan("EMG 2 (mains hum, clipping)", humming);
			quality.SetupChannelList();
			Random noise = new Random(1);
			long sample = 0;
			Timer feed = new Timer { Interval = 100 };
			feed.Tick += delegate
			{
				// 200 samples per 100 ms tick, with t = sample / 2000, produce 2000 samples for
				// each second of t.
				for (int i = 0; i < 200; i++, sample++)
				{
					double t = sample / 2000.0;
					double floor = 5e-6 * Gaussian(noise);
					// t % 3 < 1 adds 200e-6 bursts during the first second of every three; at t =
					// 4.5 the remainder is 1.5, so only the 5e-6 floor is added.
					quiet.AddSamples(floor + (t % 3 < 1 ? 200e-6 * Gaussian(noise) : 0));
					// For the first 0.04 s of every 2 s (80 samples) the value is held at 0.005;
					// otherwise it is the floor plus a 60 Hz sine of amplitude 100e-6.
					humming.AddSamples(t % 2 < 0.04 ? 0.005 : floor + 100e-6 * Math.Sin(2 * Math.PI * 60 * t));
				}
			};
			feed.Start();
			form.Shown += delegate { quality.Show(); };

			Application.Run(form);
		}
	}
}
