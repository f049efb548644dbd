/*
 * Binds a named action to any number of WinForms controls. Adding a control to a command's
 * CommandUIControls list makes the manager's executor for that control hook its click and record
 * which command owns it, so a click looks the command up and runs its OnExecute handlers. Setting
 * Enabled or Checked pushes the value to every bound control through the same executors, and an
 * indirect command also forwards it to its main command. The command's Manager must be set before
 * any control is added, because insertion and removal go through it.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;

namespace CommandManagement
{
	#region Command
	public class Command
	{
		#region construct/destruct
		/// <summary>
		/// A direct command has no main command, so Enabled and Checked reach only its own
		/// controls. Null handlers may be passed; the events then stay empty and Execute or
		/// ProcessUpdates do nothing.
		/// </summary>
		public Command(string strTag, ExecuteHandler handlerExecute, UpdateHandler handlerUpdate)
		{
			mCommandUIControls = new CommandUIControlsList(this);
			mStrTag		 = strTag;
			OnUpdate	+= handlerUpdate;
			OnExecute	+= handlerExecute;
			mIndirect    = false;
			mMainCommand = null;
			mContextSpecific = false;
		}

		public Command(string strTag, ExecuteHandler handlerExecute, UpdateHandler handlerUpdate, bool inIndirect)
		{
			mCommandUIControls = new CommandUIControlsList(this);
			mStrTag		 = strTag;
			OnUpdate	+= handlerUpdate;
			OnExecute	+= handlerExecute;
			mIndirect    = inIndirect;
			// An indirect command takes the command registered under the same tag in the shared
			// manager as its main command, so that command has to be registered before this one is
			// constructed.
			if (mIndirect)
				mMainCommand = CommandManager.Get().Commands[ strTag ];
			else
				mMainCommand = null;

			mContextSpecific = false;
		}
		#endregion
		#region members
		/// <summary>
		/// These hold the last values set through Enabled and Checked, so both start false. The
		/// getters return them and never read the controls.
		/// </summary>
		protected bool		mEnabled;
		protected bool		mCheck;

		protected bool		mIndirect;
		protected Command	mMainCommand;

		/// <summary>
		/// When true, ProcessUpdates calls OnUpdate once per bound control instead of once for the
		/// caller's object.
		/// </summary>
		protected bool		mContextSpecific;
		#endregion
		#region Properties
		public CommandUIControlsList CommandUIControls
		{
			get{ return mCommandUIControls; }
		}
		CommandUIControlsList mCommandUIControls;

		public string Tag
		{
			get{ return mStrTag; }
		}
		string mStrTag;

		public bool Indirect
		{
			get{ return mIndirect; }
		}

		public Command MainCommand
		{
			get{ return mMainCommand; }
		}

		public bool ContextSpecific
		{
			get{ return mContextSpecific; }
			set{ mContextSpecific = value; }
		}

		CommandManager mManager;
        /// <summary>
        /// Gives the executor for each control on every add, remove, Enabled and Checked call, so
        /// it has to be set before the first control is added.
        /// </summary>
        internal CommandManager Manager
        {
            get { return mManager; }
            set { mManager = value; }
        }

		#endregion
		#region Helper functions
		public override string ToString()
		{
			return Tag;
		}
		#endregion
		#region Event raising and handling

		public delegate void ExecuteHandler(Object ctrl, Command cmd);
		public delegate void UpdateHandler(Object ctrl, Command cmd);
		public event UpdateHandler  OnUpdate;
		public event ExecuteHandler OnExecute;

		/// <summary>
		/// Executes command (calls OnExecute).
		/// </summary>
		/// <param name="ctrl">control that fired command</param>
		public void Execute(object ctrl)
		{
			// Every OnExecute subscriber gets the firing control; for toolbars that is the
			// ToolBar, not the button.
			if (OnExecute != null)
				OnExecute(ctrl, this);
		}

		/// <summary>
		/// Updates all controls associated with this command
		/// (calls OnUpdate for each control);
		/// </summary>
		public void ProcessUpdates(object obj)
		{
			if (OnUpdate == null)
				return;

			// With three bound controls OnUpdate runs three times, each with one control, and with
			// none bound it runs zero times. Otherwise it runs once with obj, whatever controls
			// are bound.
			if (mContextSpecific)
			{
				foreach (Object ctrl in mCommandUIControls)
				{
					OnUpdate(ctrl, this);
				}
			}
			else
				OnUpdate(obj, this);
		}
		#endregion
		#region Enable-ing

		public bool Enabled
		{
			set
			{
				mEnabled = value;
				foreach (Object ctrl in mCommandUIControls)
				{
					// Each control gets the value through the executor the manager picks for that
					// control.
					Manager.GetCommandExecutor(ctrl).Enable(ctrl, mEnabled);
				}

				// The main command, and through it its own controls, follows the indirect one; a
				// chain of indirect commands passes the value along each link.
				if (mIndirect && mMainCommand != null)
					mMainCommand.Enabled = value;
			}
			get
			{
				return mEnabled;
			}
		}
		#endregion
		#region Check-ing
		public bool Checked
		{
			set
			{
				mCheck = value;
				foreach (Object ctrl in mCommandUIControls)
				{
					Manager.GetCommandExecutor(ctrl).Check(ctrl, mCheck);
				}

				// This forwards the value the same way as Enabled, so checking an indirect command
				// also checks the main command's controls.
				if (mIndirect && mMainCommand != null)
					mMainCommand.Checked = value;
			}
			get{ return mCheck; }
		}
		#endregion

		#region CommandUIControlsList
		/// <summary>
		/// The list belongs to one command. CollectionBase calls the insert and remove hooks below,
		/// which keep each executor's control-to-command table in step with the list.
		/// </summary>
		public class CommandUIControlsList : System.Collections.CollectionBase
		{
			Command					command;

			internal CommandUIControlsList(Command acmd) { command = acmd; }

			public void Add(Object instance)
			{
				// Null is skipped, so an unset control field can be passed without a check.
				if (instance != null)
					this.List.Add(instance);
			}

			/// <summary>
			/// Null entries are skipped by the single-item Add, but a null array throws in foreach.
			/// </summary>
			public void Add(Object[] items)
			{
                foreach (object i in items)
                {
                    Add(i);
                }
			}

			public void Remove(Object instance)
			{
				// Checking Contains first avoids the ArgumentException that CollectionBase raises
				// when removing an item it does not hold.
				if (instance != null 
					&& this.List.Count > 0)
					if (this.List.Contains(instance))
						this.List.Remove(instance);
			}
		
			public void Remove(Object[] items)
			{
                foreach (object i in items)
                {
                    Remove(i);
                }
			}

			public Object this[int index]
			{
				get{ return	List[index]; }
			}

			/// <summary>
			/// This runs after the control is in the list; the executor hooks the control's click
			/// and records the owning command.
			/// </summary>
			protected override void OnInsertComplete(int index, object inControl)
			{
				command.Manager.GetCommandExecutor(inControl).InstanceAdded(inControl, command);
			}
	
			/// <summary>
			/// Dropping the table entry is what makes later clicks on the control find no command.
			/// </summary>
			protected override void OnRemoveComplete(int index, object inControl)
			{
                command.Manager.GetCommandExecutor(inControl).InstanceRemoved(inControl, command);
			}
		}
		#endregion
		#endregion
	}

	#region CommandExecutor Classes
	/// <summary>
	/// Each subclass handles one control type. hashInstances maps every bound control to its
	/// command, and the subclass turns Enable and Check into the control's own properties and
	/// routes its click back to Command.Execute.
	/// </summary>
	public abstract class CommandExecutor
	{
		#region Implementations
		protected CommandExecutor() { }

		public virtual void InstanceAdded(object inControl, Command cmd)
		{
			// Hashtable.Add throws ArgumentException for a control already recorded, so within one
			// executor a control can be bound to only one command at a time.
			hashInstances.Add(inControl, cmd);
		}

		internal void InstanceRemoved(object inControl, Command command)
		{
			// Removing a control that was never recorded leaves the table unchanged.
			hashInstances.Remove( inControl );
		}

		public Command GetCommandForControl( object inControl )
		{
			// A missing key yields null, and the as-cast turns any non-Command value into null
			// too; callers treat null as no command.
			return hashInstances[ inControl ] as Command;
		}
		#endregion
		#region Data
		protected Hashtable		hashInstances		= new Hashtable();
		#endregion
		#region Interface
		public abstract void Enable(Object item, bool  bEnable );
		public abstract void Check(Object item, bool  bCheck );
		#endregion
	}

	/// <summary>
	/// Each method casts its argument to MenuItem, so passing another control type throws
	/// InvalidCastException.
	/// </summary>
	public class MenuCommandExecutor : CommandExecutor
	{
		#region Implementations
		public override void InstanceAdded(object item, Command cmd) 
		{
			MenuItem	menuItem = (MenuItem)item;
			// Removing before adding keeps one handler when the same item is added again.
			menuItem.Click -= new EventHandler(menuItem_Click);
			menuItem.Click += new EventHandler(menuItem_Click);

			base.InstanceAdded(item, cmd);
		}

		public override void Enable( object item, bool bEnable )
		{
			MenuItem	menuItem = (MenuItem)item;
			menuItem.Enabled = bEnable;
		}

		public override void Check( Object item, bool bCheck )
		{
			MenuItem	menuItem = (MenuItem)item;
				menuItem.Checked = bCheck;
		}

		void menuItem_Click(object sender, EventArgs e) 
		{
			// Maps the clicked item back through the table filled in InstanceAdded; an item
			// removed from its command keeps this handler but no longer runs the command.
			Command cmd = GetCommandForControl(sender);
			if (cmd != null)
				cmd.Execute( sender );
		}
		#endregion
	}

	/// <summary>
	/// This follows the MenuItem executor's pattern for ToolStripMenuItem.
	/// </summary>
	public class ToolStripMenuItemCommandExecutor : CommandExecutor
	{
		#region Implementations
		public override void InstanceAdded(object item, Command cmd) 
		{
			ToolStripMenuItem	menuItem = (ToolStripMenuItem)item;
			// Removing before adding keeps one handler when the same item is added again.
			menuItem.Click -= new EventHandler(ToolStripMenuItem_Click);
			menuItem.Click += new EventHandler(ToolStripMenuItem_Click);

			base.InstanceAdded(item, cmd);
		}

		public override void Enable( object item, bool bEnable )
		{
			ToolStripMenuItem	menuItem = (ToolStripMenuItem)item;
			menuItem.Enabled = bEnable;
		}

		public override void Check( Object item, bool bCheck )
		{
			ToolStripMenuItem	menuItem = (ToolStripMenuItem)item;
				menuItem.Checked = bCheck;
		}

		void ToolStripMenuItem_Click(object sender, EventArgs e) 
		{
			Command cmd = GetCommandForControl(sender);
			if (cmd != null)
				cmd.Execute( sender );
		}
		#endregion
	}

	public class ToolbarCommandExecutor : CommandExecutor
	{
		#region Implementations
		public override void InstanceAdded(object item, Command cmd) 
		{
			ToolBarButton	tbar		= (ToolBarButton)item;
			ToolBarButtonClickEventHandler handler = new
				ToolBarButtonClickEventHandler(toolbar_ButtonClick);

			// The handler goes on the parent ToolBar, because ToolBarButton has no click event of
			// its own, so the button must already be on a toolbar. Delegates with the same target
			// and method compare equal, so the removal leaves one subscription per toolbar however
			// many buttons are added.
			tbar.Parent.ButtonClick -= handler;
			tbar.Parent.ButtonClick += handler;

			base.InstanceAdded(item, cmd);
		}

		public override void Enable( object item, bool bEnable )
		{
			ToolBarButton	tbar		= (ToolBarButton)item;
			tbar.Enabled = bEnable;
		}

		public override void Check( Object item, bool bCheck )
		{
			ToolBarButton	tbar		= (ToolBarButton)item;
				// The style is switched to toggle first, since Pushed shows a pushed state only on
				// toggle buttons; this happens on every call, unchecking included.
				tbar.Style = ToolBarButtonStyle.ToggleButton;
				tbar.Pushed = bCheck;
		}

		void toolbar_ButtonClick(object sender, ToolBarButtonClickEventArgs args) 
		{
			// The button finds the command, but the command receives the toolbar as its control.
			// The handler is shared by the toolbar's buttons, so a button of no command does nothing.
			Command cmd = GetCommandForControl( args.Button );
			if (cmd != null)
				cmd.Execute( sender );
		}
		#endregion
	}

	public class ToolStripButtonCommandExecutor : CommandExecutor
	{
		#region Implementations
		public override void InstanceAdded(object item, Command cmd) 
		{
			ToolStripButton	tbar		= (ToolStripButton)item;
			EventHandler handler = new
				EventHandler(ToolStripButton_Click);

			// Removing an equal delegate first keeps a single Click subscription if the button is
			// added again.
			tbar.Click -= handler;
			tbar.Click += handler;

			base.InstanceAdded(item, cmd);
		}

		public override void Enable( object item, bool bEnable )
		{
			ToolStripButton	tbar		= (ToolStripButton)item;
			tbar.Enabled = bEnable;
		}

		public override void Check( Object item, bool bCheck )
		{
			ToolStripButton	tbar		= (ToolStripButton)item;
				tbar.Checked = bCheck;
		}

		void ToolStripButton_Click(object sender, EventArgs args) 
		{
			ToolStripButton	tbar		= (ToolStripButton)sender;
			Command cmd = GetCommandForControl( tbar );
			if (cmd != null)
				cmd.Execute( sender );
		}
		#endregion
	}

	public class ButtonCommandExecutor : CommandExecutor
	{
		#region Implementations
		public override void InstanceAdded(object item, Command cmd) 
		{
			Button	but		= (Button)item;
			EventHandler handler = new
				EventHandler(Button_Click);

			but.Click -= handler;
			but.Click += handler;

			base.InstanceAdded(item, cmd);
		}

		public override void Enable( object item, bool bEnable )
		{
			Button	but		= (Button)item;
			but.Enabled = bEnable;
		}

		public override void Check( Object item, bool bCheck )
		{
			// Plain buttons have no checked state. A debug build stops at this assertion, and a
			// release build ignores the call.
			System.Diagnostics.Debug.Assert(false);
		}

		void Button_Click(object sender, EventArgs args) 
		{
			Button	but		= (Button)sender;
			Command cmd = GetCommandForControl( but );
			if (cmd != null)
				cmd.Execute( sender );
		}
		#endregion
	}

	/// <summary>
	/// This has the same pattern as Button, but Base.SmallButton has a Checked property, so Check
	/// is supported.
	/// </summary>
	public class SmallButtonCommandExecutor : CommandExecutor
	{
		#region Implementations
		public override void InstanceAdded(object item, Command cmd) 
		{
			Base.SmallButton but			= (Base.SmallButton)item;
			EventHandler handler			= new
				EventHandler(SmallButton_Click);

			but.Click -= handler;
			but.Click += handler;

			base.InstanceAdded(item, cmd);
		}

		public override void Enable( object item, bool bEnable )
		{
			Base.SmallButton but	= (Base.SmallButton)item;
			but.Enabled				= bEnable;
		}

		public override void Check( Object item, bool bCheck )
		{
			Base.SmallButton but	= (Base.SmallButton)item;
			but.Checked				= bCheck;
		}

		void SmallButton_Click(object sender, EventArgs args) 
		{
			Base.SmallButton but	 = (Base.SmallButton)sender;
			Command cmd = GetCommandForControl( but );
			if (cmd != null)
				cmd.Execute( sender );
		}
		#endregion
	}
	#endregion
	#region Command Arrays
	/// <summary>
	/// A named list type for IUICommandHandler objects; it adds nothing to List&lt;T&gt;.
	/// </summary>
	public class IUICommandHandlerList : System.Collections.Generic.List<IUICommandHandler>
	{
	};
	#endregion
}
