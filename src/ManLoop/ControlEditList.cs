/*
 * Edits Base.Data.List as a one-column grid with one row per string. The rows are never sorted, so
 * grid row n is always list item n. FillData rebuilds the rows from the list on Initialize and
 * after each add or delete. It unhooks CellValueChanged while it fills, so that only user edits
 * reach the list. An edit replaces the list entry at the same index. Adding appends an empty
 * string and selects it. Deleting removes the selected row's entry and reselects the same index if
 * it still exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ManLoop
{
    public class ControlEditList :ControlBase
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView maindata;
        private System.Windows.Forms.ToolStrip maintool;
        private System.Windows.Forms.ToolStripButton maintool_addline;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton maintool_deleteline;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;

        /// <summary>
        /// The owning form, whose Data.List this control reads and writes.
        /// </summary>
        private FormManLoop Base = null;
        public ControlEditList()
        {
            InitializeComponent();
        }

        /// <param name="formManLoop"></param>
        public ControlEditList(FormManLoop formManLoop)
        {
            Base = formManLoop;
            InitializeComponent();
        }

        /// <summary> Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Initialize this Control.</summary>
        public override void Initialize()
        {
            FillData();
        }

        /// <summary>Fill in data.</summary>
        private void FillData()
        {
            // Mono raises CellValueChanged for the values that Rows.Add puts in; filling is no edit.
            maindata.CellValueChanged -= maindata_CellValueChanged;
            // Any exception while filling is swallowed. The handler is reattached below
            // regardless.
            try
            {
                maindata.Rows.Clear();
                foreach (string line in Base.Data.List)
                {
                    var row = new object[maindata.ColumnCount];
                    row[0] = line;
                    maindata.Rows.Add(row);
                }
                maindata.AutoResizeCells();
            }
            catch { }
            maindata.CellValueChanged += maindata_CellValueChanged;
        }

        private void maindata_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            if (e.ColumnIndex == 0)
            {
                // The row index doubles as the list index. A null cell value is stored as "".
                Base.Data.List[e.RowIndex] = string.Format("{0}", maindata[0, e.RowIndex].Value);
                maindata.AutoResizeCells();
            }
        }

        private void maindata_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void maintool_addline_Click(object sender, EventArgs e)
        {
            // The empty entry goes at the end, so after the refill it is the last grid row.
            Base.Data.List.Add("");
            FillData();
            Application.DoEvents();
            maindata.ClearSelection();
            // RowCount - 1 is the new row. For example, a list of 4 becomes 5 and row 4 is
            // selected.
            maindata[0, maindata.RowCount - 1].Selected = true;
        }

        private void maintool_deleteline_Click(object sender, EventArgs e)
        {
            if (maindata.SelectedCells.Count == 0)
                return;
            var n = maindata.SelectedCells[0].RowIndex;
            // Removing by grid index is valid because the rows follow list order.
            Base.Data.List.RemoveAt(n);
            FillData();
            Application.DoEvents();
            // Deleting the last row leaves n past the end, so nothing is reselected.
            if (n < maindata.RowCount)
            {
                maindata.ClearSelection();
                maindata[0, n].Selected = true;
            }
        }

        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlEditList));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.maindata = new System.Windows.Forms.DataGridView();
            this.maintool = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.maintool_addline = new System.Windows.Forms.ToolStripButton();
            this.maintool_deleteline = new System.Windows.Forms.ToolStripButton();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maindata)).BeginInit();
            this.maintool.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.maindata);
            this.groupBox1.Controls.Add(this.maintool);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // maindata
            // 
            resources.ApplyResources(this.maindata, "maindata");
            this.maindata.AllowUserToAddRows = false;
            this.maindata.AllowUserToDeleteRows = false;
            this.maindata.AllowUserToResizeRows = false;
            this.maindata.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.maindata.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1});
            this.maindata.MultiSelect = false;
            this.maindata.Name = "maindata";
            this.maindata.RowHeadersVisible = false;
            this.maindata.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.maindata.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.maindata.ShowCellErrors = false;
            this.maindata.ShowCellToolTips = false;
            this.maindata.ShowEditingIcon = false;
            this.maindata.ShowRowErrors = false;
            this.maindata.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.maindata_CellValueChanged);
            this.maindata.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.maindata_DataError);
            // 
            // maintool
            // 
            resources.ApplyResources(this.maintool, "maintool");
            this.maintool.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.maintool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.maintool_addline,
            this.toolStripSeparator1,
            this.maintool_deleteline});
            this.maintool.Name = "maintool";
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // maintool_addline
            // 
            resources.ApplyResources(this.maintool_addline, "maintool_addline");
            this.maintool_addline.Image = global::ManLoop.Properties.Resources.ListAddBelow;
            this.maintool_addline.Name = "maintool_addline";
            this.maintool_addline.Click += new System.EventHandler(this.maintool_addline_Click);
            // 
            // maintool_deleteline
            // 
            resources.ApplyResources(this.maintool_deleteline, "maintool_deleteline");
            this.maintool_deleteline.Image = global::ManLoop.Properties.Resources.ListDelete;
            this.maintool_deleteline.Name = "maintool_deleteline";
            this.maintool_deleteline.Click += new System.EventHandler(this.maintool_deleteline_Click);
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ControlEditList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ControlEditList";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maindata)).EndInit();
            this.maintool.ResumeLayout(false);
            this.maintool.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
