/*
 * Shows a topmost modal dialog with up to four viewer or editor panes side by side, picked from
 * flags on the input data, above a right-aligned row of buttons. Call ShowDialog(inputdata) to
 * open it, because Load reads Data. Load picks the panes and widens the form, a one-shot timer
 * then lays them out and creates the buttons, and a click records the button's label. When the
 * dialog ends, that label and the serialized list, hashtable and table are copied into
 * ThisResultData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using PDFViewer;

namespace ManLoop
{
	public enum DpiType
	{
		Effective = 0,
		Angular = 1,
		Raw = 2,
	}

	/// <summary>
	/// This class implements the FormManLoop form.
	/// </summary>
	public partial class FormManLoop : Form
	{
		#region Public Properties

		/// <summary>
		/// Applied when the window handle is created, so the window is topmost from the start,
		/// alongside the TopMost property set at design time.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				var cp = base.CreateParams;
				// WS_EX_TOPMOST
				cp.ExStyle = cp.ExStyle | 0x00000008;
				return cp;
			}
		}

		/// <summary>
		/// Class object that holds all the result data.
		/// </summary>
		public ClassManLoop.ResultData ThisResultData = new ClassManLoop.ResultData();

		/// <summary>
		/// Initialization data class object.
		/// </summary>
		public ClassManLoop.InputData Data = null;

		#endregion Public Properties

		#region Internal properties

		/// <summary>
		/// Supplies lang, which CreateButtons uses to translate each label, so it must be set
		/// before the first timer tick.
		/// </summary>
		public ClassManLoop ManLoop { get; internal set; } = null;

		#endregion Internal properties

		#region Private Fields

		/// <summary>
		/// Control list.
		/// </summary>
		private List<ControlBase> ListCtrls = new List<ControlBase>();

		/// <summary>
		/// Buttons list.
		/// </summary>
		private List<Button> ListButtons = new List<Button>();

		/// <summary>
		/// Holds the name of the pressed button.
		/// </summary>
		private string OutButtonName = "";

		/// <summary>
		/// Form position saver.
		/// </summary>
		private ClassFormPositionSaver cFormPositionSaver = null;

		#endregion Private Fields

		#region Constructor

		/// <summary>
		/// Ctor.
		/// </summary>
		public FormManLoop()
		{
			InitializeComponent();
			cFormPositionSaver = new ClassFormPositionSaver(this);
		}

		#endregion Constructor

		#region Public Methods

		/// <summary>
		/// Show Dialog.
		/// </summary>
		/// <param name="inputdata">Input data.</param>
		internal void ShowDialog(ClassManLoop.InputData inputdata)
		{
			Data = inputdata;
			// Blocks until the form closes; a Cancel result, such as from Escape or the window's
			// close box, is reported as the label of ListButtons.First(), the rightmost button.
			var d = ShowDialog();
			if(d == DialogResult.Cancel)
				OutButtonName = ListButtons.First().Text;
			// The stored label is the translated button text, not the raw string from
			// Data.Buttons.
			ThisResultData.OutButtonName = OutButtonName;
			// Serialization happens after the dialog has closed, so the result holds whatever
			// state these collections have at that point.
			if(Data.IsList)
				ThisResultData.List = BinarySerializer.Serialize(Data.List);
			if(Data.IsHashtable)
				ThisResultData.Hashtable = BinarySerializer.Serialize(Data.Hashtable);
			if(Data.IsTable)
				ThisResultData.Table = BinarySerializer.Serialize(Data.Table);
		}

		#endregion Public Methods

		#region Form events

		private void FormManLoop_Load(object sender, EventArgs e)
		{
			cFormPositionSaver.ThisForm_Load();

			// Tricky part:
			// Window will be widened if the
			// controls need more width than it has.
			if(Data.IsFileName)
			{
				// The order of these checks fixes the left-to-right pane order: file viewer, list,
				// hashtable, table. A null factory result just leaves that pane out.
				var ctrl = GetControlFileName();
				if(ctrl != null)
					ListCtrls.Add(ctrl);
			}
			if(Data.IsList)
			{
				var ctrl = GetControlEditList();
				if(ctrl != null)
					ListCtrls.Add(ctrl);
			}
			if(Data.IsHashtable)
			{
				var ctrl = GetControlEditHashtable();
				if(ctrl != null)
					ListCtrls.Add(ctrl);
			}
			if(Data.IsTable)
			{
				var ctrl = GetControlEditTable();
				if(ctrl != null)
					ListCtrls.Add(ctrl);
			}

			// Set width
			var width = ListCtrls.Count * 410;
			if(width < 0)
				width = 410;
			// Each pane is given 410 pixels, so three panes ask for 1230; a narrower form becomes
			// 1230 by 500 and is centered on the primary screen's working area. With no panes the
			// width is 0 and the form keeps its size.
			if(width > this.Width)
			{
				this.Width = width;
				this.Height = 500;
				this.Left = Screen.PrimaryScreen.WorkingArea.Width / 2 - this.Width / 2;
				this.Top = Screen.PrimaryScreen.WorkingArea.Height / 2 - this.Height / 2;
			}

			// Wait for size correction
			timer_initialize.Start();
		}

		private void timer_initialize_Tick(object sender, EventArgs e)
		{
			// Stopping first makes the layout run once, and deferring it to this tick lets panel
			// sizes reflect the widened form before splitter distances are computed.
			timer_initialize.Stop();
			CreateControls();
			CreateButtons();
		}

		#endregion Form events

		#region Buttons

		private void CreateButtons()
		{
			if(Data.Buttons == null || Data.Buttons.Length == 0)
				Data.Buttons = new string[] { "OK", "Cancel" };

			int pos = panel_buttons.ClientSize.Width - 10;

			// Buttons are built from the last label to the first and placed right to left,
			// starting 10 pixels inside the panel's right edge with 10-pixel gaps, so ListButtons
			// holds them in reverse. With the default labels ListButtons is [Cancel, OK]: Cancel
			// takes Escape and OK takes Return.
			for(int i = Data.Buttons.Length - 1; i >= 0; i--)
			{
				Button B = new Button();
				string text = Data.Buttons[i];
				text = ManLoop.lang(text);
				var size = TextRenderer.MeasureText(text, B.Font);
				B.Text = text;
				// Width is the measured text plus 30, with a floor of 75: a 60-pixel label gives
				// 90, and a 40-pixel one gives 75.
				B.Width = size.Width + 30;
				if(B.Width < 75)
					B.Width = 75;
				B.Top = panel_buttons.ClientSize.Height / 2 - B.Height / 2;
				B.Left = pos - B.Width;
				B.Anchor = AnchorStyles.Top | AnchorStyles.Right;
				B.Click += Button_Click;
				ListButtons.Add(B);

				pos -= B.Width;
				pos -= 10;
			}

			foreach(var B in ListButtons)
				panel_buttons.Controls.Add(B);

			// First button gives the Cancel result
			ListButtons.First().DialogResult = DialogResult.Cancel;

			// First button takes the Escape key
			CancelButton = ListButtons.First();

			// Last button accepts the Return key
			AcceptButton = ListButtons.Last();
		}

		private void Button_Click(object sender, EventArgs e)
		{
			var button = sender as Button;
			OutButtonName = button.Text;
			this.DialogResult = DialogResult.OK;
		}

		#endregion Buttons

		#region Controls

		private void CreateControls()
		{
			if(ListCtrls.Count == 0)
				return;

			if(ListCtrls.Count == 1) // One horizontal
			{
				panel_controls.Controls.Add(ListCtrls[0]);
				ListCtrls[0].Dock = DockStyle.Fill;
			}
			else if(ListCtrls.Count == 2) // Two horizontals
			{
				var ctrl = new SplitContainer();
				ctrl.BorderStyle = BorderStyle.FixedSingle;
				panel_controls.Controls.Add(ctrl);
				ctrl.Dock = DockStyle.Fill;
				// Splits the docked panel's width evenly; with 800 pixels and a 4-pixel splitter
				// this is (800 - 4) / 2 = 398.
				int pos = (panel_controls.ClientSize.Width - ctrl.SplitterWidth) / 2;
				ctrl.SplitterDistance = pos;
				ctrl.Panel1.Controls.Add(ListCtrls[0]);
				ctrl.Panel2.Controls.Add(ListCtrls[1]);
				ListCtrls[0].Dock = DockStyle.Fill;
				ListCtrls[1].Dock = DockStyle.Fill;
			}
			else if(ListCtrls.Count == 3)  // Three
			{
				var parent = new SplitContainer();
				parent.BorderStyle = BorderStyle.FixedSingle;
				var child = new SplitContainer();
				child.BorderStyle = BorderStyle.FixedSingle;
				// Each pane gets a third of the width left after two splitters, e.g. (1200 - 8) /
				// 3 = 397. The child uses the same distance inside its own panel, leaving the rest
				// to the third pane.
				int pos = (panel_controls.ClientSize.Width - parent.SplitterWidth * 2) / 3;

				panel_controls.Controls.Add(parent);
				parent.Dock = DockStyle.Fill;
				parent.SplitterDistance = pos;
				parent.Panel1.Controls.Add(ListCtrls[0]);
				parent.Panel2.Controls.Add(child);
				child.Dock = DockStyle.Fill;
				child.SplitterDistance = pos;
				child.Panel1.Controls.Add(ListCtrls[1]);
				child.Panel2.Controls.Add(ListCtrls[2]);
				ListCtrls[0].Dock = DockStyle.Fill;
				ListCtrls[1].Dock = DockStyle.Fill;
				ListCtrls[2].Dock = DockStyle.Fill;
			}
			else if(ListCtrls.Count == 4) // Four
			{
				var parent = new SplitContainer();
				parent.BorderStyle = BorderStyle.FixedSingle;
				var child1 = new SplitContainer();
				child1.BorderStyle = BorderStyle.FixedSingle;
				var child2 = new SplitContainer();
				child2.BorderStyle = BorderStyle.FixedSingle;
				// Same nesting one level deeper: each of the first three panes gets a quarter of
				// the width left after three splitters, and the last pane takes what remains.
				int pos = (panel_controls.ClientSize.Width - parent.SplitterWidth * 3) / 4;

				panel_controls.Controls.Add(parent);
				parent.Dock = DockStyle.Fill;
				parent.SplitterDistance = pos;
				parent.Panel1.Controls.Add(ListCtrls[0]);
				parent.Panel2.Controls.Add(child1);
				child1.Dock = DockStyle.Fill;
				child1.SplitterDistance = pos;
				child1.Panel1.Controls.Add(ListCtrls[1]);
				child1.Panel2.Controls.Add(child2);
				child2.Dock = DockStyle.Fill;
				child2.SplitterDistance = pos;
				child2.Panel1.Controls.Add(ListCtrls[2]);
				child2.Panel2.Controls.Add(ListCtrls[3]);
				ListCtrls[0].Dock = DockStyle.Fill;
				ListCtrls[1].Dock = DockStyle.Fill;
				ListCtrls[2].Dock = DockStyle.Fill;
				ListCtrls[3].Dock = DockStyle.Fill;
			}

			// Initialize runs only after every pane is parented and docked, so each pane sees its
			// final size.
			ListCtrls.ForEach(c => c.Initialize());
		}

		private ControlBase GetControlFileName()
		{
			try
			{
				// A null file name makes ToLower throw, and any exception here is swallowed, so an
				// unsupported extension, a missing name or a failing viewer constructor all give
				// no pane.
				var ext = Path.GetExtension(Data.FileName).ToLower();
				if(ext == ".pdf")
				{
					return new ControlViewPDF(this);
				}
				else if(
					ext == ".png" ||
					ext == ".jpg" ||
					ext == ".jpeg" ||
					ext == ".bmp"
					)
				{

					return new ControlViewImage(this);
				}
			}
			catch { }
			return null;
		}

		private ControlBase GetControlEditList()
		{
			try { return new ControlEditList(this); }
			catch { }
			return null;
		}

		private ControlBase GetControlEditHashtable()
		{
			try { return new ControlEditHashtable(this); }
			catch { }
			return null;
		}

		private ControlBase GetControlEditTable()
		{
			try { return new ControlEditTable(this); }
			catch { }
			return null;
		}

		#endregion Controls
	}

}
