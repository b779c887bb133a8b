using System.ComponentModel;
using System.Windows.Forms;

namespace ManLoop
{
    /// <summary>Base class for Control of this product.</summary>
    public class ControlBase :System.Windows.Forms.UserControl
    {
        /// <summary> Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Construct a Control.</summary>
        public ControlBase()
        {
            InitializeComponent();
        }

        /// <summary>Initialize this Control and start function.</summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Disposes the designer container before the base control. Each derived control keeps its
        /// own container and disposes it the same way.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Font scaling lets the control resize with the system font.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
	}
}
