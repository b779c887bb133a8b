// Stand-in for the maker's PDF control, which can't be had. It hands the rendering on to
// pdftoppm from poppler-utils and shows the pages one below the other in a scrollable view.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PDFViewer
{
    public class ControlPDFViewer : UserControl
    {
        private const int PageGap = 8;

        private string Renderer = "pdftoppm";

        public ControlPDFViewer()
        {
            AutoScroll = true;
        }

        /// <summary>Takes the folder that holds pdftoppm; an empty string means the one on the PATH.</summary>
        public void Initialize(string rendererFolder)
        {
            Renderer = rendererFolder.Length == 0 ? "pdftoppm" : Path.Combine(rendererFolder, "pdftoppm");
        }

        /// <summary>Shows every page of the file; throws with the renderer's message when it fails.</summary>
        public void LoadPDF(string fileName)
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                var start = new ProcessStartInfo(Renderer, "-png -r 96 \"" + fileName + "\" \"" + Path.Combine(folder, "page") + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardError = true,
                    CreateNoWindow = true,
                };
                using (var process = Process.Start(start))
                {
                    var error = process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                        throw new InvalidOperationException(error.Trim());
                }

                Controls.Clear();
                var top = AutoScrollPosition.Y;
                foreach (var page in Directory.GetFiles(folder, "*.png").OrderBy(p => p, StringComparer.Ordinal))
                {
                    Bitmap image;
                    using (var file = Image.FromFile(page))
                        image = new Bitmap(file);
                    Controls.Add(new PictureBox { Image = image, Size = image.Size, Location = new Point(AutoScrollPosition.X, top) });
                    top += image.Height + PageGap;
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
