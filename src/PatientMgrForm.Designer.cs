namespace ObroVel
{
    partial class PatientMgrForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.bufferedPanelMain = new Sunny.UI.UIPanel();
            this.gridUserControl1 = new ObroVel.GridUserControl();
            this.bufferedPanel1 = new ObroVel.WinFormCtl.BufferedPanel();
            this.labelPages = new System.Windows.Forms.Label();
            this.labelPage = new System.Windows.Forms.Label();
            this.labelPageNum = new System.Windows.Forms.Label();
            this.uiComboBoxPage = new Sunny.UI.UIComboBox();
            this.uiTextBoxTel = new Sunny.UI.UITextBox();
            this.labelTel = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.pictureBoxClose = new System.Windows.Forms.PictureBox();
            this.roundButtonQuery = new ObroVel.WinFormCtl.RoundButton();
            this.uiDatePickerEnd = new Sunny.UI.UIDatePicker();
            this.uiDatePickerStart = new Sunny.UI.UIDatePicker();
            this.uiTextBoxName = new Sunny.UI.UITextBox();
            this.labelto = new System.Windows.Forms.Label();
            this.labelDate = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.bufferedPanelMain.SuspendLayout();
            this.bufferedPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            this.SuspendLayout();
            // 
            // bufferedPanelMain
            // 
            this.bufferedPanelMain.BackColor = System.Drawing.Color.White;
            this.bufferedPanelMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bufferedPanelMain.Controls.Add(this.gridUserControl1);
            this.bufferedPanelMain.Controls.Add(this.bufferedPanel1);
            this.bufferedPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bufferedPanelMain.FillColor = System.Drawing.Color.White;
            this.bufferedPanelMain.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.bufferedPanelMain.Location = new System.Drawing.Point(0, 0);
            this.bufferedPanelMain.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.bufferedPanelMain.MinimumSize = new System.Drawing.Size(1, 1);
            this.bufferedPanelMain.Name = "bufferedPanelMain";
            this.bufferedPanelMain.Padding = new System.Windows.Forms.Padding(10);
            this.bufferedPanelMain.Radius = 12;
            this.bufferedPanelMain.RectSize = 2;
            this.bufferedPanelMain.Size = new System.Drawing.Size(1328, 708);
            this.bufferedPanelMain.Style = Sunny.UI.UIStyle.Custom;
            this.bufferedPanelMain.TabIndex = 6;
            this.bufferedPanelMain.Text = null;
            this.bufferedPanelMain.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.bufferedPanelMain.Paint += new System.Windows.Forms.PaintEventHandler(this.bufferedPanelMain_Paint);
            // 
            // gridUserControl1
            // 
            this.gridUserControl1.AllowAdd = false;
            this.gridUserControl1.BackColor = System.Drawing.Color.White;
            this.gridUserControl1.BodyColor = System.Drawing.Color.White;
            this.gridUserControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUserControl1.Location = new System.Drawing.Point(10, 95);
            this.gridUserControl1.Margin = new System.Windows.Forms.Padding(168124992, 955693312, 168124992, 955693312);
            this.gridUserControl1.Name = "gridUserControl1";
            this.gridUserControl1.SelRowIndex = -1;
            this.gridUserControl1.Size = new System.Drawing.Size(1308, 603);
            this.gridUserControl1.TabIndex = 6;
            this.gridUserControl1.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.gridUserControl1.TitleHeight = 65535;
            // 
            // bufferedPanel1
            // 
            this.bufferedPanel1.BackColor = System.Drawing.Color.Transparent;
            this.bufferedPanel1.Controls.Add(this.labelPages);
            this.bufferedPanel1.Controls.Add(this.labelPage);
            this.bufferedPanel1.Controls.Add(this.labelPageNum);
            this.bufferedPanel1.Controls.Add(this.uiComboBoxPage);
            this.bufferedPanel1.Controls.Add(this.uiTextBoxTel);
            this.bufferedPanel1.Controls.Add(this.labelTel);
            this.bufferedPanel1.Controls.Add(this.labelTitle);
            this.bufferedPanel1.Controls.Add(this.pictureBoxClose);
            this.bufferedPanel1.Controls.Add(this.roundButtonQuery);
            this.bufferedPanel1.Controls.Add(this.uiDatePickerEnd);
            this.bufferedPanel1.Controls.Add(this.uiDatePickerStart);
            this.bufferedPanel1.Controls.Add(this.uiTextBoxName);
            this.bufferedPanel1.Controls.Add(this.labelto);
            this.bufferedPanel1.Controls.Add(this.labelDate);
            this.bufferedPanel1.Controls.Add(this.labelName);
            this.bufferedPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bufferedPanel1.Location = new System.Drawing.Point(10, 10);
            this.bufferedPanel1.Margin = new System.Windows.Forms.Padding(1);
            this.bufferedPanel1.Name = "bufferedPanel1";
            this.bufferedPanel1.Size = new System.Drawing.Size(1308, 85);
            this.bufferedPanel1.TabIndex = 3;
            this.bufferedPanel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bufferedPanel1_MouseDown);
            // 
            // labelPages
            // 
            this.labelPages.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelPages.Location = new System.Drawing.Point(1243, 54);
            this.labelPages.Name = "labelPages";
            this.labelPages.Size = new System.Drawing.Size(60, 20);
            this.labelPages.TabIndex = 19;
            this.labelPages.Text = "共0页";
            this.labelPages.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelPage
            // 
            this.labelPage.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelPage.Location = new System.Drawing.Point(1202, 54);
            this.labelPage.Name = "labelPage";
            this.labelPage.Size = new System.Drawing.Size(21, 20);
            this.labelPage.TabIndex = 18;
            this.labelPage.Text = "页";
            this.labelPage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelPageNum
            // 
            this.labelPageNum.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelPageNum.Location = new System.Drawing.Point(1070, 54);
            this.labelPageNum.Name = "labelPageNum";
            this.labelPageNum.Size = new System.Drawing.Size(43, 20);
            this.labelPageNum.TabIndex = 17;
            this.labelPageNum.Text = " 第";
            this.labelPageNum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // uiComboBoxPage
            // 
            this.uiComboBoxPage.DataSource = null;
            this.uiComboBoxPage.FillColor = System.Drawing.Color.White;
            this.uiComboBoxPage.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.uiComboBoxPage.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiComboBoxPage.ItemHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(200)))), ((int)(((byte)(255)))));
            this.uiComboBoxPage.Location = new System.Drawing.Point(1120, 51);
            this.uiComboBoxPage.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiComboBoxPage.MinimumSize = new System.Drawing.Size(63, 0);
            this.uiComboBoxPage.Name = "uiComboBoxPage";
            this.uiComboBoxPage.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.uiComboBoxPage.Size = new System.Drawing.Size(75, 29);
            this.uiComboBoxPage.Style = Sunny.UI.UIStyle.Custom;
            this.uiComboBoxPage.TabIndex = 16;
            this.uiComboBoxPage.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiComboBoxPage.SelectedIndexChanged += new System.EventHandler(this.uiComboBoxPage_SelectedIndexChanged);
            // 
            // uiTextBoxTel
            // 
            this.uiTextBoxTel.ButtonSymbol = 61761;
            this.uiTextBoxTel.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTextBoxTel.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.uiTextBoxTel.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiTextBoxTel.Location = new System.Drawing.Point(279, 49);
            this.uiTextBoxTel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiTextBoxTel.Maximum = 2147483647D;
            this.uiTextBoxTel.Minimum = -2147483648D;
            this.uiTextBoxTel.MinimumSize = new System.Drawing.Size(1, 16);
            this.uiTextBoxTel.Name = "uiTextBoxTel";
            this.uiTextBoxTel.Size = new System.Drawing.Size(164, 29);
            this.uiTextBoxTel.Style = Sunny.UI.UIStyle.Custom;
            this.uiTextBoxTel.TabIndex = 11;
            this.uiTextBoxTel.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTel
            // 
            this.labelTel.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelTel.Location = new System.Drawing.Point(189, 54);
            this.labelTel.Name = "labelTel";
            this.labelTel.Size = new System.Drawing.Size(83, 20);
            this.labelTel.TabIndex = 10;
            this.labelTel.Text = "电话";
            this.labelTel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTitle.ForeColor = System.Drawing.Color.White;
            this.labelTitle.Location = new System.Drawing.Point(590, 3);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(74, 22);
            this.labelTitle.TabIndex = 9;
            this.labelTitle.Text = "患者管理";
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxClose.Image = global::ObroVel.Properties.Resources.close;
            this.pictureBoxClose.Location = new System.Drawing.Point(1277, 0);
            this.pictureBoxClose.Name = "pictureBoxClose";
            this.pictureBoxClose.Size = new System.Drawing.Size(28, 25);
            this.pictureBoxClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxClose.TabIndex = 8;
            this.pictureBoxClose.TabStop = false;
            this.pictureBoxClose.Click += new System.EventHandler(this.pictureBoxClose_Click);
            // 
            // roundButtonQuery
            // 
            this.roundButtonQuery.ControlState = ObroVel.WinFormCtl.ControlState.Normal;
            this.roundButtonQuery.FlatAppearance.BorderSize = 0;
            this.roundButtonQuery.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.roundButtonQuery.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.roundButtonQuery.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(232)))), ((int)(((byte)(245)))));
            this.roundButtonQuery.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(0)))), ((int)(((byte)(224)))));
            this.roundButtonQuery.Location = new System.Drawing.Point(962, 48);
            this.roundButtonQuery.Name = "roundButtonQuery";
            this.roundButtonQuery.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(89)))), ((int)(((byte)(185)))));
            this.roundButtonQuery.PressedColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(161)))), ((int)(((byte)(0)))));
            this.roundButtonQuery.Radius = 15;
            this.roundButtonQuery.Size = new System.Drawing.Size(87, 32);
            this.roundButtonQuery.TabIndex = 7;
            this.roundButtonQuery.Text = "查询";
            this.roundButtonQuery.UseVisualStyleBackColor = true;
            this.roundButtonQuery.Click += new System.EventHandler(this.roundButtonQuery_Click);
            // 
            // uiDatePickerEnd
            // 
            this.uiDatePickerEnd.FillColor = System.Drawing.Color.White;
            this.uiDatePickerEnd.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.uiDatePickerEnd.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiDatePickerEnd.Location = new System.Drawing.Point(742, 49);
            this.uiDatePickerEnd.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiDatePickerEnd.MaxLength = 10;
            this.uiDatePickerEnd.MinimumSize = new System.Drawing.Size(63, 0);
            this.uiDatePickerEnd.Name = "uiDatePickerEnd";
            this.uiDatePickerEnd.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.uiDatePickerEnd.Size = new System.Drawing.Size(150, 29);
            this.uiDatePickerEnd.Style = Sunny.UI.UIStyle.Custom;
            this.uiDatePickerEnd.SymbolDropDown = 61555;
            this.uiDatePickerEnd.SymbolNormal = 61555;
            this.uiDatePickerEnd.TabIndex = 5;
            this.uiDatePickerEnd.Text = "2022-01-27";
            this.uiDatePickerEnd.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiDatePickerEnd.Value = new System.DateTime(2022, 1, 27, 22, 43, 45, 340);
            // 
            // uiDatePickerStart
            // 
            this.uiDatePickerStart.FillColor = System.Drawing.Color.White;
            this.uiDatePickerStart.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.uiDatePickerStart.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiDatePickerStart.Location = new System.Drawing.Point(543, 49);
            this.uiDatePickerStart.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiDatePickerStart.MaxLength = 10;
            this.uiDatePickerStart.MinimumSize = new System.Drawing.Size(63, 0);
            this.uiDatePickerStart.Name = "uiDatePickerStart";
            this.uiDatePickerStart.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.uiDatePickerStart.Size = new System.Drawing.Size(152, 29);
            this.uiDatePickerStart.Style = Sunny.UI.UIStyle.Custom;
            this.uiDatePickerStart.SymbolDropDown = 61555;
            this.uiDatePickerStart.SymbolNormal = 61555;
            this.uiDatePickerStart.TabIndex = 4;
            this.uiDatePickerStart.Text = "2022-01-27";
            this.uiDatePickerStart.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiDatePickerStart.Value = new System.DateTime(2022, 1, 27, 22, 43, 42, 435);
            // 
            // uiTextBoxName
            // 
            this.uiTextBoxName.ButtonSymbol = 61761;
            this.uiTextBoxName.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTextBoxName.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.uiTextBoxName.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiTextBoxName.Location = new System.Drawing.Point(83, 49);
            this.uiTextBoxName.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiTextBoxName.Maximum = 2147483647D;
            this.uiTextBoxName.Minimum = -2147483648D;
            this.uiTextBoxName.MinimumSize = new System.Drawing.Size(1, 16);
            this.uiTextBoxName.Name = "uiTextBoxName";
            this.uiTextBoxName.Size = new System.Drawing.Size(100, 29);
            this.uiTextBoxName.Style = Sunny.UI.UIStyle.Custom;
            this.uiTextBoxName.TabIndex = 3;
            this.uiTextBoxName.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelto
            // 
            this.labelto.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelto.Location = new System.Drawing.Point(703, 54);
            this.labelto.Name = "labelto";
            this.labelto.Size = new System.Drawing.Size(23, 20);
            this.labelto.TabIndex = 2;
            this.labelto.Text = "到";
            this.labelto.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelDate
            // 
            this.labelDate.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelDate.Location = new System.Drawing.Point(455, 54);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(79, 20);
            this.labelDate.TabIndex = 1;
            this.labelDate.Text = "日期";
            this.labelDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelName
            // 
            this.labelName.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelName.Location = new System.Drawing.Point(9, 54);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(66, 20);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "姓名";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PatientMgrForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1328, 708);
            this.Controls.Add(this.bufferedPanelMain);
            this.KeyPreview = true;
            this.Name = "PatientMgrForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "PatientMgrForm";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PatientMgrForm_KeyDown);
            this.bufferedPanelMain.ResumeLayout(false);
            this.bufferedPanel1.ResumeLayout(false);
            this.bufferedPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private WinFormCtl.BufferedPanel bufferedPanel1;
        private Sunny.UI.UITextBox uiTextBoxName;
        private System.Windows.Forms.Label labelto;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.Label labelName;
        private Sunny.UI.UIDatePicker uiDatePickerEnd;
        private Sunny.UI.UIDatePicker uiDatePickerStart;
        private WinFormCtl.RoundButton roundButtonQuery;
        private Sunny.UI.UIPanel bufferedPanelMain;
        private GridUserControl gridUserControl1;
        private System.Windows.Forms.PictureBox pictureBoxClose;
        private System.Windows.Forms.Label labelTitle;
        private Sunny.UI.UITextBox uiTextBoxTel;
        private System.Windows.Forms.Label labelTel;
        private System.Windows.Forms.Label labelPages;
        private System.Windows.Forms.Label labelPage;
        private System.Windows.Forms.Label labelPageNum;
        private Sunny.UI.UIComboBox uiComboBoxPage;
    }
}
