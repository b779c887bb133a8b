using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ManLoop;
using Xunit;

// Mono's Windows Forms wants one UI thread at a time: the dialogs open one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ManLoop.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Calls Processed as the host does; once the dialog shows its buttons, drive works it
        /// and must end by pressing a button or closing the window.
        /// </summary>
        private static ClassManLoop.ResultData Run(Action<FormManLoop> drive, string file = null, object list = null,
            object hashtable = null, object table = null, string buttons = null)
        {
            Exception failure = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<FormManLoop>().FirstOrDefault();
                if (form == null || ButtonPanel(form).Controls.Count == 0)
                    return;
                timer.Stop();
                try { drive(form); }
                catch (Exception ex) { failure = ex; form.Close(); }
            };
            timer.Start();
            var result = new ClassManLoop().Processed(file, Serialize(list), Serialize(hashtable), Serialize(table), buttons);
            timer.Dispose();
            if (failure != null)
                throw new Exception("The dialog's driver failed", failure);
            return result;
        }

        private static string Serialize(object value) => value == null ? null : BinarySerializer.Serialize(value);

        private static Control ButtonPanel(Form form) => form.Controls.Find("panel_buttons", true)[0];

        private static Button Button(Form form, string text) => ButtonPanel(form).Controls.OfType<Button>().Single(b => b.Text == text);

        private static T Pane<T>(Form form) where T : Control => (T)form.Controls.Find(typeof(T).Name, true).SingleOrDefault();

        private static DataGridView Grid(Control pane) => (DataGridView)pane.Controls.Find("maindata", true)[0];

        private static void Tool(Control pane, string name) => ((ToolStrip)pane.Controls.Find("maintool", true)[0]).Items[name].PerformClick();

        private static void Select(DataGridView grid, int row)
        {
            grid.ClearSelection();
            grid[0, row].Selected = true;
        }

        private static T Result<T>(string section) => (T)BinarySerializer.Deserialize(section);

        [Fact]
        public void RoundTripReturnsThePressedButtonAndOnlyTheGivenSections()
        {
            var result = Run(f => Button(f, "Approve").PerformClick(),
                list: new List<string> { "a", "b" }, hashtable: new Hashtable { ["k"] = "v" }, buttons: "Approve/Reject");

            Assert.Equal("Approve", result.OutButtonName);
            Assert.Equal(new[] { "a", "b" }, Result<List<string>>(result.List));
            Assert.Equal("v", Result<Hashtable>(result.Hashtable)["k"]);
            Assert.Null(result.Table);
        }
    }
}
