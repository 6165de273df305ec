/*
 * Shows a borderless, always-on-top window with a waiting picture that wobbles. A 500 ms timer
 * moves the picture 10 pixels right and down on one tick and back on the next.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVel.AppForm
{
    public class FormWait : Form
    {
        public FormWait()
        {
             InitializeComponent();
            this.ShowInTaskbar = false;

            var t = new System.Windows.Forms.Timer(){Interval=500};
            t.Tick += Timer_Tick;
            t.Enabled = true;
            // The timer ends with the form, so it no longer moves a closed form's picture.
            FormClosed += (s, e) => t.Dispose();
        }

        /// <summary>
        /// Direction of the next move; it flips on every tick, so the picture switches between its
        /// designer position (0, 0) and (10, 10).
        /// </summary>
        private bool shiftForward = true;
        private void Timer_Tick(object sender, EventArgs e)
        {
            if (shiftForward)
            {
                this.pictureBox1.Left += 10;
                this.pictureBox1.Top += 10;
            }
            else
            {
                this.pictureBox1.Left -=10;
                this.pictureBox1.Top -= 10;

            }
            shiftForward = !shiftForward;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::ObroVel.Properties.Resources.Wait2;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(492, 352);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // FormWait
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(492, 352);
            this.Controls.Add(this.pictureBox1);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormWait";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormWait";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;
 
    }
}
