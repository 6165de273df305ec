/*
 * Defines an empty 1498 by 799 form with no controls, centered on screen. The constructor removes
 * its border after the designer setup has run.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Sunny.UI;
using System.Drawing;
using System.Drawing.Imaging;


namespace ObroVel
{
    public class FormTest : Form
    {
        private IContainer components = null;


        public FormTest()
        {
            InitializeComponent();
            // Set after InitializeComponent, so this overrides any border style applied there.
            this.FormBorderStyle = FormBorderStyle.None;

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(1498, 799);
            this.Name = "FormTest";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormTest";
            this.ResumeLayout(false);

        }
    }
}
