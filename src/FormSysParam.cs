/*
 * Provides a borderless settings dialog for the single parameter row kept in SysDatabase.SysParam:
 * the hospital name, address, phone, storage root folder, image export folder and a QR code
 * picture. The constructor copies row 0 into the inputs and swaps in localized captions. Save
 * writes the inputs back, or creates the row with Id 1 if the table is empty. It then updates
 * MainForm's static paths, creates any missing folders and persists the table through
 * SQLiteHelper.SaveOneDataTable. Uploading a QR picture persists the table at once, separately
 * from Save.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Sunny.UI;

namespace ObroVel
{
    public class FormSysParam : FormRound
    {
        private IContainer components = null;

        private UIPanel uiPanelMain;
        private Label labelTitle;
        private UIButton uiButtonSave;
        private UIButton uiButtonCancel;
        private UIComboBox uiComboBoxRootPath;
        private Label labelPath;
        private UITextBox uiTextBoxTel;
        private UITextBox uiTextBoxCompName;
        private Label labeltel;
        private Label labeladdr;
        private Label labelhostital;
        private UIRichTextBox uiTextBoxAddress;
        private UIButton uiButtonQBarCode;
        private AForge.Controls.PictureBox pictureBox1;
        private Label labelExport;
        private UIComboBox uiComboBoxExport;

        public FormSysParam()
        {
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.None;
            // With an empty table the text fields stay blank and the picture box stays empty.
            if (SysDatabase.SysParam.Rows.Count > 0)
            {
                var dr = SysDatabase.SysParam.Rows[0];
                uiTextBoxCompName.Text = dr["CompName"].ToString();
                uiTextBoxAddress.Text = dr["Address"].ToString();
                uiTextBoxTel.Text = dr["Tel"].ToString();
                uiComboBoxExport.Text = dr["ExportImgPath"].ToString();
                // A DBNull image column leaves the picture box empty. The MemoryStream is left
                // open because GDI+ may read from it for as long as the Image lives.
                if (dr["ImgQCode"] != System.DBNull.Value)
                {
                    pictureBox1.Image = Image.FromStream(new MemoryStream((byte[])dr["ImgQCode"]));
                }
            }
            this.ShowInTaskbar = false;
            // The root path shown comes from MainForm.RootPath, the path currently in use, not
            // from the row's RootPath column.
            this.uiComboBoxRootPath.Text = MainForm.RootPath;
            // These localized captions overwrite the designer's default texts, so they must be set
            // after InitializeComponent.
            labelTitle.Text = MainForm.LoadResFromKey("base data set");
            labelhostital.Text = MainForm.LoadResFromKey("hospital name");
            labeladdr.Text = MainForm.LoadResFromKey("hosptial addr");
            labeltel.Text = MainForm.LoadResFromKey("connect tel");
            labelPath.Text = MainForm.LoadResFromKey("save file path");
            uiButtonQBarCode.Text = MainForm.LoadResFromKey("QCodeUp");
            uiButtonSave.Text = MainForm.LoadResFromKey("BtnSaveRecord");
            uiButtonCancel.Text = MainForm.LoadResFromKey("cancel");

        }

        private void uiButtonSave_Click(object sender, EventArgs e)
        {
            if (SysDatabase.SysParam.Rows.Count == 0)
            {
                // The table is treated as one settings row, so a new row always gets Id 1 and
                // later saves edit Rows[0].
                DataRow row = SysDatabase.SysParam.NewRow();
                row["Id"] = 1;
                row["CompName"] = this.uiTextBoxCompName.Text;
                row["Address"] = this.uiTextBoxAddress.Text;
                row["Tel"] = this.uiTextBoxTel.Text;
                row["RootPath"] = this.uiComboBoxRootPath.Text;
                row["ExportImgPath"] = this.uiComboBoxExport.Text;
                SysDatabase.SysParam.Rows.Add(row);

            }
            else
            {
                var dr = SysDatabase.SysParam.Rows[0];
                dr["CompName"] = this.uiTextBoxCompName.Text;
                dr["Address"] = uiTextBoxAddress.Text;
                dr["Tel"] = this.uiTextBoxTel.Text;
                dr["RootPath"] = this.uiComboBoxRootPath.Text;
                dr["ExportImgPath"] = this.uiComboBoxExport.Text;

            }
            // The static paths change before the table is persisted, so the rest of the program
            // sees the new folders as soon as this handler runs.
            MainForm.RootPath = this.uiComboBoxRootPath.Text;
            if (!Directory.Exists(MainForm.RootPath))
            {
                Directory.CreateDirectory(MainForm.RootPath);
            }
            // Pictures and videos use fixed subfolders, e.g. root D:\Data gives D:\Data\pic and
            // D:\Data\video.
            MainForm.PicRootPath = MainForm.RootPath + "\\pic";
            MainForm.VideoRootPath = MainForm.RootPath + "\\video";
            MainForm.ExportImgPath = this.uiComboBoxExport.Text;
            // An empty export path is accepted and skips folder creation, since
            // Directory.CreateDirectory throws on an empty string.
            if (MainForm.ExportImgPath.Length > 0 && !Directory.Exists(MainForm.ExportImgPath))
            {
                Directory.CreateDirectory(MainForm.ExportImgPath);
            }
            if (!Directory.Exists(MainForm.PicRootPath))
            {
                Directory.CreateDirectory(MainForm.PicRootPath);
            }
            if (!Directory.Exists(MainForm.VideoRootPath))
            {
                Directory.CreateDirectory(MainForm.VideoRootPath);
            }
            // If any CreateDirectory call above throws, this line is not reached. The row then
            // stays edited in memory but is not written to the database.
            SQLiteHelper.SaveOneDataTable(SysDatabase.SysParam);
            // Setting DialogResult on a modal dialog closes it and reports OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void uiButtonCancel_Click(object sender, EventArgs e)
        {
            // Nothing is written. On a dialog shown with ShowDialog, Close yields
            // DialogResult.Cancel.
            this.Close();
        }

        private void uiComboBox1_ButtonClick(object sender, EventArgs e)
        {
            FolderBrowserDialog path = new FolderBrowserDialog();
            path.Description = MainForm.LoadResFromKey("select file path");
            // The browser opens at the current picture folder rather than at the root path.
            path.SelectedPath = MainForm.PicRootPath;

            if (path.ShowDialog() == DialogResult.OK)
            {
                this.uiComboBoxRootPath.Text = path.SelectedPath;
            }
        }



        private void uiButtonQBarCode_Click(object sender, EventArgs e)
        {
            OpenFileDialog op = new OpenFileDialog();
            op.Multiselect = true;
            op.Filter = "Picture files(*.png;*.jpg)|*.png;*.jpg";
            if (op.ShowDialog() == DialogResult.OK)
            {
                // The previous image is disposed before it is replaced.
                this.pictureBox1.Image?.Dispose();
                // The file's image is copied into a new Bitmap so the using block can release the
                // file lock. The picture box keeps only the copy.
                using (Image picture = Image.FromFile(op.FileName))
                    this.pictureBox1.Image = new Bitmap(picture);
                MemoryStream ms = new MemoryStream();
                // The image is always re-encoded as JPEG, whatever the source format, so the
                // stored bytes are JPEG.
                pictureBox1.Image.Save(ms, ImageFormat.Jpeg);
                byte[] arr = new byte[ms.Length];
                arr = ms.ToArray();
                // This mirrors the Save branches but also stores the image bytes. Text fields are
                // taken from the current inputs.
                if (SysDatabase.SysParam.Rows.Count == 0)
                {
                    DataRow row = SysDatabase.SysParam.NewRow();
                    row["Id"] = 1;
                    row["CompName"] = this.uiTextBoxCompName.Text;
                    row["Address"] = this.uiTextBoxAddress.Text;
                    row["Tel"] = this.uiTextBoxTel.Text;
                    row["RootPath"] = this.uiComboBoxRootPath.Text;
                    row["ImgQCode"] = arr;
                    SysDatabase.SysParam.Rows.Add(row);

                }
                else
                {
                    var dr = SysDatabase.SysParam.Rows[0];
                    dr["CompName"] = this.uiTextBoxCompName.Text;
                    dr["Address"] = this.uiTextBoxAddress.Text;
                    dr["Tel"] = this.uiTextBoxTel.Text;
                    dr["RootPath"] = this.uiComboBoxRootPath.Text;
                    dr["ImgQCode"] = arr;

                }
                // The upload is persisted immediately, and the success message appears only when
                // the save returns true.
                if (SQLiteHelper.SaveOneDataTable(SysDatabase.SysParam))
                {
                    MessageBox.Show(MainForm.LoadResFromKey("save sucess"));
                }
            }
        }

        private void uiComboBoxExport_ButtonClick(object sender, EventArgs e)
        {
            FolderBrowserDialog path = new FolderBrowserDialog();
            path.Description = MainForm.LoadResFromKey("select file path");
            // Like the root path browser, this starts at the current picture folder.
            path.SelectedPath = MainForm.PicRootPath;

            if (path.ShowDialog() == DialogResult.OK)
            {
                this.uiComboBoxExport.Text = path.SelectedPath;
            }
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

        /// <summary>
        /// Builds the layout inside a rounded panel and wires the button and combo box click
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiPanelMain = new Sunny.UI.UIPanel();
            this.uiButtonQBarCode = new Sunny.UI.UIButton();
            this.pictureBox1 = new AForge.Controls.PictureBox();
            this.uiTextBoxAddress = new Sunny.UI.UIRichTextBox();
            this.labelPath = new System.Windows.Forms.Label();
            this.uiComboBoxRootPath = new Sunny.UI.UIComboBox();
            this.uiTextBoxTel = new Sunny.UI.UITextBox();
            this.uiTextBoxCompName = new Sunny.UI.UITextBox();
            this.labeltel = new System.Windows.Forms.Label();
            this.labeladdr = new System.Windows.Forms.Label();
            this.labelhostital = new System.Windows.Forms.Label();
            this.uiButtonSave = new Sunny.UI.UIButton();
            this.uiButtonCancel = new Sunny.UI.UIButton();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelExport = new System.Windows.Forms.Label();
            this.uiComboBoxExport = new Sunny.UI.UIComboBox();
            this.uiPanelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // uiPanelMain
            // 
            this.uiPanelMain.Controls.Add(this.labelExport);
            this.uiPanelMain.Controls.Add(this.uiComboBoxExport);
            this.uiPanelMain.Controls.Add(this.uiButtonQBarCode);
            this.uiPanelMain.Controls.Add(this.pictureBox1);
            this.uiPanelMain.Controls.Add(this.uiTextBoxAddress);
            this.uiPanelMain.Controls.Add(this.labelPath);
            this.uiPanelMain.Controls.Add(this.uiComboBoxRootPath);
            this.uiPanelMain.Controls.Add(this.uiTextBoxTel);
            this.uiPanelMain.Controls.Add(this.uiTextBoxCompName);
            this.uiPanelMain.Controls.Add(this.labeltel);
            this.uiPanelMain.Controls.Add(this.labeladdr);
            this.uiPanelMain.Controls.Add(this.labelhostital);
            this.uiPanelMain.Controls.Add(this.uiButtonSave);
            this.uiPanelMain.Controls.Add(this.uiButtonCancel);
            this.uiPanelMain.Controls.Add(this.labelTitle);
            this.uiPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiPanelMain.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiPanelMain.Location = new System.Drawing.Point(0, 0);
            this.uiPanelMain.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiPanelMain.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiPanelMain.Name = "uiPanelMain";
            this.uiPanelMain.Radius = 12;
            this.uiPanelMain.RectSize = 2;
            this.uiPanelMain.Size = new System.Drawing.Size(679, 549);
            this.uiPanelMain.TabIndex = 0;
            this.uiPanelMain.Text = null;
            this.uiPanelMain.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // uiButtonQBarCode
            // 
            this.uiButtonQBarCode.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiButtonQBarCode.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButtonQBarCode.Location = new System.Drawing.Point(341, 344);
            this.uiButtonQBarCode.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiButtonQBarCode.Name = "uiButtonQBarCode";
            this.uiButtonQBarCode.Size = new System.Drawing.Size(100, 35);
            this.uiButtonQBarCode.TabIndex = 23;
            this.uiButtonQBarCode.Text = "二维码上传";
            this.uiButtonQBarCode.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButtonQBarCode.Click += new System.EventHandler(this.uiButtonQBarCode_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = null;
            this.pictureBox1.Location = new System.Drawing.Point(88, 344);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(247, 161);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 22;
            this.pictureBox1.TabStop = false;
            // 
            // uiTextBoxAddress
            // 
            this.uiTextBoxAddress.AutoWordSelection = true;
            this.uiTextBoxAddress.FillColor = System.Drawing.Color.White;
            this.uiTextBoxAddress.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.uiTextBoxAddress.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiTextBoxAddress.Location = new System.Drawing.Point(172, 94);
            this.uiTextBoxAddress.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiTextBoxAddress.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiTextBoxAddress.Name = "uiTextBoxAddress";
            this.uiTextBoxAddress.Padding = new System.Windows.Forms.Padding(2);
            this.uiTextBoxAddress.Size = new System.Drawing.Size(410, 67);
            this.uiTextBoxAddress.TabIndex = 20;
            this.uiTextBoxAddress.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiTextBoxAddress.WordWrap = true;
            // 
            // labelPath
            // 
            this.labelPath.AutoSize = true;
            this.labelPath.BackColor = System.Drawing.Color.Transparent;
            this.labelPath.Location = new System.Drawing.Point(84, 209);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(106, 21);
            this.labelPath.TabIndex = 10;
            this.labelPath.Text = "文件存储路径";
            // 
            // uiComboBoxRootPath
            // 
            this.uiComboBoxRootPath.DataSource = null;
            this.uiComboBoxRootPath.FillColor = System.Drawing.Color.White;
            this.uiComboBoxRootPath.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.uiComboBoxRootPath.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.uiComboBoxRootPath.ItemHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(200)))), ((int)(((byte)(255)))));
            this.uiComboBoxRootPath.Location = new System.Drawing.Point(88, 235);
            this.uiComboBoxRootPath.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiComboBoxRootPath.MinimumSize = new System.Drawing.Size(63, 0);
            this.uiComboBoxRootPath.Name = "uiComboBoxRootPath";
            this.uiComboBoxRootPath.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.uiComboBoxRootPath.Size = new System.Drawing.Size(494, 29);
            this.uiComboBoxRootPath.TabIndex = 9;
            this.uiComboBoxRootPath.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiComboBoxRootPath.ButtonClick += new System.EventHandler(this.uiComboBox1_ButtonClick);
            // 
            // uiTextBoxTel
            // 
            this.uiTextBoxTel.ButtonSymbol = 61761;
            this.uiTextBoxTel.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTextBoxTel.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.uiTextBoxTel.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiTextBoxTel.Location = new System.Drawing.Point(172, 171);
            this.uiTextBoxTel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiTextBoxTel.Maximum = 2147483647D;
            this.uiTextBoxTel.Minimum = -2147483648D;
            this.uiTextBoxTel.MinimumSize = new System.Drawing.Size(1, 16);
            this.uiTextBoxTel.Name = "uiTextBoxTel";
            this.uiTextBoxTel.Size = new System.Drawing.Size(410, 35);
            this.uiTextBoxTel.TabIndex = 8;
            this.uiTextBoxTel.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uiTextBoxCompName
            // 
            this.uiTextBoxCompName.ButtonSymbol = 61761;
            this.uiTextBoxCompName.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTextBoxCompName.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.uiTextBoxCompName.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiTextBoxCompName.Location = new System.Drawing.Point(172, 55);
            this.uiTextBoxCompName.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiTextBoxCompName.Maximum = 2147483647D;
            this.uiTextBoxCompName.Minimum = -2147483648D;
            this.uiTextBoxCompName.MinimumSize = new System.Drawing.Size(1, 16);
            this.uiTextBoxCompName.Name = "uiTextBoxCompName";
            this.uiTextBoxCompName.Size = new System.Drawing.Size(410, 35);
            this.uiTextBoxCompName.TabIndex = 6;
            this.uiTextBoxCompName.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labeltel
            // 
            this.labeltel.BackColor = System.Drawing.Color.Transparent;
            this.labeltel.Location = new System.Drawing.Point(16, 171);
            this.labeltel.Name = "labeltel";
            this.labeltel.Size = new System.Drawing.Size(149, 24);
            this.labeltel.TabIndex = 5;
            this.labeltel.Text = "联系电话";
            this.labeltel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labeladdr
            // 
            this.labeladdr.BackColor = System.Drawing.Color.Transparent;
            this.labeladdr.Location = new System.Drawing.Point(16, 94);
            this.labeladdr.Name = "labeladdr";
            this.labeladdr.Size = new System.Drawing.Size(149, 22);
            this.labeladdr.TabIndex = 4;
            this.labeladdr.Text = "医院地址";
            this.labeladdr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelhostital
            // 
            this.labelhostital.BackColor = System.Drawing.Color.Transparent;
            this.labelhostital.Location = new System.Drawing.Point(16, 55);
            this.labelhostital.Name = "labelhostital";
            this.labelhostital.Size = new System.Drawing.Size(149, 32);
            this.labelhostital.TabIndex = 3;
            this.labelhostital.Text = "医院名称";
            this.labelhostital.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // uiButtonSave
            // 
            this.uiButtonSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiButtonSave.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButtonSave.Location = new System.Drawing.Point(338, 511);
            this.uiButtonSave.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiButtonSave.Name = "uiButtonSave";
            this.uiButtonSave.Radius = 10;
            this.uiButtonSave.Size = new System.Drawing.Size(100, 35);
            this.uiButtonSave.TabIndex = 2;
            this.uiButtonSave.Text = "保存";
            this.uiButtonSave.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButtonSave.Click += new System.EventHandler(this.uiButtonSave_Click);
            // 
            // uiButtonCancel
            // 
            this.uiButtonCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiButtonCancel.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButtonCancel.Location = new System.Drawing.Point(482, 511);
            this.uiButtonCancel.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiButtonCancel.Name = "uiButtonCancel";
            this.uiButtonCancel.Radius = 10;
            this.uiButtonCancel.Size = new System.Drawing.Size(100, 35);
            this.uiButtonCancel.TabIndex = 1;
            this.uiButtonCancel.Text = "取消";
            this.uiButtonCancel.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButtonCancel.Click += new System.EventHandler(this.uiButtonCancel_Click);
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new System.Drawing.Point(229, 9);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(106, 21);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "基础资料设置";
            // 
            // labelExport
            // 
            this.labelExport.AutoSize = true;
            this.labelExport.BackColor = System.Drawing.Color.Transparent;
            this.labelExport.Location = new System.Drawing.Point(84, 269);
            this.labelExport.Name = "labelExport";
            this.labelExport.Size = new System.Drawing.Size(106, 21);
            this.labelExport.TabIndex = 25;
            this.labelExport.Text = "图像导出路径";
            // 
            // uiComboBoxExport
            // 
            this.uiComboBoxExport.DataSource = null;
            this.uiComboBoxExport.FillColor = System.Drawing.Color.White;
            this.uiComboBoxExport.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.uiComboBoxExport.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.uiComboBoxExport.ItemHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(200)))), ((int)(((byte)(255)))));
            this.uiComboBoxExport.Location = new System.Drawing.Point(88, 295);
            this.uiComboBoxExport.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiComboBoxExport.MinimumSize = new System.Drawing.Size(63, 0);
            this.uiComboBoxExport.Name = "uiComboBoxExport";
            this.uiComboBoxExport.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.uiComboBoxExport.Size = new System.Drawing.Size(494, 29);
            this.uiComboBoxExport.TabIndex = 24;
            this.uiComboBoxExport.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiComboBoxExport.ButtonClick += new System.EventHandler(this.uiComboBoxExport_ButtonClick);
            // 
            // FormSysParam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(679, 549);
            this.Controls.Add(this.uiPanelMain);
            this.Name = "FormSysParam";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormSysParam";
            this.uiPanelMain.ResumeLayout(false);
            this.uiPanelMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
