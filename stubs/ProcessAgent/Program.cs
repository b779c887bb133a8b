// Plain stand-in for the host automation agent, ProcessAgent.exe, which can't be had.
// It does the host's part only: it serializes the inputs given on its command line, calls
// ClassManLoop.Processed as the host does, and prints the pressed button and each returned section.
//
// ProcessAgent.exe [--file PATH] [--list ITEM ...] [--hashtable KEY=VALUE ...]
//                  [--table HEADER,HEADER ROW,ROW ...] [--buttons A/B/C]
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ManLoop;

namespace ProcessAgent
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            var sections = new Dictionary<string, List<string>>();
            List<string> current = null;
            foreach (var arg in args)
            {
                if (arg.StartsWith("--"))
                    sections[arg.Substring(2)] = current = new List<string>();
                else if (current != null)
                    current.Add(arg);
                else
                {
                    Console.Error.WriteLine("Unexpected argument: " + arg);
                    return 2;
                }
            }

            string fileName = null, binList = null, binHashtable = null, binTable = null, buttons = null;
            if (sections.TryGetValue("file", out var file))
                fileName = file.FirstOrDefault();
            if (sections.TryGetValue("list", out var list))
                binList = BinarySerializer.Serialize(list);
            if (sections.TryGetValue("hashtable", out var pairs))
            {
                var hashtable = new Hashtable();
                foreach (var pair in pairs)
                {
                    var parts = pair.Split(new[] { '=' }, 2);
                    hashtable[parts[0]] = parts.Length > 1 ? parts[1] : "";
                }
                binHashtable = BinarySerializer.Serialize(hashtable);
            }
            if (sections.TryGetValue("table", out var rows) && rows.Count > 0)
            {
                var table = new DataTable("Table");
                foreach (var header in rows[0].Split(','))
                    table.Columns.Add(header);
                foreach (var row in rows.Skip(1))
                    table.Rows.Add(row.Split(','));
                binTable = BinarySerializer.Serialize(table);
            }
            if (sections.TryGetValue("buttons", out var labels))
                buttons = labels.FirstOrDefault();

            var result = new ClassManLoop().Processed(fileName, binList, binHashtable, binTable, buttons);
            if (result == null)
            {
                Console.Error.WriteLine("ManLoop returned no result.");
                return 1;
            }

            Console.WriteLine("Button: " + result.OutButtonName);
            if (result.IsList)
                foreach (var item in (List<string>)BinarySerializer.Deserialize(result.List))
                    Console.WriteLine("List: " + item);
            if (result.IsHashtable)
                foreach (DictionaryEntry entry in (Hashtable)BinarySerializer.Deserialize(result.Hashtable))
                    Console.WriteLine("Hashtable: " + entry.Key + "=" + entry.Value);
            if (result.IsTable)
            {
                var table = (DataTable)BinarySerializer.Deserialize(result.Table);
                Console.WriteLine("Table: " + string.Join(",", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                foreach (DataRow row in table.Rows)
                    Console.WriteLine("Table: " + string.Join(",", row.ItemArray));
            }
            return 0;
        }
    }
}
