namespace ManLoop
{
	partial class FormManLoop
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormManLoop));
			this.timer_initialize = new System.Windows.Forms.Timer(this.components);
			this.maintable = new System.Windows.Forms.TableLayoutPanel();
			this.panel_controls = new System.Windows.Forms.Panel();
			this.panel_buttons = new System.Windows.Forms.Panel();
			this.maintable.SuspendLayout();
			this.SuspendLayout();
			// 
			// timer_initialize
			// 
			this.timer_initialize.Tick += new System.EventHandler(this.timer_initialize_Tick);
			// 
			// maintable
			// 
			resources.ApplyResources(this.maintable, "maintable");
			this.maintable.ColumnCount = 1;
			this.maintable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.maintable.Controls.Add(this.panel_controls, 0, 0);
			this.maintable.Controls.Add(this.panel_buttons, 0, 1);
			this.maintable.Name = "maintable";
			this.maintable.RowCount = 2;
			this.maintable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.maintable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
			// 
			// panel_controls
			// 
			resources.ApplyResources(this.panel_controls, "panel_controls");
			this.panel_controls.Name = "panel_controls";
			// 
			// panel_buttons
			// 
			resources.ApplyResources(this.panel_buttons, "panel_buttons");
			this.panel_buttons.Name = "panel_buttons";
			// 
			// FormManLoop
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.maintable);
			this.Name = "FormManLoop";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FormManLoop_Load);
			this.maintable.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Timer timer_initialize;
		private System.Windows.Forms.TableLayoutPanel maintable;
		private System.Windows.Forms.Panel panel_controls;
		private System.Windows.Forms.Panel panel_buttons;
	}
}
