/*
 * Records from a DirectShow capture device into a timestamped MP4 through a VLC control while
 * showing the stream on screen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace ObroVel
{
    public class FormRecord : Form
    {
        private System.ComponentModel.IContainer components;
        private Vlc.DotNet.Forms.VlcControl vlcControl1;
        private Button button1;

        public FormRecord()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The name is built to the second, so two clicks within the same second give the same
            // path.
            var path = Path.Combine(@"D:\", DateTime.Now.ToString("yyyyMMddHHmmss") + ".mp4");

            // The stream output writes to the file, and sout-display also renders the stream in
            // the control.
            string[] options = {
                ":sout=#file{dst=" + path + "}",
                ":sout-display",
                ":sout-all",
                ":sout-keep"
            };
            vlcControl1.Play(@"dshow://", options);
            vlcControl1.BringToFront();
        }

        private void vlcControl1_VlcLibDirectoryNeeded(object sender, Vlc.DotNet.Forms.VlcLibDirectoryNeededEventArgs e)
        {
            // libVLC's native libraries are loaded from the application's startup directory.
            e.VlcLibDirectory = new DirectoryInfo(System.Windows.Forms.Application.StartupPath);
        }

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
            vlcControl1 = new Vlc.DotNet.Forms.VlcControl();
            button1 = new Button();
            ((System.ComponentModel.ISupportInitialize)vlcControl1).BeginInit();
            SuspendLayout();
            // 
            // vlcControl1
            // 
            vlcControl1.BackColor = Color.Black;
            vlcControl1.Location = new Point(142, 94);
            vlcControl1.Name = "vlcControl1";
            vlcControl1.Size = new Size(413, 256);
            vlcControl1.Spu = -1;
            vlcControl1.TabIndex = 0;
            vlcControl1.Text = "vlcControl1";
            vlcControl1.VlcLibDirectory = null;
            vlcControl1.VlcMediaplayerOptions = null;
            vlcControl1.VlcLibDirectoryNeeded += vlcControl1_VlcLibDirectoryNeeded;
            // 
            // button1
            // 
            button1.Location = new Point(293, 41);
            button1.Name = "button1";
            button1.Size = new Size(75, 23);
            button1.TabIndex = 1;
            button1.Text = "button1";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            // 
            // FormRecord
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(771, 539);
            Controls.Add(button1);
            Controls.Add(vlcControl1);
            Name = "FormRecord";
            Text = "FormRecord";
            ((System.ComponentModel.ISupportInitialize)vlcControl1).EndInit();
            ResumeLayout(false);
        }
    }
}
