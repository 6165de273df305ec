/*
 * Shows a DataTable as a grid of labels and link labels in a table layout, with a header strip
 * above it and, when AllowAdd is set, an edit row at the top whose input controls feed new or
 * modified rows. GridBind rebuilds both layouts from the table, the titles and the column widths,
 * and tags each data cell with its layout row and DataRow so CellClick and Grid_LinkBtn_Click can
 * set SelRowIndex and CurrentRow. The save button copies the edit controls into a row through
 * UpdateNewRow, SaveData writes the whole table through SQLiteHelper, and OnSaved is raised.
 * Delete, report, start and modify links act on CurrentRow, and the CellPaint handler reads
 * SelRowIndex to highlight the selected row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static ObroVel.MulLang;
using Sunny.UI;
using ObroVel.WinFormCtl;

namespace ObroVel
{
    public partial class GridUserControl : UserControl
    {
        /// <summary>
        /// Edit-row input controls, created once in the constructor and reused by every GridBind,
        /// so their values carry over a rebind unless GridBind resets them.
        /// </summary>
        private UITextBox textBoxName;
        private UITextBox textBoxAge;
        private UITextBox textBoxMobil;
        private UITextBox textBoxAddr;
        private UIDatetimePicker textBoxCheckTime;
        private UIComboBox textBoxSex;
        private UIComboBox textBoxDevice;
        private UIButton btSaveRecord;

        /// <summary>
        /// Builds the designer layout, then creates the edit-row controls, which are placed in the
        /// grid only when GridBind runs with AllowAdd.
        /// </summary>
        public GridUserControl()
        {
            InitializeComponent();
            this.bufferedTableLayoutGrid.AutoScroll = true;
            this.bufferedTableLayoutGrid.AutoSize = false;
            // Clears the designer's row and column styles so that the styles GridBind adds are the
            // only ones and line up with its columns and rows.
            this.bufferedTableLayoutGrid.RowStyles.Clear();
            this.bufferedTableLayoutGrid.ColumnStyles.Clear();
            this.transTableLayoutTitle.RowStyles.Clear();
            this.transTableLayoutTitle.ColumnStyles.Clear();
            this.textBoxName = new UITextBox();
            this.textBoxAge = new UITextBox();
            this.textBoxMobil = new UITextBox();
            this.textBoxAddr = new UITextBox();
            this.textBoxCheckTime = new UIDatetimePicker();
            // CheckTime starts at the current time; GridBind changes it only when defaultValues is
            // given.
            this.textBoxCheckTime.Value = DateTime.Now;
            this.textBoxSex = new UIComboBox();
            this.textBoxSex.Width = 60;
            this.textBoxDevice = new UIComboBox();
            this.textBoxDevice.Width = 80;
            this.btSaveRecord = new UIButton();
            // DropDownList limits sex and device to the listed items.
            this.textBoxSex.DropDownStyle = UIDropDownStyle.DropDownList;
            this.textBoxDevice.DropDownStyle = UIDropDownStyle.DropDownList;
        }

        /// <summary>
        /// 最后选择的行索引
        /// </summary>
        private int _selIndex = -1;
        /// <summary>
        /// Layout row index of the selection, not a DataTable index; -1 means none. With AllowAdd
        /// the edit row is layout row 0, so data rows start at 1.
        /// </summary>
        public int SelRowIndex
        {
            get
            {
                return _selIndex;
            }
            set
            {
                if (_selIndex != value)
                {
                    _selIndex = value;
                    // Repaints only on a real change, so CellPaint redraws the highlight;
                    // assigning the same value does nothing.
                    this.bufferedTableLayoutGrid.Invalidate();
                }
            }
        }

        /// <summary>
        /// 是否允许新增
        /// </summary>
        public bool AllowAdd { get; set; }
        /// <summary>
        /// 标题背景色
        /// </summary>
        public Color TitleColor
        {
            get
            {
                return this.transTableLayoutTitle.BackColor;
            }
            set
            {
                this.transTableLayoutTitle.BackColor = value;
            }
        }
        /// <summary>
        /// 标题高度
        /// </summary>
        public int TitleHeight
        {
            get
            {
                return this.transTableLayoutTitle.Height;
            }
            set
            {
                this.transTableLayoutTitle.Height = value;
            }
        }
        /// <summary>
        /// 表格背景色
        /// </summary>
        public Color BodyColor
        {
            get
            {
                return this.bufferedTableLayoutGrid.BackColor;
            }
            set
            {
                this.bufferedTableLayoutGrid.BackColor = value;
            }
        }
       
        /// <summary>
        /// 当前被选择的行
        /// </summary>
        public DataRow CurrentRow { get; private set; }




        /// <summary>
        /// 新增或者修改的行
        /// </summary>
        public DataRow NewRow { get; private set; }
        /// <summary>
        /// Set by the Modify link; makes UpdateNewRow write into CurrentRow instead of adding a
        /// row. SaveBtn_Click sets it back to false after any save that passes the name check.
        /// </summary>
        private bool IsModify
        {
            get;
            set;
        }
        /// <summary>
        /// 使用当前编辑的数据刷新新增行 
        /// </summary>
        public void   UpdateNewRow()
        {
            // Picks the target row first, then copies the edit controls into it by list index: 1
            // Name, 2 Sex, 3 Age, 4 Mobil, 5 CheckTime, 6 Addr, 7 device.
            DataRow dr= IsModify ? this.CurrentRow:null;
            if (!this.IsModify)
            {
                // In add mode the new row gets the Id made by the last GridBind and is added to
                // Datasource before any field is filled.
                dr = this.Datasource.NewRow();
                dr["id"] = this.Id;
                if(dr!=null)
                    this.Datasource.Rows.Add(dr);
            }
            else
            {
                dr = this.CurrentRow;
            }
            // Covers modify mode with no CurrentRow, for example after DeleteCurrentRow set it to
            // null: a fresh row is added just as in add mode.
            if (dr == null)
            {
                dr = this.Datasource.NewRow();
                dr["id"] = this.Id;
                if (dr != null)
                    this.Datasource.Rows.Add(dr);
            }
            this.NewRow = dr;
            NewRow["Name"] = ((UITextBox)this.editControls[ 1]).Text;
            NewRow["Sex"] = ((UIComboBox)this.editControls[2]).Text;
            NewRow["Age"] = ((UITextBox)this.editControls[3]).Text;
            NewRow["Mobil"] =((UITextBox)this.editControls[4]).Text;
            NewRow["CheckTime"] = ((UIDatetimePicker)this.editControls[5]).Value;
            this.NewRow["Addr"] = ((UITextBox)this.editControls[6]).Text;
            // SelectedItem is a DataRowView because GridBind binds the combo to
            // SysDatabase.Device.DefaultView; with SelectedIndex -1 it is null and the row's
            // device columns are left as they were.
            var de = (DataRowView)((UIComboBox)this.editControls[7]).SelectedItem;
            if (de != null)
            {
                this.NewRow["DeviceId"] = de["DeviceId"];
                this.NewRow["DeviceName"] =de["DeviceName"];
               
                // Clears the device on every other Patient row in the database that holds the same
                // DeviceId, so a device stays with one patient; single quotes are doubled for the
                // SQL literal. Rows already loaded in Datasource are not changed here.
                SQLiteHelper.ExecuteNonQuery("Update Patient set deviceId=-1,deviceName='' where DeviceId='" + Convert.ToString(de["DeviceId"]).Replace("'", "''") + "' and id<>" + this.Id);
            }


            // Only the four text boxes are cleared here; sex, check time and device keep their
            // values until SaveBtn_Click resets them after a successful save.
            this.textBoxName.Clear();
            this.textBoxAge.Clear();
            this.textBoxMobil.Clear();
            this.textBoxAddr.Clear();
        }
        /// <summary>
        /// Raised only after SaveData returns true, before the edit controls are cleared.
        /// </summary>
        public event Action OnSaved;
        
        /// <summary>
        /// 保存数据
        /// </summary>
        /// <returns></returns>
        public bool SaveData()
        {
            try
            {
                // Writes the whole bound table in one call; an exception is shown in a message box
                // and turned into false, so callers only see the bool.
                return SQLiteHelper.SaveOneDataTable(Datasource);  
            }
            catch (Exception ex)
            {
                MessageBox.Show("Save data failure"+ex.Message);
                return false; 
            }
        }
        /// <summary>
        /// 表格点击响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CellClick(object sender, EventArgs e)
        {
            // Only controls with a Tag carry a row; the edit-row controls are given no Tag, so
            // clicking them leaves the selection as it is.
            var ctrl = sender as Control;
            if (ctrl != null && ctrl.Tag != null)
            {
                // The Tag, set in GridBind, holds the layout row index and the DataRow of that
                // row.
                var kvp = (KeyValuePair<int, DataRow>)ctrl.Tag;
                SelRowIndex = Convert.ToInt32(kvp.Key.ToString());
                this.CurrentRow = kvp.Value;
            }
        }

        /// <summary>
        /// 删除当前行
        /// </summary>
        public void DeleteCurrentRow()
        {
            if (this.CurrentRow == null)
            {
                return;
            }
            if (MessageBox.Show(MainForm.LoadResFromKey("MsgDelTreatmentConfirm"), "Information", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                // Deletes by id in the database first, then from the table, then clears the
                // selection and rebuilds the grid with the stored titles and widths, which
                // renumbers the row indexes in the new tags.
                SQLiteHelper.ExecuteNonQuery("delete from Patient where id=" + Convert.ToInt64(CurrentRow["id"]));
                Datasource.Rows.Remove(this.CurrentRow);
                this.CurrentRow = null;
                this.SelRowIndex = -1;
                // No defaultValues are passed, so with AllowAdd the edit fields are emptied and a
                // new Id is made.
                GridBind(Datasource, Titles, ColWidths);
            }
        }
        /// <summary>
        /// 绑定的表
        /// </summary>
        private DataTable Datasource
        {
            get;
            set;
        }
        /// <summary>
        /// 每列宽度
        /// </summary>
        private int[] ColWidths
        {
            get;
            set;
        }
        /// <summary>
        /// 标题
        /// </summary>
        private string[] Titles
        {
            get;
            set;
        }
        /// <summary>
        /// Index 0 holds null so that list index k matches grid column k of the edit row; GridBind
        /// adds only entries whose column width is non-zero, so column 0 is expected to have width
        /// 0.
        /// </summary>
        private List<UserControl> editControls = new List<UserControl>();
        /// <summary>
        /// 新增行的id
        /// </summary>
        public long Id { get; private set; }
        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <param name="titles">表头定义</param>
        /// <param name="colWidths">每列宽度</param>
        public void GridBind(DataTable dt, string[] titles, int[] colWidths, object[] defaultValues=null)
        {
            // Texts are reset on every bind; clearing Items first keeps the two sex entries from
            // being added twice.
            this.btSaveRecord.Text = MainForm.LoadResFromKey("BtnSaveRecord");
            textBoxSex.Items.Clear();
            textBoxSex.Items.Add(MainForm.LoadResFromKey("LabMale"));
            textBoxSex.Items.Add(MainForm.LoadResFromKey("LabFemale"));
            
            this.textBoxDevice.ValueMember = "DeviceId";
            this.textBoxDevice.DisplayMember = "DeviceName";
            // Binding the device view usually selects its first item, so SelectedIndex is set to
            // -1 afterwards to leave no device chosen.
            this.textBoxDevice.DataSource = SysDatabase.Device.DefaultView;
            this.textBoxDevice.SelectedIndex = -1;

            this.Datasource = dt;
            this.ColWidths = colWidths;
            this.Titles=titles;
            // Counts layout rows as they are filled: the edit row takes 0 when AllowAdd is set,
            // and data rows follow.
            int currentRow = 0;
            this.bufferedTableLayoutGrid.SuspendLayout();
            this.transTableLayoutTitle.SuspendLayout();
            //设置列
            this.transTableLayoutTitle.ColumnStyles.Clear();
            this.bufferedTableLayoutGrid.ColumnStyles.Clear();

            // Handlers are removed before Controls.Clear; the row labels and links (those with a
            // row tag) and the title labels are disposed, the edit controls are kept. The rows go
            // once the current event is over, as a click on one of their links may have led here.
            var rows = this.bufferedTableLayoutGrid.Controls.Cast<Control>().Where(c => c.Tag != null).ToList();
            foreach (var btn in this.bufferedTableLayoutGrid.Controls)
            {
                ((Control)btn).Click -= this.CellClick;
                ((Control)btn).Click-= this.Grid_LinkBtn_Click;
            }
            this.bufferedTableLayoutGrid.Controls.Clear();
            // BeginInvoke needs a window handle; before one exists the old row controls are
            // disposed at once.
            if (IsHandleCreated)
                BeginInvoke((Action)(() => rows.ForEach(row => row.Dispose())));
            else
                rows.ForEach(row => row.Dispose());
            this.bufferedTableLayoutGrid.RowStyles.Clear();
            // Title labels carry no click handlers, so they are disposed right away.
            this.transTableLayoutTitle.Controls.Cast<Control>().ToList().ForEach(lbl => lbl.Dispose());
            this.transTableLayoutTitle.Controls.Clear();
            this.bufferedTableLayoutGrid.ColumnCount = titles.Length;
            // Each column gets its width divided by the sum; widths 0, 100, 50, 50 give 0, 0.5,
            // 0.25, 0.25. Percent styles share the space in proportion, so only the ratios matter.
            var totalW =(float)(colWidths.Sum());
            for (int i = 0; i < titles.Length; i++)
            {
                this.bufferedTableLayoutGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent,  colWidths[i] / totalW));
            }
            this.transTableLayoutTitle.ColumnCount = titles.Length;
            List<float> percents = new List<float>();
            for (int i = 0; i < titles.Length; i++)
            {
                var w = colWidths[i] / totalW;
                percents.Add(w);
                this.transTableLayoutTitle.ColumnStyles.Add(new ColumnStyle(SizeType.Percent,  w));
            }
            for (int i = 0; i < titles.Length; i++)
            {
                var lbl = new Label();
                lbl.Text = titles[i];
                lbl.Anchor = AnchorStyles.None;
                lbl.TextAlign = ContentAlignment.MiddleCenter;
                lbl.BackColor = Color.Transparent;
                // Titles 0 to 7 get a header label with their own text, title 9 gets the
                // HeaderOperate text, and title 8 and any title past 9 get no header label.
                if (i < 8)
                {
                    transTableLayoutTitle.Controls.Add(lbl, i, currentRow);
                }
                else if (i == 9)//操作名称
                {
                    lbl.Text = MainForm.LoadResFromKey("HeaderOperate");
                    transTableLayoutTitle.Controls.Add(lbl, i, currentRow);
                }
            }
            // Edit controls are unhooked and the list rebuilt on each bind, which, together with
            // the remove-then-add below, keeps CellClick attached once per control.
            if (AllowAdd)
            {
                foreach (var ctrl in this.editControls)
                {
                    if (ctrl != null)
                    {
                        ctrl.Click -= this.CellClick;
                    }
                }
                this.editControls.Clear();
                this.editControls.Add(null);
                this.editControls.Add(this.textBoxName);
                this.editControls.Add(this.textBoxSex);
                this.editControls.Add(this.textBoxAge);
                this.editControls.Add(this.textBoxMobil);
                this.editControls.Add(this.textBoxCheckTime);
                this.editControls.Add(this.textBoxAddr);
                this.editControls.Add(this.textBoxDevice);
                // defaultValues uses the same indexes as the edit list for 1 to 5; Addr and device
                // are not set from it, and in the else branch CheckTime keeps its value.
                if (defaultValues != null)
                {
                    this.textBoxName.Text = defaultValues[1].ToString();
                    this.textBoxSex.Text = defaultValues[2].ToString();
                    this.textBoxAge.Text = defaultValues[3].ToString();
                    this.textBoxMobil.Text = defaultValues[4].ToString();
                    this.textBoxCheckTime.Value = Convert.ToDateTime(defaultValues[5]);
                }
                else
                {
                    this.textBoxName.Text = string.Empty;
                    this.textBoxSex.Text = string.Empty;
                    this.textBoxDevice.Text = string.Empty;
                    this.textBoxAge.Text = string.Empty;
                    this.textBoxMobil.Text = string.Empty;
                }
                this.bufferedTableLayoutGrid.RowCount++;
                // Id is the current time written as yyyyMMddHHmmss plus one digit of tenths of a
                // second, giving a 15-digit number that changes with each bind.
                Id = Convert.ToInt64(DateTime.Now.ToString("yyyyMMddHHmmssf"));
                // The edit row is 35 pixels high; data rows below are 30.
                this.bufferedTableLayoutGrid.RowStyles.Add(new RowStyle(SizeType.Absolute,35));
                for (int i = 0; i < editControls.Count; i++)
                {
                    if (colWidths[i] != 0)
                    {
                        editControls[i].Dock = DockStyle.Fill;
                        editControls[i].BackColor = Color.Transparent;
                        this.bufferedTableLayoutGrid.Controls.Add(editControls[i], i, currentRow);
                        editControls[i].Click -= this.CellClick;
                        editControls[i].Click += this.CellClick;
                    }
                }
                this.btSaveRecord.Anchor = AnchorStyles.None;
                this.btSaveRecord.Dock = DockStyle.Fill;
                this.btSaveRecord.BackColor = Color.Transparent;
               // The save button goes in the column after the last edit control, column 8 with the
               // eight-entry list.
               this.bufferedTableLayoutGrid.Controls.Add(this.btSaveRecord, editControls.Count, currentRow);
                this.btSaveRecord.Click -= this.SaveBtn_Click;
               this.btSaveRecord.Click += this.SaveBtn_Click;
                currentRow++;
            }
            //数据记录
            
            var padding = new Padding(3);
            foreach (var row in dt.Rows)
            {
                this.bufferedTableLayoutGrid.RowCount++;
                this.bufferedTableLayoutGrid.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
                // The first titles.Length-4 columns get labels filled by DataTable column index i,
                // so the table's column order must match the titles; with 10 titles, columns 0 to
                // 5 are labels and 6 to 9 are links.
                for (int i = 0; i < titles.Length-4; i++)
                {
                    if(colWidths[i]!=0)
                    {
                        var lbl = new Label();
                        lbl.Text = ((DataRow)row)[i].ToString();
                        lbl.Anchor = AnchorStyles.None;
                        lbl.Dock = DockStyle.Fill;
                        lbl.Padding = padding;
                        lbl.BackColor = Color.Transparent;
                        this.bufferedTableLayoutGrid.Controls.Add(lbl, i, currentRow);
                        lbl.Click += this.CellClick;

                        // CellClick casts this Tag, so every data label is given one.
                        lbl.Tag = new KeyValuePair<int, DataRow>(currentRow, (DataRow)row);
                    }
                }
                // The last four columns hold link labels whose text is the title;
                // Grid_LinkBtn_Click picks the action from that text.
                for (int i = titles.Length - 4; i < titles.Length; i++)
                {
                    var lnkBtn = new LinkLabel();
                    lnkBtn.Text = titles[i];
                    lnkBtn.Dock = DockStyle.Fill;
                    lnkBtn.AutoSize = true;
                    lnkBtn.BackColor = Color.Transparent;
                    this.bufferedTableLayoutGrid.Controls.Add(lnkBtn, i, currentRow);
                    lnkBtn.Tag = new KeyValuePair<int, DataRow>(currentRow, (DataRow)row);
                    lnkBtn.Click += this.Grid_LinkBtn_Click;
                }
                currentRow++;
            }
            this.bufferedTableLayoutGrid.ResumeLayout();
            this.transTableLayoutTitle.ResumeLayout();
        }


        /// <summary>
        /// A blank or whitespace-only name stops the save before any row is touched, and IsModify
        /// is left as it was.
        /// </summary>
        private void SaveBtn_Click(object sender, EventArgs e)
        {
            if (((UITextBox)this.editControls[1]).Text.Trim().Length == 0)
            {
                MessageBox.Show(MainForm.LoadResFromKey("MsgNameVerify"));
                return;
            }
            this.UpdateNewRow();
            // The edit fields are cleared only when saving succeeds, so after a failure the input
            // is still there to retry.
            if (this.SaveData())
            {
                OnSaved?.Invoke();
                ((UITextBox)this.editControls[1]).Text = string.Empty;
                ((UIComboBox)this.editControls[2]).Text = string.Empty;
                ((UITextBox)this.editControls[3]).Text = string.Empty;
                ((UITextBox)this.editControls[4]).Text = string.Empty;
                ((UIDatetimePicker)this.editControls[5]).Text = string.Empty;
                ((UITextBox)this.editControls[6]).Text = string.Empty;
                ((UIComboBox)this.editControls[7]).SelectedIndex = -1;
            }
            IsModify = false;
        }

        public void OnInputLanguageChange(Language language)
        {
            // Returns at once; a language change alters nothing until the next GridBind reloads
            // the texts.
            return;
        }

        private void Grid_LinkBtn_Click(object sender, EventArgs e)
        {
            var ctrl = sender as Control;
            if (ctrl != null)
            {
                // Only link labels made by GridBind are wired to this handler, and each gets a
                // Tag, so the cast finds a row pair.
                var kvp = (KeyValuePair<int, DataRow>)ctrl.Tag;
                SelRowIndex = Convert.ToInt32(kvp.Key.ToString());
                this.CurrentRow = kvp.Value;
                // The action is chosen by comparing the link text with resource texts, so the
                // titles passed to GridBind must equal those texts for a link to do anything.
                if (ctrl.Text == MainForm.LoadResFromKey("BtnDel"))
                {
                    this.DeleteCurrentRow();
                }
                else if(ctrl.Text == MainForm.LoadResFromKey("TreatmentPrinterTittle"))//查询最大的id的那一条
                {
                     // max(id) finds the latest Treatment row for this patient; DBNull means the
                     // patient has none.
                     var  treatMaxId = SQLiteHelper.ExecuteScalar("select max(id) from  Treatment where  PID="+ Convert.ToInt64(CurrentRow["Id"]), null);
                    if (treatMaxId== DBNull.Value)
                    {
                        MessageBox.Show("not record found！");
                        return;

                    }
                    // The report is built from the first row of the result, and the using block
                    // disposes the dialog once it closes.
                    var dttb = SQLiteHelper.QueryTable("select * from Treatment where id=" + Convert.ToInt64(treatMaxId), null, "Treatment");
                    using (var report = new FormReport(dttb.Rows[0]))
                        report.ShowDialog();
                }
                else if(ctrl.Text == MainForm.LoadResFromKey("StartCheck"))
                {
                    OnStartCheck?.Invoke();
                }
                else if(ctrl.Text == MainForm.LoadResFromKey("Modify"))
                {
                    // Loads CurrentRow into the edit controls and sets modify mode, so the next
                    // save writes back into this row instead of adding one.
                    this.IsModify = true;
                    ((UITextBox)this.editControls[1]).Text = this.CurrentRow["Name"].ToString();
                    ((UIComboBox)this.editControls[2]).Text = this.CurrentRow["Sex"].ToString();
                    ((UITextBox)this.editControls[3]).Text = this.CurrentRow["Age"].ToString();
                    ((UITextBox)this.editControls[4]).Text =this.CurrentRow["Mobil"].ToString();
                    ((UIDatetimePicker)this.editControls[5]).Value =Convert.ToDateTime(this.CurrentRow["CheckTime"]);
                    ((UITextBox)this.editControls[6]).Text = this.CurrentRow["Addr"].ToString();

                     // Rows.Find looks up by primary key on SysDatabase.Device, and the row's
                     // position in Rows becomes the combo index; that matches only while
                     // DefaultView shows rows in table order.
                     var posdr = SysDatabase.Device.Rows.Find(this.CurrentRow["DeviceId"]);
                     var pos = SysDatabase.Device.Rows.IndexOf(posdr);
                    this.textBoxDevice.SelectedIndex = pos;
                    this.textBoxDevice.Invalidate();


                }
            }
        }

        public event Action OnStartCheck;

     
        private void bufferedTableLayoutGrid_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            // Draws a top border on every cell, then fills the selected row gray, except layout
            // row 0 when AllowAdd is set, since that row is the edit row.
            Pen p = new Pen(Color.DarkGray);
            p.Width = 1f;
            e.Graphics.DrawLine(p, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Right, e.CellBounds.Top);
            p.Dispose();
            if (e.Row == SelRowIndex)
            {
                if (e.Row != 0)
                {
                    e.Graphics.FillRectangle(Brushes.LightGray, e.CellBounds);
                }
                else
                {
                    if (!AllowAdd)
                    {
                        e.Graphics.FillRectangle(Brushes.LightGray, e.CellBounds);
                    }
                }
            }

        }
        /// <summary>
        /// Handler is empty; grid clicks are handled by the Click events of the cell controls.
        /// </summary>
        private void bufferedTableLayoutGrid_MouseClick(object sender, MouseEventArgs e)
        {

        }
    }
}
