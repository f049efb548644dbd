using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Runs a form on its own UI thread as a user would see it; every message box that opens is
	/// answered with Answer and its text kept in Messages.
	/// </summary>
	public sealed class FormSession : IDisposable
	{
		public Form Form { get; private set; }
		public readonly List<string> Messages = new List<string>();
		public DialogResult Answer = DialogResult.OK;
		private readonly Thread mThread;
		private readonly ManualResetEvent mShown = new ManualResetEvent(false);

		public FormSession(Func<Form> create) : this(() => Application.Run(create()))
		{
		}

		/// <summary>Runs start (a form, or the program's Main) on its own UI thread; Form is the first form that shows.</summary>
		public FormSession(Action start)
		{
			mThread = new Thread(() =>
			{
				var timer = new System.Windows.Forms.Timer { Interval = 100 };
				timer.Tick += delegate { WatchForms(); };
				timer.Start();
				start();
			});
			mThread.SetApartmentState(ApartmentState.STA);
			mThread.IsBackground = true;
			sCurrent = this;
			mThread.Start();
			mShown.WaitOne(20000);
		}

		// Tests run one at a time, so every message box belongs to the newest session. A timer of
		// an older session that is still winding down answers for it too, each box once.
		private static FormSession sCurrent;
		private static readonly HashSet<Form> sAnswered = new HashSet<Form>();

		/// <summary>Takes the first form that shows as Form, and answers every message box.</summary>
		private void WatchForms()
		{
			foreach (Form open in new ArrayList(Application.OpenForms))
			{
				if (!open.GetType().Name.Contains("MessageBox"))
				{
					if (Form == null && open.Visible)
					{
						Form = open;
						mShown.Set();
					}
					continue;
				}
				FormSession target = sCurrent ?? this;
				lock (sAnswered)
				{
					if (!sAnswered.Add(open))
						continue;
					FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					lock (target.Messages)
						target.Messages.Add(text == null ? open.Text : (string)text.GetValue(open));
					open.DialogResult = target.Answer;
				}
			}
		}

		public T Field<T>(string name)
		{
			return (T)Form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(Form);
		}

		public T OnUi<T>(Func<T> read)
		{
			return (T)Form.Invoke(read);
		}

		/// <summary>Clicks a link of the form: its LinkClicked handler runs on the UI thread.</summary>
		public void Click(string handler)
		{
			MethodInfo m = Form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
			Form.BeginInvoke((MethodInvoker)delegate { m.Invoke(Form, new object[] { null, null }); });
		}

		public bool WaitFor(Func<bool> done, int seconds)
		{
			for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
				if (done())
					return true;
			return false;
		}

		public void Dispose()
		{
			Form.BeginInvoke((MethodInvoker)delegate { Form.Close(); });
			mThread.Join(10000);
			sCurrent = null;
		}
	}

	/// <summary>A fresh state folder for the simulated base station.</summary>
	public static class SimulatedBaseState
	{
		public static string Fresh()
		{
			string dir = Path.Combine(Path.GetTempPath(), "simbase-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("SIMBASE_DIR", dir);
			return dir;
		}
	}
}
