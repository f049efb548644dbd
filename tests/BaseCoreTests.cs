/*
 * Tests for the shared core: the command stack and its busy dialog, command executors and control
 * binding, Sysout messages and the low-battery warning, preference streams, property sorting and
 * converters, the dictionary editor, XML containers, SampleTime arithmetic, report paging and a
 * few controls. Many tests act on process-wide objects reached through Get(), such as
 * CommandStack, CommandManager, Sysout and AppPrefs. So each test here that installs a MessageBar
 * sets it back to null, and each that registers a Command removes it at the end. Tests that need a
 * live form build it in a lambda given to FormSession, then use its OnUi, WaitFor, Answer and
 * Messages members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using Base;
using CommandManagement;
using Utilities;
using Xunit;

namespace Tests
{
	public class CommandTests
	{
		/// <summary>
		/// Records which managed thread ran Do, so a test can tell the caller's thread from a
		/// worker; -1 means Do has not run yet.
		/// </summary>
		class RecordingCmd : CmdBase
		{
			public int Thread = -1;
			public override void Do()
			{
				base.Do();
				// The 200 ms pause makes Do take noticeable time, so a test can show that
				// BackgroundPushAndDo waited for Do to finish rather than only starting it.
				System.Threading.Thread.Sleep(200);
				Thread = System.Threading.Thread.CurrentThread.ManagedThreadId;
			}
		}

		[Fact]
		public void PushAndDoRunsAndRecordsTheCommand()
		{
			// PushAndDo is expected to run Do on the calling thread before it returns and to leave
			// the command on top of the stack, where Peek finds it.
			var cmd = new RecordingCmd();
			CommandStack.Get().PushAndDo(cmd);
			Assert.Equal(System.Threading.Thread.CurrentThread.ManagedThreadId, cmd.Thread);
			Assert.Same(cmd, CommandStack.Get().Peek());
		}

		[Fact]
		public void BackgroundPushAndDoRunsOnAWorkerBehindTheBusyDialog()
		{
			var cmd = new RecordingCmd();
			CommandStack.Get().BackgroundPushAndDo(cmd);
			// Thread is no longer -1, so the call returned only after Do had finished; it differs
			// from the test's thread, so Do ran on another thread.
			Assert.NotEqual(-1, cmd.Thread);
			Assert.NotEqual(System.Threading.Thread.CurrentThread.ManagedThreadId, cmd.Thread);
			Assert.Same(cmd, CommandStack.Get().Peek());
		}

		/// <summary>
		/// A command whose Do throws after base.Do, used to check how a failure travels out of a
		/// background run.
		/// </summary>
		class FailingCmd : CmdBase
		{
			public override void Do()
			{
				base.Do();
				throw new InvalidOperationException("no device");
			}
		}

		[Fact]
		public void BackgroundCommandThatFailsClosesTheDialogAndReachesTheCaller()
		{
			var cmd = new FailingCmd();
			// The exception thrown inside Do reaches the caller of BackgroundPushAndDo with its
			// message unchanged, and the failed command is not left on the stack.
			Assert.Equal("no device", Assert.Throws<InvalidOperationException>(() => CommandStack.Get().BackgroundPushAndDo(cmd)).Message);
			Assert.DoesNotContain(cmd, CommandStack.Get());
		}

		[Fact]
		public void BusyDialogClosedBeforeItIsShownStillCloses()
		{
			var busy = new BusyDialog();
			// ThreadSafeClose comes before ShowDialog. ShowDialog must still return instead of
			// blocking, and the dialog ends up hidden, so a close requested early is not lost.
			busy.ThreadSafeClose();
			busy.ShowDialog();
			Assert.False(busy.Visible);
		}

		[Fact]
		public void ExecutorFollowsTheControlsKind()
		{
			CommandManager manager = CommandManager.Get();
			// The executor is chosen by the control's type, one kind each for SmallButton, Button,
			// ToolStripMenuItem and ToolStripButton. Two different Buttons get the same executor
			// instance, and a Label, which has none, raises ArgumentException.
			Assert.IsType<SmallButtonCommandExecutor>(manager.GetCommandExecutor(new SmallButton()));
			Assert.IsType<ButtonCommandExecutor>(manager.GetCommandExecutor(new Button()));
			Assert.IsType<ToolStripMenuItemCommandExecutor>(manager.GetCommandExecutor(new ToolStripMenuItem()));
			Assert.IsType<ToolStripButtonCommandExecutor>(manager.GetCommandExecutor(new ToolStripButton()));
			Assert.Same(manager.GetCommandExecutor(new Button()), manager.GetCommandExecutor(new Button()));
			Assert.Throws<ArgumentException>(() => manager.GetCommandExecutor(new Label()));
		}

		[Fact]
		public void CommandRunsFromEachControlAndIdleUpdatesThemAll()
		{
			// executed counts runs of the execute handler and updates counts runs of the update
			// handler. enable is the value the update handler copies onto Command.Enabled, so the
			// test can flip it between update passes.
			int executed = 0, updates = 0;
			bool enable = true;
			var item = new ToolStripMenuItem("Run");
			var button = new Button();
			var small = new SmallButton();
			Command cmd = null;
			// The controls are created outside the FormSession lambda so the test can still reach
			// them after the form is built.
			using (var s = new FormSession(() =>
			{
				var form = new Form();
				form.Controls.Add(button);
				form.Controls.Add(small);
				// The Command takes a name, an execute handler and an update handler; both
				// handlers receive the command as their second argument.
				cmd = new Command("test.run", (c, command) => executed++, (c, command) => { updates++; command.Enabled = enable; });
				CommandManager.Get().Commands.Add(cmd);
				// One Add call binds the menu item, the button and the small button at once; the
				// checks below show that all three follow the command's state.
				cmd.CommandUIControls.Add(new object[] { item, button, small });
				return form;
			}))
			{
				// Commands can be indexed by the command's name.
				Assert.Same(cmd, CommandManager.Get().Commands["test.run"]);
				// One click on each of the three bound controls runs the execute handler once
				// each, for a total of 3.
				s.OnUi(() => { item.PerformClick(); button.PerformClick(); small.PerformClick(); return 0; });
				Assert.Equal(3, executed);
				enable = false;
				// Invalidating the form gives the UI something to process. The test then polls
				// with WaitFor until the update handler has run and all three controls show the
				// disabled state.
				s.OnUi(() => { s.Form.Invalidate(); return 0; });
				// The controls' Enabled values are read through OnUi, because WinForms controls
				// are meant to be read on the thread that owns them.
				Assert.True(s.WaitFor(() => updates > 0 && s.OnUi(() => !item.Enabled && !button.Enabled && !small.Enabled), 5));
				enable = true;
				s.OnUi(() => { s.Form.Invalidate(); return 0; });
				Assert.True(s.WaitFor(() => s.OnUi(() => item.Enabled && button.Enabled && small.Enabled), 5));
				// After the button is unbound, setting Checked on the command still reaches the
				// menu item and the small button, which are still bound.
				s.OnUi(() => { cmd.CommandUIControls.Remove(button); cmd.Checked = true; return 0; });
				Assert.True(item.Checked && small.Checked);
				// Removing the command keeps the shared CommandManager free of test commands once
				// this test ends.
				CommandManager.Get().Commands.Remove(cmd);
			}
		}

		/// <summary>
		/// Calls a public or non-public instance method such as OnClick by reflection, passing e,
		/// so a click can be simulated without showing the control. If the type has no such method,
		/// GetMethod returns null and Invoke throws NullReferenceException.
		/// </summary>
		static void Click(object control, string handler, EventArgs e)
		{
			control.GetType().GetMethod(handler, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(control, new object[] { e });
		}

		[Fact]
		public void ControlsAddedAgainRunTheCommandOnceAndOthersNotAtAll()
		{
			int executed = 0;
			var item = new ToolStripMenuItem("Run");
			var menu = new MenuItem("Run");
			var button = new Button();
			var toolbar = new ToolBar();
			// attached is bound to the command below; loose sits on the same toolbar but is never
			// bound.
			var attached = new ToolBarButton("on");
			var loose = new ToolBarButton("off");
			toolbar.Buttons.AddRange(new[] { attached, loose });
			var cmd = new Command("test.again", (c, command) => executed++, (c, command) => { });
			CommandManager.Get().Commands.Add(cmd);
			cmd.CommandUIControls.Add(new object[] { item, menu, button, attached });
			// Removing and re-adding the menu item and the menu must not leave two handlers on
			// them: each click below still counts once.
			cmd.CommandUIControls.Remove(new object[] { item, menu });
			cmd.CommandUIControls.Add(new object[] { item, menu });
			Click(item, "OnClick", EventArgs.Empty);
			Click(menu, "OnClick", EventArgs.Empty);
			// Two clicks give two runs, so re-adding did not double the handler.
			Assert.Equal(2, executed);
			cmd.CommandUIControls.Remove(button);
			// A control removed from the command no longer runs it, and neither does a click on
			// the toolbar's unbound button, so the count stays 2.
			Click(button, "OnClick", EventArgs.Empty);
			Click(toolbar, "OnButtonClick", new ToolBarButtonClickEventArgs(loose));
			Assert.Equal(2, executed);
			// A toolbar click is raised on the ToolBar, carrying the clicked button in its event
			// args; only the bound button's click reaches the command.
			Click(toolbar, "OnButtonClick", new ToolBarButtonClickEventArgs(attached));
			Assert.Equal(3, executed);
			CommandManager.Get().Commands.Remove(cmd);
		}
	}

	public class SysoutTests
	{
		[Fact]
		public void UserMessageGoesToTheBarTheBufferAndTheLog()
		{
			var bar = new MessageBar();
			Sysout.Get().MessageBar = bar;
			// A new Guid makes the text unique, so the later search of the log files can't match a
			// line left by an earlier run.
			string text = "Base test message " + Guid.NewGuid();
			// DisplayUserMessage returns true for this plain error message.
			Assert.True(Sysout.Get().DisplayUserMessage(EMessageSeverity.eError, text));
			// Window messages still pending are handled before the bar's text is checked.
			Application.DoEvents();
			// The bar shows the current date and time as DateTime.ToString writes it, then a space
			// and the message. Only the first six characters of the timestamp are compared.
			Assert.EndsWith(" " + text, bar.TextControl.Text);
			Assert.StartsWith(DateTime.Now.ToString().Substring(0, 6), bar.TextControl.Text);
			// The same line shown on the bar is kept in Sysout.gSysoutBuffer.
			Assert.Contains(bar.TextControl.Text, Sysout.gSysoutBuffer);
			// Flush is called so the log file holds the message before it is read.
			Sysout.Get().Flush();
			string log = Path.Combine(Application.UserAppDataPath, "EW4AppLog.log");
			string logText = "";
			// Every file matching the log name pattern in that folder is read. FileShare.ReadWrite
			// lets a file still open for writing be opened too.
			foreach (string f in Directory.GetFiles(Path.GetDirectoryName(log), "EW4AppLog*.log"))
				using (var r = new StreamReader(new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
					logText += r.ReadToEnd();
			Assert.Contains(text, logText);
			Sysout.Get().MessageBar = null;
		}

		[Fact]
		public void OkCancelMessageReturnsTheUsersChoice()
		{
			using (var s = new FormSession(() => new Form()))
			{
				// The bar is created and added to the form inside OnUi, which hands back the value
				// its lambda returns.
				Sysout.Get().MessageBar = s.OnUi(() => { var bar = new MessageBar(); s.Form.Controls.Add(bar); return bar; });
				s.Answer = DialogResult.Cancel;
				// With s.Answer set to Cancel the OK/Cancel message returns false, and with OK it
				// returns true. s.Messages then holds the question text once for each call.
				Assert.False(s.OnUi(() => Sysout.Get().DisplayUserMessage(EMessageSeverity.eWarning, EDUMOptions.eOKCancelDialog, "Go on?", "Question")));
				s.Answer = DialogResult.OK;
				Assert.True(s.OnUi(() => Sysout.Get().DisplayUserMessage(EMessageSeverity.eWarning, EDUMOptions.eOKCancelDialog, "Go on?", "Question")));
				Assert.Equal(new[] { "Go on?", "Go on?" }, s.Messages.ToArray());
				Sysout.Get().MessageBar = null;
			}
		}

		[Fact]
		public void LowBatteryWarnsOnceAfterItsDelay()
		{
			var bar = new MessageBar();
			// Reading Handle forces the bar's window handle to be created; the value itself is not
			// used.
			IntPtr handle = bar.Handle;
			Sysout.Get().MessageBar = bar;
			// The buffer position before the warning is kept so the lines added afterwards can be
			// counted.
			int before = Sysout.gBufferPosition;
			// Audible warnings are switched off; only the buffered message is checked.
			ErrorConditionWarning.SetAudibleWarnings(false);
			// The warning is raised twice in a row, each time with a check that reports low
			// battery.
			ErrorConditionWarning.WarnLowBattery(() => true);
			ErrorConditionWarning.WarnLowBattery(() => true);
			// Nothing is written within the first 5 s, but by 12 s exactly one line has been
			// added. So the delay lies between those times, and the two calls give one message,
			// not two.
			Thread.Sleep(5000);
			Assert.Equal(before, Sysout.gBufferPosition);
			Thread.Sleep(7000);
			Assert.Equal(before + 1, Sysout.gBufferPosition);
			// That one line ends with the low-battery text.
			Assert.EndsWith("Trigno Sensor has low battery", Sysout.gSysoutBuffer[before]);
			Sysout.Get().MessageBar = null;
		}
	}

	public class PreferencesAndPropertyTests
	{
		[Fact]
		public void PreferencesPanelRoundTripsItsParameters()
		{
			// AppPrefs.Get().Prefs is expected to be an AppPrefsUI.
			Assert.IsType<AppPrefsUI>(AppPrefs.Get().Prefs);
			var panel = new UserPrefsUI();
			// Serializing, reading the bytes back and serializing again must give streams that
			// ParameterStreamsEqual treats as equal.
			byte[] stream = panel.SerializeParameters();
			panel.DeserializeParameters(stream);
			Assert.True(panel.ParameterStreamsEqual(stream, panel.SerializeParameters()));
		}

		[Fact]
		public void StreamsCompareAsObjects()
		{
			var a = new ObjectList { 1, "two", new ObjectList { 3.0 } };
			var b = new ObjectList { 1, "two", new ObjectList { 3.0 } };
			var c = new ObjectList { 1, "two", new ObjectList { 4.0 } };
			// CompareStreamsAsObjects compares what the serialized streams hold. Equal nested
			// lists match, while a changed nested value (3.0 against 4.0) or a missing element
			// does not.
			Assert.True(Utilities.Utilities.CompareStreamsAsObjects(Utilities.Utilities.SerializeOneObject(a), Utilities.Utilities.SerializeOneObject(b)));
			Assert.False(Utilities.Utilities.CompareStreamsAsObjects(Utilities.Utilities.SerializeOneObject(a), Utilities.Utilities.SerializeOneObject(c)));
			Assert.False(Utilities.Utilities.CompareStreamsAsObjects(Utilities.Utilities.SerializeOneObject(a), Utilities.Utilities.SerializeOneObject(new ObjectList { 1, "two" })));
		}

		[Fact]
		public void ClampKeepsValuesWithinTheirBounds()
		{
			// Clamp works for double and float: -3.0 rises to the low bound 0, 41 falls to 40, and
			// 12.5 stays. RoundL gives 3 for 2.5, where Math.Round's default would give 2.
			// MakeValidPath replaces each of '/', ':' and '?' with '_'.
			Assert.Equal(0.0, Utilities.Utilities.Clamp(-3.0, 0, 40));
			Assert.Equal(40f, Utilities.Utilities.Clamp(41f, 0, 40));
			Assert.Equal(12.5, Utilities.Utilities.Clamp(12.5, 0, 40));
			Assert.Equal(3L, Utilities.Utilities.RoundL(2.5));
			Assert.Equal("a_b_c_d", Utilities.Utilities.MakeValidPath("a/b:c?d"));
		}

		/// <summary>
		/// Only Zeta and Omega carry a PropertyOrder; Beta and Alpha have none.
		/// </summary>
		[TypeConverter(typeof(PropertySorter))]
		public class Ordered
		{
			[PropertyOrder(2)] public int Zeta { get; set; }
			[PropertyOrder(1)] public int Omega { get; set; }
			public int Beta { get; set; }
			public int Alpha { get; set; }
		}

		[Fact]
		public void SorterOrdersByPropertyOrderThenName()
		{
			var names = new List<string>();
			foreach (PropertyDescriptor pd in new PropertySorter().GetProperties(null, new Ordered(), null))
				names.Add(pd.Name);
			// Alpha and Beta, which have no PropertyOrder, come first by name, followed by Omega
			// (order 1) and Zeta (order 2).
			Assert.Equal(new[] { "Alpha", "Beta", "Omega", "Zeta" }, names.ToArray());
		}

		[Fact]
		public void ConvertersGoBothWays()
		{
			var yesNo = new BooleanYesNoConverter();
			// Converting true gives "Yes", and ConvertFrom reads "Yes" as true. Converting the
			// string "yes" to bool gives false, so both directions are checked separately.
			Assert.Equal("Yes", yesNo.ConvertTo(null, null, true, typeof(string)));
			Assert.Equal(false, yesNo.ConvertTo(null, null, "yes", typeof(bool)));
			Assert.Equal(true, yesNo.ConvertFrom(null, null, "Yes"));
			// EnumDescriptionOrColor maps an EMMFileType value to its description text and back,
			// for example eWAVe to "WAV format" and "AVI format" to eAVI.
			var files = new EnumDescriptionOrColor(typeof(EMMFileType));
			Assert.Equal("WAV format", files.ConvertTo(null, null, EMMFileType.eWAVe, typeof(string)));
			Assert.Equal(EMMFileType.eAVI, files.ConvertFrom(null, null, "AVI format"));
			Assert.True(files.IsValid(EMMFileType.eAVI));
		}

		/// <summary>
		/// Serves as both the service provider and the editor service given to EditValue:
		/// GetService returns itself for any type. ShowDialog never displays the dialog. Instead it
		/// edits the grid in place and returns Result.
		/// </summary>
		class EditorService : IServiceProvider, IWindowsFormsEditorService
		{
			public DialogResult Result = DialogResult.OK;
			public object GetService(Type serviceType) { return this; }
			public void CloseDropDown() { }
			public void DropDownControl(Control control) { }
			public DialogResult ShowDialog(Form dialog)
			{
				// The dialog's first control is taken to be the grid, with column 0 the key and
				// column 1 the value. The test then checks "kept" changed and "added" set to
				// "new".
				DataGridView grid = (DataGridView)dialog.Controls[0];
				grid.Rows[0].Cells[1].Value = "changed";
				grid.Rows.Add("added", "new");
				return Result;
			}
		}

		[Fact]
		public void DictionaryEditorReturnsTheEditedSet()
		{
			var set = new PersistentPropertySet();
			set["kept"] = "old";
			var edited = (PersistentPropertySet)new DictionaryEditor().EditValue(null, new EditorService(), set);
			Assert.Equal("changed", edited["kept"]);
			Assert.Equal("new", edited["added"]);
			// With OK the editor returns a set holding the edited and added entries. With Cancel
			// it returns the very set it was given. The edit style is Modal.
			Assert.Same(set, new DictionaryEditor().EditValue(null, new EditorService { Result = DialogResult.Cancel }, set));
			Assert.Equal(UITypeEditorEditStyle.Modal, new DictionaryEditor().GetEditStyle(null));
		}
	}

	public class ContainerAndControlTests
	{
		/// <summary>
		/// Writes value to XML text with XmlSerializer and reads it back as a new T, to check that
		/// a type survives XML persistence.
		/// </summary>
		static T RoundTrip<T>(T value)
		{
			var serializer = new XmlSerializer(typeof(T));
			var writer = new StringWriter();
			serializer.Serialize(writer, value);
			return (T)serializer.Deserialize(new StringReader(writer.ToString()));
		}

		[Fact]
		public void XmlContainersRoundTrip()
		{
			var set = new PersistentPropertySet();
			set["a"] = "1";
			set["b"] = "two";
			// The property set keeps both entries, the dictionary keeps its int key, and the list
			// keeps its order.
			var back = RoundTrip(set);
			Assert.Equal(2, back.Count);
			Assert.Equal("two", back["b"]);
			var dict = new SerializableDictionary<int, string>();
			dict[7] = "seven";
			Assert.Equal("seven", RoundTrip(dict)[7]);
			var list = new SerializableList<string> { "x", "y" };
			Assert.Equal(new[] { "x", "y" }, RoundTrip(list).ToArray());
		}

		[Fact]
		public void SampleTimeAddsConvertsAndFormats()
		{
			var tii = new TimeImagerInfo(1000.0);
			// SampleTime holds a sample count: 500 + 250 = 750. At the rate 1000 that is 0.75 s,
			// and converting 750 from a rate of 1000 to one of 500 gives 375. A SampleTime made
			// from 2.5 compares greater than one made from 2.
			var t = new SampleTime(500) + new SampleTime(250);
			Assert.Equal(750L, (long)t);
			Assert.Equal(0.75, t.ToSeconds(tii), 6);
			Assert.Equal(375L, (long)new SampleTime(750, tii, new TimeImagerInfo(500.0)));
			Assert.True(new SampleTime(2.5) > new SampleTime(2));
			Assert.False(string.IsNullOrEmpty(t.ToString(tii)));
		}

		[Fact]
		public void PrintedReportBreaksPagesWhenASectionDoesNotFit()
		{
			var section = new PrintableSection("Results", new Bitmap(16, 16));
			for (int i = 0; i < 40; i++)
				section.SectionItems.Add(new PrintableSectionItem("Item " + i, "value " + i));
			using (var bmp = new Bitmap(400, 400))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				bool nextPage;
				var bounds = new Rectangle(10, 10, 380, 200);
				// Forty items in a 200-pixel-high area do not fit on one page. The first Draw
				// reports a positive height and sets nextPage.
				int height = section.Draw(g, bounds, bounds.Top, out nextPage);
				Assert.True(nextPage);
				Assert.True(height > 0);
				int pages = 1;
				// Each further call draws the next page at the top of the same bounds. The 50-call
				// limit stops the loop if nextPage never turns false, so the range check fails
				// instead of the test hanging.
				while (nextPage && pages < 50)
				{
					section.Draw(g, bounds, bounds.Top, out nextPage);
					pages++;
				}
				Assert.InRange(pages, 2, 49);
				// Once paging ends, every item is marked Printed.
				Assert.True(section.SectionItems.TrueForAll(item => item.Printed));
			}
		}

		[Fact]
		public void SmallButtonDrawsItsCheckedState()
		{
			var button = new SmallButton();
			// Renders the button into a 17x17 bitmap and reads its centre pixel; checking the
			// button must change that pixel's colour.
			Func<Color> centre = () =>
			{
				using (var bmp = new Bitmap(17, 17))
				{
					button.DrawToBitmap(bmp, new Rectangle(0, 0, 17, 17));
					return bmp.GetPixel(8, 8);
				}
			};
			Color unchecked_ = centre();
			button.Checked = true;
			Assert.True(button.Checked);
			Assert.NotEqual(unchecked_, centre());
		}

		[Fact]
		public void ClonedMenuItemKeepsTextAndHandlers()
		{
			int clicks = 0;
			var item = new ClonableToolStripMenuItem { Text = "Open", Checked = true };
			item.Click += delegate { clicks++; };
			// Clone copies Text, Checked and the Click handlers: clicking the clone runs the
			// handler attached to the original, so clicks becomes 1.
			ClonableToolStripMenuItem clone = item.Clone();
			Assert.Equal("Open", clone.Text);
			Assert.True(clone.Checked);
			clone.PerformClick();
			Assert.Equal(1, clicks);
		}

		/// <summary>
		/// Subclass that makes the protected OnMouseDown callable from the test; null is passed to
		/// the base constructor.
		/// </summary>
		class Gui : JALNERO.GuiControl
		{
			public Gui() : base(null) { }
			public void Press(Point p) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0)); }
		}

		[Fact]
		public void GuiControlRecordsTheMouseDownPoint()
		{
			var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(50, 60) };
			var gui = new Gui { Location = new Point(5, 5) };
			form.Controls.Add(gui);
			// The form is shown at a fixed place so the control has real screen coordinates.
			form.Show();
			gui.Press(new Point(3, 4));
			// A press at (3, 4) in control coordinates is expected in MouseDownPositionScreen as
			// that point converted by PointToScreen, and the press puts the control into InDrag.
			Point expected = gui.PointToScreen(new Point(3, 4));
			Assert.Equal(expected.X, gui.MouseDownPositionScreen.X);
			Assert.Equal(expected.Y, gui.MouseDownPositionScreen.Y);
			Assert.True(gui.InDrag);
			form.Close();
		}
	}
}
