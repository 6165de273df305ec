/*
 * Lets the user search patients by check-time range, name fragment and phone fragment, page
 * through the matches in a grid, and hand a chosen row back to the caller. roundButtonQuery_Click
 * counts the matches, rebuilds the page list and loads the first page.
 * uiComboBoxPage_SelectedIndexChanged reloads only the picked page, rebuilding the same filter
 * from the current field values. The caller reads SelectRow once the form closes with
 * DialogResult.OK, which happens either when a check is started on the current row or when a new
 * row is saved. Dragging the top panel with the left button moves the borderless form.
 */
using log4net;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ObroVel.WinFormCtl;
using System.Data.SQLite;

namespace ObroVel
{
    public partial class PatientMgrForm : FormRound
    {
        /// <summary>
        /// Number of Patient rows that matched the last full query; only roundButtonQuery_Click
        /// sets it.
        /// </summary>
        int m_total;
        /// <summary>
        /// 当前第几页
        /// </summary>
        int m_pageIndex;
        /// <summary>
        /// Rows per page, used both as the LIMIT count and as the divisor for the page total.
        /// </summary>
        int m_pageNum=20;
        public object PID;
        /// <summary>
        /// Keeps the designer's Manual start position and the page box's default drop-down style.
        /// </summary>
        public PatientMgrForm()
        {
            // Must run first, because every following line touches controls created by the
            // designer.
            InitializeComponent();
            FormBorderStyle = FormBorderStyle.None;
            gridUserControl1.TitleHeight = 45;
            gridUserControl1.AllowAdd = true;
            // First day of the current month at midnight; on the 15th, for example, AddDays(-14)
            // lands on the 1st and .Date drops the time.
            uiDatePickerStart.Value = DateTime.Now.AddDays(1 - DateTime.Now.Day).Date;
            // First of next month minus one second, e.g. Jan 31 23:59:59. The query keeps only the
            // date and adds a day, so the exclusive bound becomes Feb 1 00:00.
            uiDatePickerEnd.Value = DateTime.Now.AddDays(1 - DateTime.Now.Day).Date.AddMonths(1).AddSeconds(-1);
            // The first query runs here, before OnSaved is subscribed and before the labels get
            // localized text.
            roundButtonQuery_Click(roundButtonQuery, EventArgs.Empty);
            gridUserControl1.OnSaved += GridUserControl1_OnSaved;
            labelName.Text = MainForm.LoadResFromKey("LabName");
            labelTel.Text = MainForm.LoadResFromKey("LabPhone");

            roundButtonQuery.Text = MainForm.LoadResFromKey("BtnSearch");
            labelDate.Text = MainForm.LoadResFromKey("LabTime");
            labelto.Text = MainForm.LoadResFromKey("LabTimeTo");
            roundButtonQuery.Text = MainForm.LoadResFromKey("BtnSearch");
            labelTitle.Text = MainForm.LoadResFromKey("TreatmentManagerTittle");
            labelPage.Text = MainForm.LoadResFromKey("Page");
            labelPageNum.Text = MainForm.LoadResFromKey("PageNum");

            this.ShowInTaskbar = false;
            gridUserControl1.OnStartCheck += GridUserControl1_OnStartCheck;
        }
        /// <summary>
        /// Also centers the form and sets the page box to DropDownList style.
        /// </summary>
        public PatientMgrForm(object pid)
        {
            InitializeComponent();
            uiComboBoxPage.DropDownStyle = UIDropDownStyle.DropDownList;
            // Must be set before the query below, which binds it as @PID.
            PID = pid;
            this.StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.None;
            gridUserControl1.TitleHeight = 45;
            gridUserControl1.AllowAdd = true;
            uiDatePickerStart.Value = DateTime.Now.AddDays(1 - DateTime.Now.Day).Date;
            uiDatePickerEnd.Value = DateTime.Now.AddDays(1 - DateTime.Now.Day).Date.AddMonths(1).AddSeconds(-1);
            roundButtonQuery_Click(roundButtonQuery, EventArgs.Empty);
            gridUserControl1.OnSaved += GridUserControl1_OnSaved;
            labelName.Text = MainForm.LoadResFromKey("LabName");
            labelTel.Text = MainForm.LoadResFromKey("LabPhone");

            roundButtonQuery.Text = MainForm.LoadResFromKey("BtnSearch");
            labelDate.Text = MainForm.LoadResFromKey("LabTime");
            labelto.Text = MainForm.LoadResFromKey("LabTimeTo");
            roundButtonQuery.Text = MainForm.LoadResFromKey("BtnSearch");
            labelTitle.Text = MainForm.LoadResFromKey("TreatmentManagerTittle");
            labelPage.Text = MainForm.LoadResFromKey("Page"); 
            labelPageNum.Text = MainForm.LoadResFromKey("PageNum");

            this.ShowInTaskbar = false;
            gridUserControl1.OnStartCheck += GridUserControl1_OnStartCheck;
        }

        /// <summary>
        /// 开始诊疗
        /// </summary>
        private void GridUserControl1_OnStartCheck()
        {
            // Forwards the grid's start request, which may close the dialog with OK.
            this.uiButtonStart_Click();
        }

        private void GridUserControl1_OnSaved()
        {
            // Re-runs the full query after a grid save, so the count and page list include the
            // saved rows and the view returns to page one.
            roundButtonQuery_Click(roundButtonQuery, EventArgs.Empty);
        }

        private void PatientMgrForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on in the designer, so Escape arrives here even when a child control
            // has focus.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
                return;
            }
        }

        public DataRow NewRow => gridUserControl1.NewRow;

        public DataRow CurrentRow => gridUserControl1.CurrentRow;
        /// <summary>
        /// Opens a report on the selected patient's Treatment row with the highest id.
        /// </summary>
        private void uiButton2_Click(object sender, EventArgs e)
        {
            if (gridUserControl1.CurrentRow == null)
            {
                MessageBox.Show(MainForm.LoadResFromKey("please select data"));
                return;
            }
            var maxid = SQLiteHelper.ExecuteScalar("select max(id) from  Treatment where  PID=" + gridUserControl1.CurrentRow["Id"], null);
            // A patient with no treatments gives a NULL max; -1 then matches no row, so the
            // not-found message shows.
            if (maxid == DBNull.Value)
                maxid = -1;
            var dt =SQLiteHelper.QueryTable("select * from Treatment where id=" + maxid, null, "Treatment");
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("not record found！");
                return;
            }
            // The report form is disposed once its modal dialog closes.
            using (FormReport f = new FormReport(dt.Rows[0]))
                f.ShowDialog();
        }

        private void pictureBoxClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void uiButtonDelete_Click(object sender, EventArgs e)
        {
            gridUserControl1.DeleteCurrentRow();
        }

        private void roundButtonQuery_Click(object sender, EventArgs e)
        {

            // The trimmed name is written back so the box shows exactly the text used in the
            // filter.
            uiTextBoxName.Text = uiTextBoxName.Text.Trim();
            // @end is the day after the end date, so CheckTime<@end still includes the whole end
            // day; an end of 2022-01-31 gives 2022-02-01 00:00. The parentheses in the SQL make
            // the name and phone clauses apply to every OR branch.
            List<SQLiteParameter> parameters = new List<SQLiteParameter> {
                    new SQLiteParameter { ParameterName="@Start", Value=uiDatePickerStart.Value.Date, DbType=DbType.DateTime } ,
                    new SQLiteParameter { ParameterName="@end", Value=uiDatePickerEnd.Value.Date.AddDays(1), DbType=DbType.DateTime },
                    new SQLiteParameter { ParameterName="@PID", Value=PID ?? DBNull.Value }
                };
            // An empty field adds neither a clause nor a parameter, which keeps the SQL and the
            // parameter list in step.
            string namesql = uiTextBoxName.Text.Length == 0 ? "" : "and name like @Name";
            string phonesql = uiTextBoxTel.Text.Length == 0 ? "" : "and Mobil like @Mobil";
            if (namesql.Length > 0)
                parameters.Add(new SQLiteParameter("@Name", "%" + uiTextBoxName.Text + "%"));
            if (phonesql.Length > 0)
                parameters.Add(new SQLiteParameter("@Mobil", "%" + uiTextBoxTel.Text + "%"));

            //获取完整记录
            string sql = $"Select count(*)  from Patient where (CheckTime>=@Start and CheckTime<@end or id=10000 or id=@PID)  {namesql} {phonesql} order by id desc";

            m_total = Convert.ToInt32(SQLiteHelper.ExecuteScalar(sql, parameters.ToArray()));
            m_pageIndex = 0;
            // Ceiling division: 45 rows at 20 per page gives 2 + 1 = 3 pages, 40 rows gives 2, and
            // 0 rows gives 0.
            int pageNums = m_total / m_pageNum + (m_total % m_pageNum == 0 ? 0 : 1);
            uiComboBoxPage.Items.Clear();
            for (int i = 1; i <= pageNums; i++)
            {
                uiComboBoxPage.Items.Add(i);
            }
            // With no pages the box is left blank instead of showing "1".
            if (pageNums > 0)
            {
                uiComboBoxPage.Text = "1";
            }
            else
            {
                uiComboBoxPage.Text = "";
            }
            labelPages.Text = $"{MainForm.LoadResFromKey("Sum")}{pageNums.ToString()}{MainForm.LoadResFromKey("Page")}";

            //获取获取的记录
            string limit = "limit " + (m_pageIndex * m_pageNum).ToString() + "," + m_pageNum;
            DataTable dt = SQLiteHelper.QueryTable($"Select Id,Name,Sex,Age,Mobil,CheckTime,Addr,DeviceName,Advice,Result,DeviceId from Patient where (CheckTime>=@Start and CheckTime<@end or id=10000 or id=@PID)  {namesql} {phonesql}  order by id desc  {limit}", parameters.ToArray(), "Patient");
            // The twelve titles and the twelve widths passed to GridBind line up by position, with
            // Id first.
            string[] titles = { "Id", MainForm.LoadResFromKey("LabName").Replace(":", ""),
                MainForm.LoadResFromKey("LabSex").Replace(":", ""),
                MainForm.LoadResFromKey("LabAge").Replace(":", ""),
                MainForm.LoadResFromKey("LabPhone").Replace(":", ""),
                MainForm.LoadResFromKey("fist come time") ,
                MainForm.LoadResFromKey("addr"),
                MainForm.LoadResFromKey("device"),
                MainForm.LoadResFromKey("BtnDel"),
                MainForm.LoadResFromKey("Modify"),
                MainForm.LoadResFromKey("TreatmentPrinterTittle"),
                MainForm.LoadResFromKey("StartCheck")
                 };
            gridUserControl1.GridBind(dt, titles, new int[] { 0, 4, 4, 5, 7, 8, 8, 8, 5, 8, 8,7 },null);
        }

        private void bufferedPanelMain_Paint(object sender, PaintEventArgs e)
        {
            // Fills a 40-pixel RoyalBlue band across the top, behind the white title label and the
            // close image.
            e.Graphics.FillRectangle(Brushes.RoyalBlue, 0, 0, this.Width, 40);
        }

        private void uiButtonStart_Click()
        {
            // With no row selected the dialog stays open.
            if (CurrentRow == null)
            {
                MessageBox.Show(MainForm.LoadResFromKey("plelase select data"));
                return;
            }
            try
            {
                // SelectRow is assigned before DialogResult, because setting DialogResult on a
                // modal form closes it and the caller then reads SelectRow.
                SelectRow = CurrentRow;
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(MainForm.LoadResFromKey("save failed") + ex.Message);
            }
        }

        /// <summary>
        /// 当前选中用户
        /// </summary>
        public DataRow SelectRow { get; set; }

        /// <summary>
        /// Pushes the grid's edits into NewRow and then saves. If SaveData throws, DialogResult
        /// stays unset and the form stays open, but SelectRow already points at NewRow.
        /// </summary>
        private void uiButtonSave_Click(object sender, EventArgs e)
        {
            gridUserControl1.UpdateNewRow();
            try
            {
                SelectRow = NewRow;
                gridUserControl1.SaveData();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(MainForm.LoadResFromKey("save failed") + ex.Message);
            }
        }

        /// <summary>
        /// Sending a non-client left-button-down with HTCAPTION makes Windows treat the click as a
        /// title-bar press and start its own window move.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HTCAPTION = 2;
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        private static extern int SendMessageUser32(int hwnd, int wMsg, int wParam, int lParam);
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        private static extern int ReleaseCaptureUser32();

        /// <summary>
        /// user32's SendMessage; where user32 is missing (Mono) this stand-in does nothing, so the
        /// form stays where it is.
        /// </summary>
        private static int SendMessage(int hwnd, int wMsg, int wParam, int lParam)
        {
            // Only DLL and entry-point load failures are swallowed; any other exception propagates
            // to the caller.
            try
            {
                return SendMessageUser32(hwnd, wMsg, wParam, lParam);
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                return 0;
            }
        }

        /// <summary>
        /// user32's ReleaseCapture; where user32 is missing (Mono) this stand-in does nothing.
        /// </summary>
        private static int ReleaseCapture()
        {
            try
            {
                return ReleaseCaptureUser32();
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                return 0;
            }
        }

        private void bufferedPanel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Mouse capture is released first so the synthesized caption press can take over
                // the drag.
                ReleaseCapture();
                SendMessage(Handle.ToInt32(), WM_NCLBUTTONDOWN, HTCAPTION, 0);
            }
        }

        /// <summary>
        /// Loads only the chosen page and leaves m_total and the page list unchanged. The filter is
        /// read from the fields as they are now, so edits made since the last query apply to this
        /// page without a recount.
        /// </summary>
        private void uiComboBoxPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            uiTextBoxName.Text = uiTextBoxName.Text.Trim();
            List<SQLiteParameter> parameters = new List<SQLiteParameter> {
                    new SQLiteParameter { ParameterName="@Start", Value=uiDatePickerStart.Value.Date, DbType=DbType.DateTime } ,
                    new SQLiteParameter { ParameterName="@end", Value=uiDatePickerEnd.Value.Date.AddDays(1), DbType=DbType.DateTime },
                    new SQLiteParameter { ParameterName="@PID", Value=PID ?? DBNull.Value }
                };
            string namesql = uiTextBoxName.Text.Length == 0 ? "" : "and name like @Name";
            string phonesql = uiTextBoxTel.Text.Length == 0 ? "" : "and Mobil like @Mobil";
            if (namesql.Length > 0)
                parameters.Add(new SQLiteParameter("@Name", "%" + uiTextBoxName.Text + "%"));
            if (phonesql.Length > 0)
                parameters.Add(new SQLiteParameter("@Mobil", "%" + uiTextBoxTel.Text + "%"));
            // SelectedIndex is zero-based, so choosing item 3 gives index 2 and the clause "limit
            // 40,20".
            m_pageIndex = uiComboBoxPage.SelectedIndex;

            //获取获取的记录
            string limit = "limit " + (m_pageIndex * m_pageNum).ToString() + "," + m_pageNum;
            DataTable dt = SQLiteHelper.QueryTable($"Select Id,Name,Sex,Age,Mobil,CheckTime,Addr,DeviceName,Advice,Result,DeviceId from Patient  where (CheckTime>=@Start and CheckTime<@end or id=10000 or id=@PID)  {namesql} {phonesql}  order by id desc {limit} ", parameters.ToArray(), "Patient");
            string[] titles = { "Id", MainForm.LoadResFromKey("LabName").Replace(":",""),
                    MainForm.LoadResFromKey("LabSex").Replace(":",""),
                    MainForm.LoadResFromKey("LabAge").Replace(":",""),
                    MainForm.LoadResFromKey("LabPhone").Replace(":",""),
                    MainForm.LoadResFromKey("fist come time") ,
                    MainForm.LoadResFromKey("addr"),
                    MainForm.LoadResFromKey("device"),
                    MainForm.LoadResFromKey("BtnDel"),
                    MainForm.LoadResFromKey("Modify"),
                    MainForm.LoadResFromKey("TreatmentPrinterTittle"),
                    MainForm.LoadResFromKey("StartCheck")
            };
            gridUserControl1.GridBind(dt, titles, new int[] { 0, 4, 4, 5, 7, 8, 8, 8, 5, 8, 8,7 },null);
        }
    }
}
