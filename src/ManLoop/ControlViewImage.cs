/*
 * Displays the image file named by Base.Data.FileName in a picture box inside a panel. Initialize
 * loads the bitmap and sizes the box to its pixel dimensions. If loading fails, the box stays
 * empty. Dispose releases the loaded bitmap along with the designer components.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ManLoop
{
    public class ControlViewImage: ControlBase
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox;

        /// <summary>
        /// The owning form, which supplies the image file name.
        /// </summary>
        private FormManLoop Base = null;
        public ControlViewImage()
        {
            InitializeComponent();
        }

        /// <param name="formManLoop"></param>
        public ControlViewImage(FormManLoop formManLoop)
        {
            Base = formManLoop;
            InitializeComponent();
        }

        /// <summary> Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Initialize this Control.</summary>
        public override void Initialize()
        {
            // A missing or unreadable file throws inside the try and leaves the box without an
            // image.
            try
            {
                var image = new Bitmap(Base.Data.FileName);
                // The box takes the bitmap's full size, for example 800 by 600, rather than
                // scaling the image.
                pictureBox.Width = image.Width;
                pictureBox.Height = image.Height;
                pictureBox.Image = image;
            }
            catch { }
        }

        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The box does not dispose its image, so the file's lock is released here.
            if (disposing && pictureBox.Image != null)
                pictureBox.Image.Dispose();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlViewImage));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.pictureBox);
            this.panel1.Name = "panel1";
            // 
            // pictureBox
            // 
            resources.ApplyResources(this.pictureBox, "pictureBox");
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            // 
            // ControlViewImage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ControlViewImage";
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
