// Stand-in for the maker's PDF control, which can't be had.
using System.Windows.Forms;

namespace PDFViewer
{
    public class ControlPDFViewer : UserControl
    {
        public void Initialize(string rendererFolder)
        {
        }

        public void LoadPDF(string fileName)
        {
        }
    }
}
