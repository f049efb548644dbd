using System.Drawing.Text;

using System.Windows.Forms;

using EasyPNT;

namespace JALNERO
{
	public class GuiControl: UserControl
	{
		#region Data
		bool					mAllowYMove		 = false;
		bool					mAllowXMove		 = false;
			
		Control					mParentControl	 = null;

		bool					mInDrag			 = false;
		PNT						mMouseDownPositionScreen = new PNT();
		#endregion
		#region construct/destruct/init

		public GuiControl(Control inParentControl)
		{
			mParentControl = inParentControl;
			CommonInit();
		}

		GuiControl()
		{
			CommonInit();
		}

		void CommonInit()
		{
			InitializeComponent();
			WireInEvents();
		}

		public virtual void DoUpdate()
		{
		}
		#endregion
		#region Event Handling
		protected virtual void WireInEvents()
		{
			this.MouseDown += new MouseEventHandler(HandleMouseDown);
			this.MouseMove += new MouseEventHandler(HandleMouseMove);
			this.MouseUp += new MouseEventHandler(HandleMouseUp);
		}

		protected virtual void HandleMouseDown(object sender, MouseEventArgs e)
		{
			Control block = (Control)sender;
			System.Diagnostics.Debug.Assert(block != null);

			MouseDownPositionScreen = new PNT(block.PointToScreen(e.Location));

			InDrag = true;
		}

		protected virtual void HandleMouseMove(object sender, MouseEventArgs e)
		{
		}

		protected virtual void HandleMouseUp(object sender, MouseEventArgs e)
		{
			InDrag = false;
		}
		#endregion
		#region Properties
		public bool AllowYMove
		{
			get
			{
				return mAllowYMove;
			}
			set
			{
				mAllowYMove = value;
			}
		}

		public bool AllowXMove
		{
			get
			{
				return mAllowXMove;
			}
			set
			{
				mAllowXMove = value;
			}
		}

		public Control ParentControl
		{
			get
			{
				return mParentControl;
			}
		}

		public bool InDrag
		{
			get
			{
				return mInDrag;
			}
			set
			{
				mInDrag = value;
			}
		}

		public PNT MouseDownPositionScreen
		{
			set
			{
				mMouseDownPositionScreen = value;
			}
			get
			{
				return mMouseDownPositionScreen;
			}
		}
		#endregion
		#region Boiler Plate Manual Init Code
		System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
		}
		#endregion
	}
}
