/*
 * Runs a dialog step: it decodes a file name, three Base64 BinaryFormatter payloads and a
 * slash-separated button list into an InputData, shows FormManLoop with it and returns the form's
 * ResultData. Settings are read from Setting\ManLoop.ini under the folder holding ProcessAgent.exe
 * and are shared through ClassManLoop.Setting. ClassFormPositionSaver keeps window size, location
 * and maximized state in the Main section and writes the file back when the form closes.
 * Deserialization goes through a binder limited to a fixed type list. Most failures are swallowed
 * and become defaults or null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace ManLoop
{
    public static class ClassExtensions
    {
        /// <summary>
        /// Sizes every column to fit its content, then fixes each column at that measured width so
        /// later edits or new rows do not resize it again; any exception is ignored.
        /// </summary>
        public static void AutoResizeCells(this DataGridView datagrid)
        {
            try {
                // Lets pending layout and paint messages run so the grid measures its current
                // content.
                Application.DoEvents();
                for (int i = 0; i < datagrid.Columns.Count; i++)
                    datagrid.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                Application.DoEvents();
                // Reads the width the AllCells pass produced before switching to None, then writes
                // it back so switching the mode keeps the measured size.
                for (int i = 0; i < datagrid.Columns.Count; i++) {
                    int width = datagrid.Columns[i].Width;
                    datagrid.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    datagrid.Columns[i].Width = width;
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Prefers a non-empty Caption and otherwise falls back to ColumnName, so a column with no
        /// caption still has a display label.
        /// </summary>
        public static string GetCaption(this DataColumn column)
        {
            try
            {
                if (column.Caption.Length > 0)
                {
                    return column.Caption;
                }

                return column.ColumnName;
            }
            catch
            {
                // Reached when column is null, for example.
                return "";
            }
        }
    }

    public class BinarySerializer
    {
        /// <summary>
        /// Decodes Base64 text and deserializes it through SectionBinder; bad Base64, a disallowed
        /// type or any other failure yields null rather than an exception.
        /// </summary>
        public static object Deserialize(string input)
        {
            object ret = null;
            try {
                using (var ms = new MemoryStream()) {
                    var buffer = Convert.FromBase64String(input);
                    ms.Write(buffer, 0, buffer.Length);
                    // The stream must be rewound after writing, or Deserialize would start reading
                    // at the end.
                    ms.Position = 0;
                    var bf = new BinaryFormatter();
                    bf.Binder = new SectionBinder();
                    ret = bf.Deserialize(ms);
                }
            }
            catch {
            }

            return ret;
        }

        /// <summary>
        /// Returns the Base64 form of the object's BinaryFormatter bytes, or an empty string if
        /// serialization fails (for example for a non-serializable type).
        /// </summary>
        public static string Serialize(object ObjectToSerialize)
        {
            string ret = "";
            try {
                using (var ms = new MemoryStream()) {
                    var bf = new BinaryFormatter();
                    bf.Serialize(ms, ObjectToSerialize);
                    ret = Convert.ToBase64String(ms.ToArray());
                }
            }
            catch {
            }

            return ret;
        }

        /// <summary>
        /// Binds only the types that the list, hashtable and table sections are made of. Any other
        /// type in the data stops the deserialization.
        /// </summary>
        private class SectionBinder : SerializationBinder
        {
            /// <summary>
            /// A type is matched on its full name together with its assembly's simple name, so
            /// version and public key token in the stream are ignored.
            /// </summary>
            private static readonly Type[] Allowed = { typeof(List<string>), typeof(ArrayList), typeof(Hashtable), typeof(DataTable), typeof(Version) };

            public override Type BindToType(string assemblyName, string typeName)
            {
                var assembly = new AssemblyName(assemblyName).Name;
                var type = Allowed.FirstOrDefault(t => t.FullName == typeName && t.Assembly.GetName().Name == assembly);
                if (type == null)
                    throw new SerializationException("Type not allowed: " + typeName);
                return type;
            }
        }
    }

    /// <summary>
    /// Keeps one form's size, location and maximized state in Setting["Main"] under keys built as
    /// Form_&lt;form name&gt;_&lt;Size|Location|Maximized&gt;.
    /// </summary>
    internal class ClassFormPositionSaver
    {
        private FormManLoop ThisForm = null;

        public ClassFormPositionSaver(FormManLoop form)
        {
            ThisForm = form;
            // Subscribing here means every close of the form saves its position, with no call
            // needed from the form.
            ThisForm.FormClosed += ThisForm_FormClosed;
        }

        public void ThisForm_Load()
        {
            Load();
        }

        private void ThisForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Save();
        }

        internal void Load()
        {
            // When maximized, the stored size and location are not applied.
            bool Maximized = GetBoolean("Form_" + ThisForm.Name + "_Maximized");
            if (Maximized)
            {
                ThisForm.WindowState = FormWindowState.Maximized;
            }
            else
            {
                Size FormSize = GetSize("Form_" + ThisForm.Name + "_Size");
                // A missing or unreadable size comes back as Size.Empty, so the form keeps its
                // designer size.
                if (FormSize.IsEmpty)
                {
                    FormSize = ThisForm.Size;
                }

                ThisForm.Size = FormSize;
                Point FormLocation = GetPoint("Form_" + ThisForm.Name + "_Location");
                // A stored (0,0) equals Point.Empty and is treated as missing too. Example:
                // working area 1920x1040 and form 800x600 give (1920/2-400, 1040/2-300) = (560,
                // 220).
                if (FormLocation.IsEmpty || FormLocation.X < 0 || FormLocation.Y < 0)
                {
                    var p = new Point();
                    p.X = Screen.PrimaryScreen.WorkingArea.Width / 2 - ThisForm.Width / 2;
                    p.Y = Screen.PrimaryScreen.WorkingArea.Height / 2 - ThisForm.Height / 2;
                    // The centered point is written to the settings and then read back on the next
                    // line, so both paths take the location from Setting.
                    SetPoint("Form_" + ThisForm.Name + "_Location", p);
                }

                ThisForm.Location = GetPoint("Form_" + ThisForm.Name + "_Location");
            }
        }

        /// <summary>
        /// Stores the current location, size and maximized flag, then writes the whole settings
        /// file to disk.
        /// </summary>
        internal void Save()
        {
            SetPoint("Form_" + ThisForm.Name + "_Location", ThisForm.Location);
            SetSize("Form_" + ThisForm.Name + "_Size", ThisForm.Size);
            SetBoolean("Form_" + ThisForm.Name + "_Maximized", ThisForm.WindowState == FormWindowState.Maximized);
            ThisForm.ManLoop.SaveSetting();
        }

        /// <summary>
        /// Any missing section or key, or a failed conversion, lands in the catch and returns the
        /// default (false, Size.Empty, Point.Empty).
        /// </summary>
        private bool GetBoolean(string name)
        {
            try
            {
                return ClassSystem.ToBoolean(ThisForm.ManLoop.Setting["Main"][name]);
            }
            catch
            {
                return false;
            }
        }

        private Size GetSize(string name)
        {
            try
            {
                return ClassSystem.ToSize(ThisForm.ManLoop.Setting["Main"][name]);
            }
            catch
            {
                return Size.Empty;
            }
        }

        private Point GetPoint(string name)
        {
            try
            {
                return ClassSystem.ToPoint(ThisForm.ManLoop.Setting["Main"][name]);
            }
            catch
            {
                return Point.Empty;
            }
        }

        private void SetPoint(string name, Point value)
        {
            ThisForm.ManLoop.Setting["Main"][name] = ClassSystem.ToString(value);
        }

        private void SetSize(string name, Size value)
        {
            ThisForm.ManLoop.Setting["Main"][name] = ClassSystem.ToString(value);
        }

        private void SetBoolean(string name, bool value)
        {
            ThisForm.ManLoop.Setting["Main"][name] = ClassSystem.ToString(value);
        }
    }

    public class ClassManLoop
    {
        public CultureInfo CurrentCulture = null;
        /// <summary>
        /// Loaded once per Processed call and shared with the form and the position saver, which
        /// read and change it in memory.
        /// </summary>
        public PDFViewer.IniParser.Model.IniData Setting = null;

        /// <summary>
        /// Loads settings, builds the input, shows the form modally and returns the form's result;
        /// any failure outside the settings load returns null.
        /// </summary>
        public ResultData Processed(string FileName, string binInList, string binInHashtable, string binInTable, string CustomButtonsNames)
        {
            try {
                try {
                    string RootPath = GetRootPath();
                    string SettingFilePath = Path.Combine(RootPath, "Setting", "ManLoop.ini");
                    var IniParser = new PDFViewer.IniParser.FileIniDataParser();
                    Setting = IniParser.ReadFile(SettingFilePath, Encoding.UTF8);
                }
                catch {
                    // A missing or unreadable file starts with empty settings, so the dialog still
                    // opens.
                    Setting = new PDFViewer.IniParser.Model.IniData();
                }

                var Input = InputData.Parse(FileName, binInList, binInHashtable, binInTable, CustomButtonsNames);
                var Form = new FormManLoop();
                Form.ManLoop = this;
                Form.ShowDialog(Input);
                var Result = Form.ThisResultData;
                // The result is taken before Dispose so it does not depend on the form staying
                // alive.
                Form.Dispose();
                return Result;
            }
            catch {
                return null;
            }
        }

        internal void SaveSetting()
        {
            try {
                string RootPath = GetRootPath();
                string SettingFilePath = Path.Combine(RootPath, "Setting", "ManLoop.ini");
                var IniParser = new PDFViewer.IniParser.FileIniDataParser();
                IniParser.SaveFile(SettingFilePath, Setting, Encoding.UTF8);
            }
            catch {
            }
        }

        /// <summary>
        /// Looks up a localized string for CurrentCulture; when the resource is missing or lookup
        /// fails, the key itself is returned as the text.
        /// </summary>
        internal string lang(string name)
        {
            try {
                string text = Properties.Resources.ResourceManager.GetString(name, CurrentCulture);
                if (text == null)
                    return name;
                return text;
            }
            catch {
                return name;
            }
        }

        /// <summary>
        /// Walks from this assembly's folder up through its parents and returns the first one
        /// containing ProcessAgent.exe.
        /// </summary>
        internal string GetRootPath()
        {
            string Folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            while (Folder.Length > 0)
            {
                string FullPath = Path.Combine(Folder, "ProcessAgent.exe");
                if (File.Exists(FullPath))
                {
                    return Folder;
                }

                // At a drive root GetDirectoryName returns null, which becomes "" and ends the
                // loop; the returned "" makes Path.Combine build a path relative to the working
                // directory.
                Folder = Path.GetDirectoryName(Folder) ?? "";
            }

            return Folder;
        }

        public class InputData
        {
            public string FileName { get; set; } = null;
            public List<string> List { get; set; } = null;
            public Hashtable Hashtable { get; set; } = null;
            public DataTable Table { get; set; } = null;
            public string[] Buttons { get; set; } = new string[0];
            public bool IsFileName => FileName != null;
            public bool IsList => List != null;
            public bool IsHashtable => Hashtable != null;
            public bool IsTable => Table != null;

            /// <summary>
            /// Each part is decoded on its own, so one bad payload leaves only that property at its
            /// default while the others are still filled.
            /// </summary>
            internal static InputData Parse(string fileName, string binInList, string binInHashtable, string binInTable, string customButtonsNames)
            {
                var Ret = new InputData();
                try
                {
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        Ret.FileName = fileName;
                    }
                }
                catch
                {
                }

                try
                {
                    object v = BinarySerializer.Deserialize(binInList);
                    // Deserialize returns null on failure, so v.GetType() throws and List stays
                    // null; any type whose name contains "List", ArrayList included, is copied
                    // item by item as strings.
                    if (v.GetType().Name.Contains("List"))
                    {
                        Ret.List = new List<string>();
                        foreach (var s in (IEnumerable)v)
                        {
                            Ret.List.Add(string.Format("{0}", s));
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    // A null from Deserialize casts to a null Hashtable, and a wrong type throws
                    // and is ignored, leaving the property null.
                    Ret.Hashtable = (Hashtable)BinarySerializer.Deserialize(binInHashtable);
                }
                catch
                {
                }

                try
                {
                    Ret.Table = (DataTable)BinarySerializer.Deserialize(binInTable);
                }
                catch
                {
                }

                try
                {
                    // For example "Yes/No" gives { "Yes", "No" }; a null list throws and Buttons
                    // stays an empty array.
                    Ret.Buttons = customButtonsNames.Split('/');
                }
                catch
                {
                }

                return Ret;
            }

        }

        /// <summary>
        /// Each Is* flag only reports whether its string is non-null; OutButtonName starts empty.
        /// </summary>
        public class ResultData
        {
            public string List { get; set; } = null;
            public string Hashtable { get; set; } = null;
            public string Table { get; set; } = null;
            public string OutButtonName { get; set; } = "";
            public bool IsList => List != null;
            public bool IsHashtable => Hashtable != null;
            public bool IsTable => Table != null;
        }
    }
}
