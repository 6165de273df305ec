/*
 * Shows Treatment records in a grid, filtered by check-time date range and optionally by name,
 * inside a borderless dialog whose grid allows adding a row. Each constructor runs an initial
 * query for today, and the query button reruns it with the current filter values. Save writes the
 * grid's new row and closes the dialog with OK, after which callers read it through NewRow. The
 * Cancel button closes with Cancel through its DialogResult setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;


namespace ObroVel
{
    public class FormPatientAdd : FormRound
    {
        private System.ComponentModel.IContainer components;
        private Sunny.UI.UIPanel bufferedPanelMain;
        private GridUserControl gridUserControl1;
        private WinFormCtl.BufferedPanel bufferedPanel1;
        private Label labelTitle;
        private PictureBox pictureBoxClose;
        private WinFormCtl.RoundButton roundButtonQuery;
        private Sunny.UI.UIDatePicker uiDatePickerEnd;
        private Sunny.UI.UIDatePicker uiDatePickerStart;
        private Sunny.UI.UITextBox uiTextBoxName;
        private Label label3;
        private Label label2;
        private Label label1;
        private Panel panel2;
        private Sunny.UI.UIButton uiButtonCancel;
        private Sunny.UI.UIButton uiButtonSave;
        public FormPatientAdd()
        {
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.None;
            // These assignments run after InitializeComponent, so they replace its designer
            // values: the title height of 65535, the fixed picker dates and AllowAdd false.
            gridUserControl1.TitleHeight = 45;
            uiDatePickerStart.Value = DateTime.Now.Date;
            uiDatePickerEnd.Value = DateTime.Now.Date;
            gridUserControl1.AllowAdd = true;
            // The end bound is the day after the end date and is exclusive. If both pickers show
            // day D, rows match from D 00:00 up to but not including D+1 00:00, which covers all
            // of D.
            SQLiteParameter[] parameterList =
                new SQLiteParameter[] {
                    new SQLiteParameter {DbType = System.Data.DbType.DateTime, Value = uiDatePickerStart.Value.Date, ParameterName = "@Start" },
                    new SQLiteParameter { DbType = System.Data.DbType.DateTime, Value = uiDatePickerEnd.Value.Date.AddDays(1), ParameterName = "@End" }
                };
            DataTable dataTable = SQLiteHelper.QueryTable("Select * from Treatment where CheckTime>=@Start and CheckTime<@end order by id desc", parameterList, "Treatment");
            // The width array is matched by position with the seven headings.
            gridUserControl1.GridBind(dataTable, new string[] { "Id", "姓名", "性别", "年龄", "电话", "检查时间", "地点" },
                new int[] { 0, 3, 2, 2, 5, 5, 10 }, null);
            Shown += FormPatientAdd_Shown;
        }
        /// <summary>
        /// Same setup as the parameterless constructor, but defaultValues is passed to GridBind and
        /// both buttons are filled blue.
        /// </summary>
        public FormPatientAdd(object[] defaultValues)
        {
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.None;
            gridUserControl1.TitleHeight = 45;
            uiDatePickerStart.Value = DateTime.Now.Date;
            uiDatePickerEnd.Value = DateTime.Now.Date;
            gridUserControl1.AllowAdd = true;
            SQLiteParameter[] parameterList =
                new SQLiteParameter[] {
                    new SQLiteParameter {DbType  = DbType.DateTime, Value = uiDatePickerStart.Value.Date, ParameterName = "@Start" },
                    new SQLiteParameter { DbType  = DbType.DateTime, Value =uiDatePickerEnd.Value.Date.AddDays(1), ParameterName = "@End" }
                };
            DataTable dataTable = SQLiteHelper.QueryTable("Select * from Treatment where CheckTime>=@Start and CheckTime<@end order by id desc", parameterList, "Treatment");
            gridUserControl1.GridBind(dataTable, new string[] { "Id", "姓名", "性别", "年龄", "电话", "检查时间", "地点" },
                new int[] { 0, 3, 3, 2, 5, 8, 10 }, defaultValues);
            Shown += FormPatientAdd_Shown;

            uiButtonSave.FillColor = System.Drawing.Color.Blue;
            uiButtonCancel.FillColor = Color.Blue;
        }

        private void FormPatientAdd_Shown(object sender, EventArgs e)
        {
          
        }

        /// <summary>
        /// Meaningful once Save has returned OK; it reads straight from the grid.
        /// </summary>
        public DataRow NewRow { get { return gridUserControl1.NewRow; } }

        private void uiButtonSave_Click(object sender, EventArgs e)
        {
            // This runs outside the try block, so an exception here is not caught by this handler.
            // Only a SaveData failure shows the message box and leaves the dialog open.
            gridUserControl1.UpdateNewRow();
            try
            {
                gridUserControl1.SaveData();
                // Setting DialogResult on a modal form closes it.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存数据失败" + ex.Message);
            }
        }

        private void RoundButtonQuery_Click(object sender, EventArgs e)
        {
            // The text is trimmed first, so input made only of spaces adds no name filter.
            uiTextBoxName.Text = uiTextBoxName.Text.Trim();
            List<SQLiteParameter> parameterList =
                new List<SQLiteParameter> {
                    new SQLiteParameter {DbType  = System.Data.DbType.DateTime, Value =uiDatePickerStart.Value.Date, ParameterName = "@Start" },
                    new SQLiteParameter { DbType  = System.Data.DbType.DateTime, Value =uiDatePickerEnd.Value.Date.AddDays(1), ParameterName = "@End" }
                };
            // Input "Li" becomes "%Li%", so LIKE matches names that contain it anywhere.
            if (uiTextBoxName.Text.Length > 0)
                parameterList.Add(new SQLiteParameter { DbType = System.Data.DbType.String, Value = "%" + uiTextBoxName.Text + "%", ParameterName = "@Name" });
            // The name clause is inserted only when @Name was added, which keeps the SQL and the
            // parameter array in step.
            DataTable dataTable = SQLiteHelper.QueryTable(string.Format("Select * from Treatment where CheckTime>=@Start and CheckTime<@end {0} order by id desc", uiTextBoxName.Text.Length == 0 ? "" : "and name like @Name"), parameterList.ToArray(), "Treatment");
            gridUserControl1.GridBind(dataTable, new string[] { "Id", "姓名", "性别", "年龄", "电话", "检查时间", "地点" },
                new int[] { 0, 3, 4, 4, 5, 5, 10 }, null);
        }

        private void pictureBoxClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void bufferedPanelMain_Paint(object sender, PaintEventArgs e)
        {
            // Paints a 40-pixel RoyalBlue strip as a title bar. The close image and title label
            // sit on it with the same back colour.
            e.Graphics.FillRectangle(Brushes.RoyalBlue, 0, 0, this.Width, 40);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The constructors override several of the values set here.
        /// </summary>
        private void InitializeComponent()
        {
            bufferedPanelMain = new Sunny.UI.UIPanel();
            gridUserControl1 = new GridUserControl();
            bufferedPanel1 = new WinFormCtl.BufferedPanel();
            pictureBoxClose = new PictureBox();
            roundButtonQuery = new WinFormCtl.RoundButton();
            labelTitle = new Label();
            uiDatePickerEnd = new Sunny.UI.UIDatePicker();
            uiDatePickerStart = new Sunny.UI.UIDatePicker();
            uiTextBoxName = new Sunny.UI.UITextBox();
            label3 = new Label();
            label2 = new Label();
            label1 = new Label();
            panel2 = new Panel();
            uiButtonSave = new Sunny.UI.UIButton();
            uiButtonCancel = new Sunny.UI.UIButton();
            bufferedPanelMain.SuspendLayout();
            bufferedPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxClose).BeginInit();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // bufferedPanelMain
            // 
            bufferedPanelMain.BackColor = System.Drawing.Color.White;
            bufferedPanelMain.BackgroundImageLayout = ImageLayout.Stretch;
            bufferedPanelMain.Controls.Add(gridUserControl1);
            bufferedPanelMain.Controls.Add(bufferedPanel1);
            bufferedPanelMain.Controls.Add(panel2);
            bufferedPanelMain.Dock = DockStyle.Fill;
            bufferedPanelMain.FillColor = System.Drawing.Color.White;
            bufferedPanelMain.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            bufferedPanelMain.Location = new System.Drawing.Point(0, 0);
            bufferedPanelMain.Margin = new Padding(5);
            bufferedPanelMain.MinimumSize = new System.Drawing.Size(1, 1);
            bufferedPanelMain.Name = "bufferedPanelMain";
            bufferedPanelMain.Padding = new Padding(10);
            bufferedPanelMain.Radius = 12;
            bufferedPanelMain.RectSize = 2;
            bufferedPanelMain.Size = new Size(800, 450);
            bufferedPanelMain.Style = Sunny.UI.UIStyle.Custom;
            bufferedPanelMain.TabIndex = 7;
            bufferedPanelMain.Text = null;
            bufferedPanelMain.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            bufferedPanelMain.Paint += bufferedPanelMain_Paint;
            // 
            // gridUserControl1
            // 
            gridUserControl1.AllowAdd = false;
            gridUserControl1.BackColor = System.Drawing.Color.White;
            gridUserControl1.BodyColor = System.Drawing.Color.White;
            gridUserControl1.Dock = DockStyle.Fill;
            gridUserControl1.Location = new System.Drawing.Point(10, 94);
            gridUserControl1.Margin = new Padding(28458, 70578, 28458, 70578);
            gridUserControl1.Name = "gridUserControl1";
            gridUserControl1.SelRowIndex = 0;
            gridUserControl1.Size = new Size(780, 294);
            gridUserControl1.TabIndex = 6;
            gridUserControl1.TitleColor = System.Drawing.Color.FromArgb(20, 128, 128, 128);
            gridUserControl1.TitleHeight = 65535;
            // 
            // bufferedPanel1
            // 
            bufferedPanel1.BackColor = System.Drawing.Color.Transparent;
            bufferedPanel1.Controls.Add(pictureBoxClose);
            bufferedPanel1.Controls.Add(roundButtonQuery);
            bufferedPanel1.Controls.Add(labelTitle);
            bufferedPanel1.Controls.Add(uiDatePickerEnd);
            bufferedPanel1.Controls.Add(uiDatePickerStart);
            bufferedPanel1.Controls.Add(uiTextBoxName);
            bufferedPanel1.Controls.Add(label3);
            bufferedPanel1.Controls.Add(label2);
            bufferedPanel1.Controls.Add(label1);
            bufferedPanel1.Dock = DockStyle.Top;
            bufferedPanel1.Location = new System.Drawing.Point(10, 10);
            bufferedPanel1.Margin = new Padding(1);
            bufferedPanel1.Name = "bufferedPanel1";
            bufferedPanel1.Size = new Size(780, 84);
            bufferedPanel1.TabIndex = 3;
            // 
            // pictureBoxClose
            // 
            pictureBoxClose.BackColor = System.Drawing.Color.RoyalBlue;
            pictureBoxClose.Image = Properties.Resources.close;
            pictureBoxClose.Location = new System.Drawing.Point(749, 0);
            pictureBoxClose.Name = "pictureBoxClose";
            pictureBoxClose.Size = new Size(28, 25);
            pictureBoxClose.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxClose.TabIndex = 8;
            pictureBoxClose.TabStop = false;
            pictureBoxClose.Click += pictureBoxClose_Click;
            // 
            // roundButtonQuery
            // 
            roundButtonQuery.ControlState = WinFormCtl.ControlState.Normal;
            roundButtonQuery.FlatAppearance.BorderSize = 0;
            roundButtonQuery.FlatStyle = FlatStyle.Flat;
            roundButtonQuery.Font = new System.Drawing.Font("微软雅黑", 10F);
            roundButtonQuery.ForeColor = System.Drawing.Color.FromArgb(222, 232, 245);
            roundButtonQuery.HoverColor = System.Drawing.Color.FromArgb(51, 0, 224);
            roundButtonQuery.Location = new System.Drawing.Point(585, 42);
            roundButtonQuery.Name = "roundButtonQuery";
            roundButtonQuery.NormalColor = System.Drawing.Color.FromArgb(19, 89, 185);
            roundButtonQuery.PressedColor = System.Drawing.Color.FromArgb(51, 161, 0);
            roundButtonQuery.Radius = 15;
            roundButtonQuery.Size = new Size(78, 27);
            roundButtonQuery.TabIndex = 7;
            roundButtonQuery.Text = "查询";
            roundButtonQuery.UseVisualStyleBackColor = true;
            roundButtonQuery.Click += RoundButtonQuery_Click;
            // 
            // labelTitle
            // 
            labelTitle.AutoSize = true;
            labelTitle.BackColor = System.Drawing.Color.RoyalBlue;
            labelTitle.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            labelTitle.ForeColor = System.Drawing.Color.White;
            labelTitle.Location = new System.Drawing.Point(349, 3);
            labelTitle.Name = "labelTitle";
            labelTitle.Size = new Size(74, 22);
            labelTitle.TabIndex = 9;
            labelTitle.Text = "新增患者";
            // 
            // uiDatePickerEnd
            // 
            uiDatePickerEnd.FillColor = System.Drawing.Color.White;
            uiDatePickerEnd.FillColor2 = System.Drawing.Color.FromArgb(235, 243, 255);
            uiDatePickerEnd.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiDatePickerEnd.Location = new System.Drawing.Point(428, 41);
            uiDatePickerEnd.Margin = new Padding(4, 5, 4, 5);
            uiDatePickerEnd.MaxLength = 10;
            uiDatePickerEnd.MinimumSize = new System.Drawing.Size(63, 0);
            uiDatePickerEnd.Name = "uiDatePickerEnd";
            uiDatePickerEnd.Padding = new Padding(0, 0, 30, 2);
            uiDatePickerEnd.Size = new Size(150, 29);
            uiDatePickerEnd.Style = Sunny.UI.UIStyle.Custom;
            uiDatePickerEnd.SymbolDropDown = 61555;
            uiDatePickerEnd.SymbolNormal = 61555;
            uiDatePickerEnd.TabIndex = 5;
            uiDatePickerEnd.Text = "2022-01-27";
            uiDatePickerEnd.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            uiDatePickerEnd.Value = new DateTime(2022, 1, 27, 22, 43, 45, 340);
            // 
            // uiDatePickerStart
            // 
            uiDatePickerStart.FillColor = System.Drawing.Color.White;
            uiDatePickerStart.FillColor2 = System.Drawing.Color.FromArgb(235, 243, 255);
            uiDatePickerStart.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiDatePickerStart.Location = new System.Drawing.Point(242, 41);
            uiDatePickerStart.Margin = new Padding(4, 5, 4, 5);
            uiDatePickerStart.MaxLength = 10;
            uiDatePickerStart.MinimumSize = new System.Drawing.Size(63, 0);
            uiDatePickerStart.Name = "uiDatePickerStart";
            uiDatePickerStart.Padding = new Padding(0, 0, 30, 2);
            uiDatePickerStart.Size = new Size(150, 29);
            uiDatePickerStart.Style = Sunny.UI.UIStyle.Custom;
            uiDatePickerStart.SymbolDropDown = 61555;
            uiDatePickerStart.SymbolNormal = 61555;
            uiDatePickerStart.TabIndex = 4;
            uiDatePickerStart.Text = "2022-01-27";
            uiDatePickerStart.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            uiDatePickerStart.Value = new DateTime(2022, 1, 27, 22, 43, 42, 435);
            // 
            // uiTextBoxName
            // 
            uiTextBoxName.ButtonSymbol = 61761;
            uiTextBoxName.Cursor = Cursors.IBeam;
            uiTextBoxName.FillColor2 = System.Drawing.Color.FromArgb(235, 243, 255);
            uiTextBoxName.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiTextBoxName.Location = new System.Drawing.Point(63, 41);
            uiTextBoxName.Margin = new Padding(4, 5, 4, 5);
            uiTextBoxName.Maximum = 2147483647D;
            uiTextBoxName.Minimum = -2147483648D;
            uiTextBoxName.MinimumSize = new Size(1, 16);
            uiTextBoxName.Name = "uiTextBoxName";
            uiTextBoxName.Size = new Size(100, 29);
            uiTextBoxName.Style = Sunny.UI.UIStyle.Custom;
            uiTextBoxName.TabIndex = 3;
            uiTextBoxName.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("微软雅黑", 10F);
            label3.Location = new System.Drawing.Point(400, 45);
            label3.Name = "label3";
            label3.Size = new Size(23, 20);
            label3.TabIndex = 2;
            label3.Text = "至";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("微软雅黑", 10F);
            label2.Location = new System.Drawing.Point(189, 43);
            label2.Name = "label2";
            label2.Size = new Size(37, 20);
            label2.TabIndex = 1;
            label2.Text = "日期";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("微软雅黑", 10F);
            label1.Location = new System.Drawing.Point(19, 43);
            label1.Name = "label1";
            label1.Size = new Size(37, 20);
            label1.TabIndex = 0;
            label1.Text = "姓名";
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.Color.White;
            panel2.Controls.Add(uiButtonSave);
            panel2.Controls.Add(uiButtonCancel);
            panel2.Dock = DockStyle.Bottom;
            panel2.Location = new System.Drawing.Point(10, 388);
            panel2.Name = "panel2";
            panel2.Size = new Size(780, 52);
            panel2.TabIndex = 5;
            // 
            // uiButtonSave
            // 
            uiButtonSave.Cursor = Cursors.Hand;
            uiButtonSave.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiButtonSave.Location = new System.Drawing.Point(428, 10);
            uiButtonSave.MinimumSize = new System.Drawing.Size(1, 1);
            uiButtonSave.Name = "uiButtonSave";
            uiButtonSave.Radius = 16;
            uiButtonSave.Size = new Size(291, 35);
            uiButtonSave.Style = Sunny.UI.UIStyle.Custom;
            uiButtonSave.TabIndex = 1;
            uiButtonSave.Text = "保存";
            uiButtonSave.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiButtonSave.Click += uiButtonSave_Click;
            // 
            // uiButtonCancel
            // 
            uiButtonCancel.Cursor = Cursors.Hand;
            uiButtonCancel.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiButtonCancel.Location = new System.Drawing.Point(79, 10);
            uiButtonCancel.MinimumSize = new System.Drawing.Size(1, 1);
            uiButtonCancel.Name = "uiButtonCancel";
            uiButtonCancel.Radius = 16;
            uiButtonCancel.Size = new Size(291, 35);
            uiButtonCancel.Style = Sunny.UI.UIStyle.Custom;
            uiButtonCancel.TabIndex = 0;
            uiButtonCancel.Text = "取消";
            uiButtonCancel.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiButtonCancel.DialogResult = DialogResult.Cancel;
            // 
            // FormPatientAdd
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            Controls.Add(bufferedPanelMain);
            Name = "FormPatientAdd";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "FormPatientAdd";
            bufferedPanelMain.ResumeLayout(false);
            bufferedPanel1.ResumeLayout(false);
            bufferedPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxClose).EndInit();
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
