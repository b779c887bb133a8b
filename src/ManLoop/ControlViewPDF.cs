/*
 * Hosts a ControlPDFViewer in a group box and has it show the file named by Base.Data.FileName.
 * Initialize calls the viewer's own Initialize with an empty string and then LoadPDF. Neither call
 * is wrapped in a try, so any exception from them reaches the caller of Initialize.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ManLoop
{
    public class ControlViewPDF: ControlBase
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private PDFViewer.ControlPDFViewer cPDFViewer;

        /// <summary>
        /// The owning form, which supplies the PDF file name.
        /// </summary>
        private FormManLoop Base = null;
        public ControlViewPDF()
        {
            InitializeComponent();
        }

        /// <param name="formManLoop"></param>
        public ControlViewPDF(FormManLoop formManLoop)
        {
            Base = formManLoop;
            InitializeComponent();
        }

        /// <summary> Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Initialize this Control.</summary>
        public override void Initialize()
        {
            // The viewer is initialized before LoadPDF on every Initialize of this control.
            cPDFViewer.Initialize("");
            cPDFViewer.LoadPDF(Base.Data.FileName);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlViewPDF));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cPDFViewer = new PDFViewer.ControlPDFViewer();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.cPDFViewer);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cPDFViewer
            // 
            resources.ApplyResources(this.cPDFViewer, "cPDFViewer");
            this.cPDFViewer.Name = "cPDFViewer";
            // 
            // ControlViewPDF
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ControlViewPDF";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
