// Stand-in for the INI reader of the maker's PDFViewer library, which can't be had.
// It hands the work on to the ini-parser-netstandard package.
using System.Text;

namespace PDFViewer.IniParser.Model
{
    public class IniData : global::IniParser.Model.IniData
    {
        public IniData()
        {
        }

        public IniData(global::IniParser.Model.IniData data) : base(data)
        {
        }
    }
}

namespace PDFViewer.IniParser
{
    public class FileIniDataParser
    {
        private readonly global::IniParser.FileIniDataParser Parser = new global::IniParser.FileIniDataParser();

        public Model.IniData ReadFile(string filePath, Encoding fileEncoding)
        {
            return new Model.IniData(Parser.ReadFile(filePath, fileEncoding));
        }

        public void SaveFile(string filePath, Model.IniData data, Encoding fileEncoding)
        {
            Parser.WriteFile(filePath, data, fileEncoding);
        }
    }
}
