/*
 * Shows the key/value pairs of Base.Data.Hashtable in a two-column grid and writes the user's
 * edits back into it. FillData rebuilds every row from the hashtable and sorts the rows by key.
 * Initialize calls it, and so does each add or delete. The key column (Column2, added first) is
 * read-only, so only values are edited in place. Because the rows are sorted, a grid row index is
 * not a hashtable position, so edits and deletes find the entry by the key text shown in the row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ManLoop
{
    public class ControlEditHashtable :ControlBase
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView maindata;
        private System.Windows.Forms.ToolStrip maintool;
        private System.Windows.Forms.ToolStripButton maintool_addline;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton maintool_deleteline;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;

        /// <summary>
        /// The owning form, whose Data.Hashtable this control reads and writes. Only the
        /// constructor that takes the form sets it.
        /// </summary>
        private FormManLoop Base = null;
        public ControlEditHashtable()
        {
            InitializeComponent();
        }

        /// <param name="formManLoop"></param>
        public ControlEditHashtable(FormManLoop formManLoop)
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
            // Any exception while filling is swallowed. The handler is reattached after the catch
            // either way.
            try
            {
                maindata.Rows.Clear();
                foreach(System.Collections.DictionaryEntry entry in Base.Data.Hashtable)
                {
                    var row = new object[maindata.ColumnCount];
                    row[0] = entry.Key;
                    row[1] = entry.Value;
                    maindata.Rows.Add(row);
                }
                // Hashtable enumeration order is not defined, so the rows are sorted ascending by
                // key. For example, keys "b" and "a" show as "a", then "b".
                maindata.Sort(maindata.Columns[0], ListSortDirection.Ascending);
                maindata.AutoResizeCells();
            }
            catch { }
            maindata.CellValueChanged += maindata_CellValueChanged;
        }

        private void maindata_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void maindata_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report a row index of -1.
            if (e.RowIndex < 0)
                return;
            if (e.ColumnIndex == 1)
            {
                // The key comes from the same grid row. Formatting turns a null cell value into
                // "".
                var key = string.Format("{0}", maindata[0, e.RowIndex].Value);
                // The indexer overwrites the value of the existing key. A null cell is stored as
                // "".
                Base.Data.Hashtable[key] = string.Format("{0}", maindata[1, e.RowIndex].Value);
                maindata.AutoResizeCells();
            }
        }

        private void maintool_addline_Click(object sender, EventArgs e)
        {
            // InputBox returns an empty string when the user cancels.
            var key = Microsoft.VisualBasic.Interaction.InputBox("Enter Key", "Sherpa RPA");
            // An empty key cancels the add, and so does a key that is there already.
            if(key.Length==0 || Base.Data.Hashtable.ContainsKey(key))
                return;
            // The new key starts with an empty value. FillData then places it at its sorted
            // position.
            Base.Data.Hashtable.Add(key,"");
            FillData();
        }

        private void maintool_deleteline_Click(object sender, EventArgs e)
        {
            if (maindata.SelectedCells.Count == 0)
                return;
            var n = maindata.SelectedCells[0].RowIndex;
            // The key is read from the grid row because the row index is not a hashtable position.
            var key = string.Format("{0}", maindata[0, n].Value);
            Base.Data.Hashtable.Remove(key);
            FillData();
            Application.DoEvents();
            // If the last row was deleted, n equals RowCount and nothing is reselected. For
            // example, deleting row 2 of 3 leaves RowCount 2. Otherwise the row that moved up into
            // index n is selected.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlEditHashtable));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.maindata = new System.Windows.Forms.DataGridView();
            this.maintool = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.maintool_addline = new System.Windows.Forms.ToolStripButton();
            this.maintool_deleteline = new System.Windows.Forms.ToolStripButton();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.Column2,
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
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ControlEditHashtable
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ControlEditHashtable";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maindata)).EndInit();
            this.maintool.ResumeLayout(false);
            this.maintool.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
