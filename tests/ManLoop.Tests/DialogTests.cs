/*
 * Drives the ManLoop dialog as a host would: Run calls ClassManLoop.Processed with serialized
 * sections, and a Windows Forms timer polls on the same thread until the dialog has built its
 * buttons, then runs the test's drive action on it. Each test reaches controls by name
 * (panel_buttons, panel_controls, maindata, maintool and its items) and then checks the returned
 * button name and the deserialized sections. The settings file next to the test assembly is
 * shared, so the tests that depend on it reset it first.
 */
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
        /// The folder of the test assembly; the settings file and two-pages.pdf are looked up
        /// relative to it.
        /// </summary>
        private static readonly string Folder = Path.GetDirectoryName(typeof(DialogTests).Assembly.Location);

        /// <summary>
        /// The layout test overwrites this file with only a [Main] section, and the window-place
        /// test deletes it, so that neither starts from a window place that some other run has
        /// saved.
        /// </summary>
        private static readonly string Ini = Path.Combine(Folder, "Setting", "ManLoop.ini");

        /// <summary>
        /// Calls Processed as the host does; once the dialog shows its buttons, drive works it
        /// and must end by pressing a button or closing the window.
        /// </summary>
        private static ClassManLoop.ResultData Run(Action<FormManLoop> drive, string file = null, object list = null,
            object hashtable = null, object table = null, string buttons = null)
        {
            // An exception thrown by drive inside the Tick handler would surface in the dialog's
            // message loop, not in the test. So it is stored here, the form is closed so that
            // Processed can return, and it is rethrown wrapped once Processed has returned.
            Exception failure = null;
            // The timer has to be started before Processed, because Processed returns only after
            // the dialog closes; its Tick runs while the dialog pumps messages.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<FormManLoop>().FirstOrDefault();
                // Until the form exists and its button panel has children, the tick returns and
                // polls again 50 ms later.
                if (form == null || ButtonPanel(form).Controls.Count == 0)
                    return;
                // The timer is stopped before drive runs, so drive runs once even though its
                // clicks and input boxes keep pumping messages.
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

        /// <summary>
        /// A section that is not given stays null, so Processed receives no section rather than an
        /// empty serialized one.
        /// </summary>
        private static string Serialize(object value) => value == null ? null : BinarySerializer.Serialize(value);

        /// <summary>
        /// Find with searchAll set to true searches nested controls; indexing [0] throws if the
        /// panel is absent.
        /// </summary>
        private static Control ButtonPanel(Form form) => form.Controls.Find("panel_buttons", true)[0];

        /// <summary>
        /// Single throws unless exactly one button carries that text.
        /// </summary>
        private static Button Button(Form form, string text) => ButtonPanel(form).Controls.OfType<Button>().Single(b => b.Text == text);

        /// <summary>
        /// Panes are found by a control name equal to their type name; SingleOrDefault gives null
        /// when the dialog added no such pane.
        /// </summary>
        private static T Pane<T>(Form form) where T : Control => (T)form.Controls.Find(typeof(T).Name, true).SingleOrDefault();

        private static DataGridView Grid(Control pane) => (DataGridView)pane.Controls.Find("maindata", true)[0];

        private static void Tool(Control pane, string name) => ((ToolStrip)pane.Controls.Find("maintool", true)[0]).Items[name].PerformClick();

        /// <summary>
        /// The selection is cleared first so that only column 0 of the given row is selected, since
        /// the delete tools act on the selection.
        /// </summary>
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
            // No table was passed, so no table section comes back.
            Assert.Null(result.Table);

            // A section made of other types is left out, not built.
            Assert.Null(Run(f => f.Close(), list: new List<Uri> { new Uri("http://localhost/") }).List);
        }

        [Fact]
        public void ButtonsStandRightInOrderAndEnterEscapeAndClosingPressTheEnds()
        {
            List<string> shown = null;
            var enter = Run(f =>
            {
                // Sorting by Left makes shown the left-to-right order on screen.
                var buttons = ButtonPanel(f).Controls.OfType<Button>().OrderBy(b => b.Left).ToList();
                shown = buttons.Select(b => b.Text).ToList();
                // The rightmost button must end within 20 pixels of the panel's right edge.
                Assert.True(buttons.Last().Right > ButtonPanel(f).ClientSize.Width - 20);
                ((Button)f.AcceptButton).PerformClick();
            }, buttons: "One/Two/Three");
            Assert.Equal(new[] { "One", "Two", "Three" }, shown);
            // The accept button (Enter) is the first button, while the cancel button (Escape) and
            // closing the window both give the last one.
            Assert.Equal("One", enter.OutButtonName);

            Assert.Equal("Three", Run(f => ((Button)f.CancelButton).PerformClick(), buttons: "One/Two/Three").OutButtonName);
            Assert.Equal("Three", Run(f => f.Close(), buttons: "One/Two/Three").OutButtonName);
            // Without a buttons argument, closing gives "Cancel" and the accept button gives "OK".
            Assert.Equal("Cancel", Run(f => f.Close()).OutButtonName);
            Assert.Equal("OK", Run(f => ((Button)f.AcceptButton).PerformClick()).OutButtonName);
        }

        [Fact]
        public void ImagePaneShowsTheImageAtItsPixelSizeInAScrollingPanel()
        {
            var file = Path.Combine(Path.GetTempPath(), "manloop-test.png");
            using (var image = new Bitmap(900, 700))
                image.Save(file);
            Size shown = Size.Empty;
            bool scrolls = false;
            Run(f =>
            {
                var box = Pane<ControlViewImage>(f).Controls.Find("pictureBox", true)[0];
                shown = box.Size;
                // The cast requires the picture box to sit directly in a Panel, which must show a
                // vertical scroll bar for a 900×700 image.
                scrolls = ((Panel)box.Parent).VerticalScroll.Visible;
                f.Close();
            }, file: file);
            Assert.Equal(new Size(900, 700), shown);
            Assert.True(scrolls);

            // The content stays PNG and only the name changes, so the empty panel_controls shows
            // that a .gif name gets no pane.
            File.Move(file, Path.ChangeExtension(file, ".gif"));
            int panes = -1;
            Run(f => { panes = f.Controls.Find("panel_controls", true)[0].Controls.Count; f.Close(); },
                file: Path.ChangeExtension(file, ".gif"));
            File.Delete(Path.ChangeExtension(file, ".gif"));
            Assert.Equal(0, panes);
        }

        [Fact]
        public void ListPaneEditsAddsAndDeletesLines()
        {
            int selected = -1;
            var result = Run(f =>
            {
                var pane = Pane<ControlEditList>(f);
                var grid = Grid(pane);
                grid[0, 1].Value = "B";
                Tool(pane, "maintool_addline");
                // The new line is selected at index 3, after the three given lines.
                selected = grid.SelectedCells[0].RowIndex;
                Select(grid, 0);
                Tool(pane, "maintool_deleteline");
                Button(f, "OK").PerformClick();
            }, list: new List<string> { "a", "b", "c" });
            Assert.Equal(3, selected);
            // Trace: a,b,c becomes a,B,c after the edit, then a,B,c,"" after the add, then B,c,""
            // once row 0 is deleted.
            Assert.Equal(new[] { "B", "c", "" }, Result<List<string>>(result.List));
        }

        [Fact]
        public void KeyValuePaneSortsEditsAddsAndDeletesKeys()
        {
            List<string> keys = null;
            var result = Run(f =>
            {
                var pane = Pane<ControlEditHashtable>(f);
                var grid = Grid(pane);
                // Given as c,a,b, the keys show in the grid sorted as a,b,c.
                keys = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToList();
                grid[1, 0].Value = "one";
                // The answer is armed before each add, because the add tool blocks in the input
                // box's modal loop and only this timer can answer it.
                AnswerInputBox("");
                Tool(pane, "maintool_addline");
                AnswerInputBox("d");
                Tool(pane, "maintool_addline");
                AnswerInputBox("a");
                Tool(pane, "maintool_addline");
                // Rows are now a,b,c,d: the empty key added nothing and the duplicate "a" added
                // nothing, so row 1 is b.
                Select(grid, 1);
                Tool(pane, "maintool_deleteline");
                Button(f, "OK").PerformClick();
            }, hashtable: new Hashtable { ["c"] = "3", ["a"] = "1", ["b"] = "2" });
            Assert.Equal(new[] { "a", "b", "c" }, keys);
            var hashtable = Result<Hashtable>(result.Hashtable);
            Assert.Equal(new[] { "a", "c", "d" }, hashtable.Keys.Cast<string>().OrderBy(k => k));
            // The duplicate "a" did not overwrite the edited value with an empty one.
            Assert.Equal("one", hashtable["a"]);
            Assert.Equal("", hashtable["d"]);
        }

        /// <summary>Types the answer into the next input box and presses its OK button.</summary>
        private static void AnswerInputBox(string answer)
        {
            // Each call arms its own timer, which disposes itself on its first hit so that it
            // answers only one box.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The input box is taken to be the first open form that is not the ManLoop dialog.
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is FormManLoop));
                if (box == null)
                    return;
                timer.Dispose();
                // The text box must sit directly on the box and be its only one.
                box.Controls.OfType<TextBox>().Single().Text = answer;
                ((Button)box.AcceptButton).PerformClick();
            };
            timer.Start();
        }

        [Fact]
        public void TablePaneHeadsColumnsAndEditsAddsAndDeletesRows()
        {
            var table = new DataTable("Orders");
            // Headers show a column's Caption, not its name, so "Item" appears as "Article".
            table.Columns.Add("Item").Caption = "Article";
            table.Columns.Add("Qty");
            table.Rows.Add("apple", "3");
            table.Rows.Add("pear", "5");
            List<string> headers = null;
            var result = Run(f =>
            {
                var pane = Pane<ControlEditTable>(f);
                var grid = Grid(pane);
                headers = grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToList();
                grid[1, 1].Value = "7";
                Tool(pane, "maintool_addrow");
                Select(grid, 0);
                Tool(pane, "maintool_deleterow");
                Button(f, "OK").PerformClick();
            }, table: table);
            Assert.Equal(new[] { "Article", "Qty" }, headers);
            var rows = Result<DataTable>(result.Table).Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)).ToList();
            // Trace: apple,3 and pear,5 become pear,7 after the edit; the added row is empty;
            // deleting row 0 leaves pear,7 and a row of two empty cells, joined as ",".
            Assert.Equal(new[] { "pear,7", "," }, rows);
        }

        [Fact]
        public void LayoutPutsPanesSideBySideInEqualShares()
        {
            // A settings file holding only [Main] holds no saved window place, so the dialog opens
            // at its default width.
            File.WriteAllText(Ini, "[Main]\n");
            var file = Path.Combine(Path.GetTempPath(), "manloop-layout.bmp");
            using (var image = new Bitmap(10, 10))
                image.Save(file);
            List<Type> order = null;
            List<int> widths = null;
            int formWidth = 0;
            Run(f =>
            {
                var panes = new Control[] { Pane<ControlViewImage>(f), Pane<ControlEditList>(f), Pane<ControlEditHashtable>(f), Pane<ControlEditTable>(f) };
                // Panes are ordered by their X offset within the form, whatever their nesting.
                order = panes.OrderBy(p => f.PointToClient(p.PointToScreen(Point.Empty)).X).Select(p => p.GetType()).ToList();
                widths = panes.Select(p => p.Width).ToList();
                formWidth = f.Width;
                f.Close();
            }, file: file, list: new List<string>(), hashtable: new Hashtable(), table: new DataTable("T"));
            File.Delete(file);
            Assert.Equal(new[] { typeof(ControlViewImage), typeof(ControlEditList), typeof(ControlEditHashtable), typeof(ControlEditTable) }, order);
            // The widths may differ by at most 4 pixels.
            Assert.True(widths.Max() - widths.Min() <= 4, string.Join(",", widths));
            // With four panes the form is 1640 pixels wide, that is 410 per pane.
            Assert.Equal(4 * 410, formWidth);

            Control single = null;
            Run(f => { single = f.Controls.Find("panel_controls", true)[0].Controls[0]; f.Close(); }, list: new List<string>());
            Assert.IsType<ControlEditList>(single);
            // A single pane is not split and fills panel_controls.
            Assert.Equal(DockStyle.Fill, single.Dock);
        }

        [Fact]
        public void WindowPlaceIsSavedOnClosingAndUsedOnTheNextOpening()
        {
            // With no settings file, the first run starts from defaults and writes the place on
            // closing.
            File.Delete(Ini);
            Run(f => { f.Location = new Point(120, 80); f.Size = new Size(1700, 600); f.Close(); });
            var saved = File.ReadAllText(Ini);
            // Points and sizes are saved as "X,Y" in the invariant culture, and booleans as
            // "False" or "True".
            Assert.Contains("Form_FormManLoop_Location = 120,80", saved);
            Assert.Contains("Form_FormManLoop_Size = 1700,600", saved);
            Assert.Contains("Form_FormManLoop_Maximized = False", saved);
            Rectangle bounds = Rectangle.Empty;
            // The second run must open at exactly the saved place and size.
            Run(f => { bounds = f.Bounds; f.Close(); });
            Assert.Equal(new Rectangle(120, 80, 1700, 600), bounds);
        }

        [Fact]
        public void PdfPaneShowsEveryPageRenderedOneBelowTheOther()
        {
            List<PictureBox> pages = null;
            List<Bitmap> images = null;
            Run(f =>
            {
                // Pages are the picture boxes inside cPDFViewer, sorted top to bottom.
                pages = Pane<ControlViewPDF>(f).Controls.Find("cPDFViewer", true)[0].Controls.OfType<PictureBox>().OrderBy(p => p.Top).ToList();
                images = pages.Select(p => new Bitmap(p.Image)).ToList();
                f.Close();
            }, file: Path.Combine(Folder, "two-pages.pdf"), list: new List<string>());
            Assert.Equal(2, pages.Count);
            // The second page must start at or below the first page's bottom edge, so the two
            // don't overlap.
            Assert.True(pages[1].Top >= pages[0].Bottom);
            foreach (var page in images)
                Assert.Contains(Enumerable.Range(0, page.Width * page.Height), i => page.GetPixel(i % page.Width, i / page.Width).GetBrightness() < 0.5);
        }
    }
}
