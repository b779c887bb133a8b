/*
 * Shows Base.Data.Table, a DataTable, in a grid whose columns are rebuilt from the table on every
 * fill. FillData clears the rows and columns and adds one non-sortable text column per table
 * column. It then copies each table row in as strings, with CellValueChanged detached so the
 * copying is not written back. Grid row and column indexes match the table's. An edit therefore
 * writes the cell text to the same table cell. Adding appends a row of empty strings and selects
 * it, and deleting removes the table row at the selected index.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ManLoop
{
    public class ControlEditTable: ControlBase
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView maindata;
        private System.Windows.Forms.ToolStrip maintool;
        private System.Windows.Forms.ToolStripButton maintool_addrow;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton maintool_deleterow;

        /// <summary>
        /// The owning form, whose Data.Table this control reads and writes.
        /// </summary>
        private FormManLoop Base = null;
        public ControlEditTable()
        {
            InitializeComponent();
        }

        /// <param name="formManLoop"></param>
        public ControlEditTable(FormManLoop formManLoop)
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
            try
            {
                maindata.Rows.Clear();
                // The columns are cleared as well as the rows. A change in the table's column set
                // therefore appears on the next fill.
                maindata.Columns.Clear();
                for (var n = 0; n < Base.Data.Table.Columns.Count; n++)
                {
                    var column = Base.Data.Table.Columns[n];
                    var gridColumn = new DataGridViewTextBoxColumn();
                    gridColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                    gridColumn.HeaderText = column.GetCaption();
                    maindata.Columns.Add(gridColumn);
                }
                foreach (System.Data.DataRow r in Base.Data.Table.Rows)
                {
                    var row = new object[maindata.ColumnCount];
                    for(var n = 0; n < Base.Data.Table.Columns.Count; n++)
                    {
                        // Each value is shown as text. DBNull formats as an empty string.
                        row[n] = string.Format("{0}", r.ItemArray[n]);
                    }
                    maindata.Rows.Add(row);
                }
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
            if (e.RowIndex < 0)
                return;
            // The grid is built in table order and never sorted, so e.RowIndex and e.ColumnIndex
            // address the same table cell. A null cell value is written as "".
            Base.Data.Table.Rows[e.RowIndex][e.ColumnIndex] = string.Format("{0}", maindata[e.ColumnIndex, e.RowIndex].Value);
            maindata.AutoResizeCells();
        }

        private void maintool_addrow_Click(object sender, EventArgs e)
        {
            // NewRow gives a detached row with the table's columns. Rows.Add below attaches it.
            var row=Base.Data.Table.NewRow();
            for(var n=0;n< Base.Data.Table.Columns.Count;n++)
            {
                // Every column is set to "" rather than left at its default.
                row[n] = "";
            }
            Base.Data.Table.Rows.Add(row);
            FillData();
            Application.DoEvents();
            maindata.ClearSelection();
            // The new row is last. For example, with 2 rows already, row index 2 is selected.
            maindata[0, maindata.RowCount-1].Selected = true;
        }

        private void maintool_deleterow_Click(object sender, EventArgs e)
        {
            if (maindata.SelectedCells.Count == 0)
                return;
            var n = maindata.SelectedCells[0].RowIndex;
            // RemoveAt removes the row from the table's collection by the grid's row index.
            Base.Data.Table.Rows.RemoveAt(n);
            FillData();
            Application.DoEvents();
            // If the last row was deleted, n equals RowCount and no cell is reselected.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlEditTable));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.maindata = new System.Windows.Forms.DataGridView();
            this.maintool = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.maintool_addrow = new System.Windows.Forms.ToolStripButton();
            this.maintool_deleterow = new System.Windows.Forms.ToolStripButton();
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
            this.maintool_addrow,
            this.toolStripSeparator1,
            this.maintool_deleterow});
            this.maintool.Name = "maintool";
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // maintool_addrow
            // 
            resources.ApplyResources(this.maintool_addrow, "maintool_addrow");
            this.maintool_addrow.Image = global::ManLoop.Properties.Resources.ListAddBelow;
            this.maintool_addrow.Name = "maintool_addrow";
            this.maintool_addrow.Click += new System.EventHandler(this.maintool_addrow_Click);
            // 
            // maintool_deleterow
            // 
            resources.ApplyResources(this.maintool_deleterow, "maintool_deleterow");
            this.maintool_deleterow.Image = global::ManLoop.Properties.Resources.ListDelete;
            this.maintool_deleterow.Name = "maintool_deleterow";
            this.maintool_deleterow.Click += new System.EventHandler(this.maintool_deleterow_Click);
            // 
            // ControlEditTable
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ControlEditTable";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maindata)).EndInit();
            this.maintool.ResumeLayout(false);
            this.maintool.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
