namespace ObroVel
{
    partial class GridUserControl
    {
        private System.ComponentModel.IContainer components = null;
        private ObroVel.WinFormCtl.BufferedTableLayout bufferedTableLayoutGrid;
        private ObroVel.WinFormCtl.TransTableLayout transTableLayoutTitle;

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
            this.bufferedTableLayoutGrid = new ObroVel.WinFormCtl.BufferedTableLayout();
            this.transTableLayoutTitle = new ObroVel.WinFormCtl.TransTableLayout();
            this.SuspendLayout();
            // 
            // bufferedTableLayoutGrid
            // 
            this.bufferedTableLayoutGrid.BackColor = System.Drawing.Color.White;
            this.bufferedTableLayoutGrid.ColumnCount = 1;
            this.bufferedTableLayoutGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bufferedTableLayoutGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.bufferedTableLayoutGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bufferedTableLayoutGrid.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.bufferedTableLayoutGrid.Location = new System.Drawing.Point(0, 32);
            this.bufferedTableLayoutGrid.Name = "bufferedTableLayoutGrid";
            this.bufferedTableLayoutGrid.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.bufferedTableLayoutGrid.RowCount = 1;
            this.bufferedTableLayoutGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bufferedTableLayoutGrid.Size = new System.Drawing.Size(866, 504);
            this.bufferedTableLayoutGrid.TabIndex = 1;
            this.bufferedTableLayoutGrid.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.bufferedTableLayoutGrid_CellPaint);
            this.bufferedTableLayoutGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.bufferedTableLayoutGrid_MouseClick);
            // 
            // transTableLayoutTitle
            // 
            this.transTableLayoutTitle.BackColor = System.Drawing.Color.FromArgb(20, 128, 128, 128);
            this.transTableLayoutTitle.BorderColor = System.Drawing.Color.White;
            this.transTableLayoutTitle.ColumnCount = 1;
            this.transTableLayoutTitle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.transTableLayoutTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.transTableLayoutTitle.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.transTableLayoutTitle.Location = new System.Drawing.Point(0, 0);
            this.transTableLayoutTitle.Name = "transTableLayoutTitle";
            this.transTableLayoutTitle.Opacity = 20;
            this.transTableLayoutTitle.RowCount = 1;
            this.transTableLayoutTitle.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.transTableLayoutTitle.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.transTableLayoutTitle.Size = new System.Drawing.Size(866, 32);
            this.transTableLayoutTitle.TabIndex = 0;
            // 
            // GridUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.bufferedTableLayoutGrid);
            this.Controls.Add(this.transTableLayoutTitle);
            this.Name = "GridUserControl";
            this.Size = new System.Drawing.Size(866, 536);
            this.ResumeLayout(false);
        }
    }
}
