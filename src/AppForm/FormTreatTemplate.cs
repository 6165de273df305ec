/*
 * Lets the user view, create, edit and delete treatment templates kept in the SQLite table
 * TreatmentTemplate. The constructor loads that table into tempTable and fills the template list
 * with one MyKV (Id, Name) per row. TempId is the state the handlers share: choosing a list entry
 * sets it and copies that row into the editors, while Add sets a fresh value and clears the
 * editors. Save finds or creates the row for TempId, writes the editors into it, stores the table
 * and then adds or renames the list entry. Delete removes the row for TempId in the database,
 * reloads the table and rebuilds the list.
 */
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ObroVel.AppForm
{
    public class FormTreatTemplate : Form
    {


        /// <summary>
        /// The designer controls must exist before their texts can be set, so InitializeComponent
        /// runs first; tempTable is then loaded before the list is filled from it.
        /// </summary>
        public FormTreatTemplate()
        {

            InitializeComponent();

            labelResult.Text = MainForm.LoadResFromKey("HeaderDescription");
            labelAllTemp.Text = MainForm.LoadResFromKey("labelAllTemp");
            labeltempName.Text = MainForm.LoadResFromKey("labeltempName");
            labetempType.Text = MainForm.LoadResFromKey("labetempType");
            labelAdvice.Text = MainForm.LoadResFromKey("Addvice");
            tempTable = SQLiteHelper.LoadDataTable("TreatmentTemplate");


            uiButtonAdd.Text = MainForm.LoadResFromKey("uiButtonAdd");
            uiButtonSaveBtn.Text = MainForm.LoadResFromKey("uiButtonSaveBtn");
            uiButtonDel.Text = MainForm.LoadResFromKey("uiButtonDel");
            uiButtonClose.Text = MainForm.LoadResFromKey("uiButtonClose");

            this.Text = MainForm.LoadResFromKey("tempset");

            // Each entry's ToString returns the name, so the list shows names while each item
            // keeps its numeric Id for lookups.
            foreach (DataRow item in tempTable.Rows)
            {
                uiComboBoxAllTemp.Items.Add(new MyKV<long, string>(Convert.ToInt64(item["Id"]), item["Name"].ToString()));
            }
            // A template's kind is stored as its index in this array, so the order of these five
            // entries decides what every stored kind value means.
            string[] knds = new string[] {
                MainForm.LoadResFromKey("gingivitis"),  //"牙龈炎",
                MainForm.LoadResFromKey("decayed tooth"),  //"龋齿",
                MainForm.LoadResFromKey("dental calculus"),  //"牙结石",
                MainForm.LoadResFromKey("wearing facet"),   //"磨耗面",
                MainForm.LoadResFromKey("lingual fossa deformity")  //"舌窝畸形"
             };
            uiComboBoxKnd.Items.AddRange(knds);

            uiButtonAdd.FillColor = System.Drawing.Color.FromArgb(19, 89, 185);
            uiButtonClose.FillColor =System.Drawing.Color.FromArgb(19, 89, 185);
            uiButtonDel.FillColor = System.Drawing.Color.FromArgb(19, 89, 185);
            uiButtonClose.FillColor = System.Drawing.Color.FromArgb(19, 89, 185);
            uiButtonSaveBtn.FillColor = System.Drawing.Color.FromArgb(19, 89, 185);

            // The zh-CN language gets a 10-point font and every other language 9 points; the
            // labels and buttons below all reuse this font.
            if (AppConfig.Lange.Key == "zh-CN")
            {
                labelResult.Font = new System.Drawing.Font("微软雅黑", 10F);
            }
            else
            {
                labelResult.Font = new System.Drawing.Font("微软雅黑", 9F);
            }

            labelAllTemp.Font = labelResult.Font;
            labeltempName.Font = labelResult.Font;
            labetempType.Font = labelResult.Font;
            labelAdvice.Font = labelResult.Font;

            uiButtonAdd.Font = labelResult.Font;
            uiButtonSaveBtn.Font = labelResult.Font;
            uiButtonDel.Font = labelResult.Font;
            uiButtonClose.Font = labelResult.Font;
        }


        private void uiButtonSaveBtn_Click(object sender, EventArgs e)
        {
            // The trimmed name is written back into the box, so the stored name has no outer
            // spaces and a name of only spaces counts as empty.
            uiTextBoxName.Text = uiTextBoxName.Text.Trim();
            if (uiTextBoxName.Text.Length == 0)
            {
                MessageBox.Show("名称不能为空！");
                return;
            }
            try
            {
                // Rows.Find looks up the table's primary key; no match means TempId is not yet in
                // tempTable, for example right after Add, so a new row with that Id is created.
                var row = tempTable.Rows.Find(this.TempId);
                bool isNew = false;
                if (row == null)
                {
                    isNew = true;
                    row = tempTable.NewRow();
                    row["Id"] = TempId;
                }

                // SelectedIndex is -1 when no kind is chosen, and that value is stored as it is.
                row["knd"] = uiComboBoxKnd.SelectedIndex;
                row["Name"] = this.uiTextBoxName.Text;
                row["Result"] = this.uiRichTextBoxResult.Text;
                row["Advice"] = this.uiRichTextBoxAdvice.Text;
                if (isNew)
                {
                    // Only a new row is added to the table; an existing row was changed in place
                    // above.
                    tempTable.Rows.Add(row);
                }
                SQLiteHelper.SaveOneDataTable(tempTable);
                // The list entry is added, or renamed, only after the database save returned
                // without throwing; a template whose first save failed is added on the next.
                var index = this.uiComboBoxAllTemp.Items.Cast<MyKV<long, string>>().ToList().FindIndex(kv => kv.Key == TempId);
                if (index < 0)
                {
                    this.uiComboBoxAllTemp.Items.Add(new MyKV<long, string>(Convert.ToInt64(row["Id"]), row["Name"].ToString()));
                }
                else
                {
                    this.uiComboBoxAllTemp.Items[index] = new MyKV<long, string>(Convert.ToInt64(row["Id"]), row["Name"].ToString());
                }
                MessageBox.Show(MainForm.LoadResFromKey("save sucess"));
            }
            catch (Exception ex)
            {
                // On any error the exception is logged and shown, and the template list is left as
                // it was.
                Program.Loger.Error(ex);
                MessageBox.Show(MainForm.LoadResFromKey("save failed") + "\r\n" + ex.Message);
            }

        }


        /// <summary>
        /// Id of the template shown in the editors; Add and a list selection set it, Save and
        /// Delete read it.
        /// </summary>
        private long TempId { get; set; }

        private void uiButtonAdd_Click(object sender, EventArgs e)
        {
            // The format gives 14 digits of date and time plus one digit of tenths of a second, so
            // the 15-digit number fits in a long; two Adds within the same tenth of a second give
            // the same Id.
            this.TempId = Convert.ToInt64(DateTime.Now.ToString("yyyyMMddHHmmssf"));
            this.uiComboBoxKnd.SelectedIndex = 0;
            uiTextBoxName.Text = "";
            uiRichTextBoxAdvice.Text = "";
            uiRichTextBoxResult.Text = "";

        }

        private DataTable tempTable;
        /// <summary>
        /// SelectedItem is null when nothing is selected, and then the editors are left unchanged;
        /// TempId is set even if no row matches.
        /// </summary>
        private void uiComboBoxAllTemp_SelectedIndexChanged(object sender, EventArgs e)
        {
            var kv = (MyKV<long, string>)uiComboBoxAllTemp.SelectedItem;
            if (kv != null)
            {
                TempId = kv.Key;
                var row = tempTable.Rows.Find(this.TempId);

                if (row != null)
                {
                    this.uiTextBoxName.Text = row["Name"].ToString();
                    uiRichTextBoxAdvice.Text = row["Advice"].ToString();
                    uiRichTextBoxResult.Text = row["Result"].ToString();
                    // The stored kind index selects the matching entry of the kind list.
                    uiComboBoxKnd.SelectedIndex = Convert.ToInt32(row["Knd"]);
                }
            }
        }
        /// <summary>
        /// Read-only key and value pair whose ToString returns only the value, which is the text a
        /// combo box shows for the item.
        /// </summary>
        private class MyKV<K, V>
        {
            private K k;
            private V v;

            public MyKV(K k, V v)
            {
                this.k = k;
                this.v = v;
            }
            public K Key { get { return k; } }
            public V Value { get { return v; } }
            public override string ToString()
            {
                return v.ToString();
            }
        }

        /// <summary>
        /// After confirmation the row is deleted directly in the database; tempTable is reloaded
        /// from the database rather than edited, and the list is rebuilt from it. TempId is not
        /// reset, so a later Save creates the row again under the same Id.
        /// </summary>
        private void uiButtonDel_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("确实要删除当前模板吗？", "提示", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
            {
                SQLiteHelper.ExecuteNonQuery("delete from TreatmentTemplate where id= " + this.TempId.ToString());
                tempTable = SQLiteHelper.LoadDataTable("TreatmentTemplate");

                this.uiTextBoxName.Text = string.Empty;
                uiRichTextBoxAdvice.Text = string.Empty;
                uiRichTextBoxResult.Text = string.Empty;
                // An index of -1 leaves the kind list with no selection.
                uiComboBoxKnd.SelectedIndex =-1;
                uiComboBoxAllTemp.Items.Clear();
                foreach (DataRow item in tempTable.Rows)
                {
                    uiComboBoxAllTemp.Items.Add(new MyKV<long, string>(Convert.ToInt64(item["Id"]), item["Name"].ToString()));
                }
            }



        }

        private void uiButtonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void labelResult_Click(object sender, EventArgs e)
        {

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
            this.uiRichTextBoxAdvice = new Sunny.UI.UIRichTextBox();
            this.uiRichTextBoxResult = new Sunny.UI.UIRichTextBox();
            this.labelAdvice = new System.Windows.Forms.Label();
            this.labelResult = new System.Windows.Forms.Label();
            this.labeltempName = new System.Windows.Forms.Label();
            this.uiTextBoxName = new Sunny.UI.UITextBox();
            this.uiButtonSaveBtn = new Sunny.UI.UIButton();
            this.uiButtonClose = new Sunny.UI.UIButton();
            this.uiComboBoxAllTemp = new Sunny.UI.UIComboBox();
            this.labelAllTemp = new System.Windows.Forms.Label();
            this.uiButtonDel = new Sunny.UI.UIButton();
            this.uiButtonAdd = new Sunny.UI.UIButton();
            this.labetempType = new System.Windows.Forms.Label();
            this.uiComboBoxKnd = new Sunny.UI.UIComboBox();
            this.SuspendLayout();
            // 
            // uiRichTextBoxAdvice
            // 
            this.uiRichTextBoxAdvice.AutoWordSelection = true;
            this.uiRichTextBoxAdvice.FillColor = System.Drawing.Color.White;
            this.uiRichTextBoxAdvice.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.uiRichTextBoxAdvice.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiRichTextBoxAdvice.Location = new System.Drawing.Point(95, 280);
            this.uiRichTextBoxAdvice.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiRichTextBoxAdvice.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiRichTextBoxAdvice.Name = "uiRichTextBoxAdvice";
            this.uiRichTextBoxAdvice.Padding = new System.Windows.Forms.Padding(2);
            this.uiRichTextBoxAdvice.Size = new System.Drawing.Size(647, 111);
            this.uiRichTextBoxAdvice.Style = Sunny.UI.UIStyle.Custom;
            this.uiRichTextBoxAdvice.TabIndex = 16;
            this.uiRichTextBoxAdvice.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiRichTextBoxAdvice.WordWrap = true;
            // 
            // uiRichTextBoxResult
            // 
            this.uiRichTextBoxResult.AutoWordSelection = true;
            this.uiRichTextBoxResult.FillColor = System.Drawing.Color.White;
            this.uiRichTextBoxResult.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.uiRichTextBoxResult.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiRichTextBoxResult.Location = new System.Drawing.Point(98, 128);
            this.uiRichTextBoxResult.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiRichTextBoxResult.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiRichTextBoxResult.Name = "uiRichTextBoxResult";
            this.uiRichTextBoxResult.Padding = new System.Windows.Forms.Padding(2);
            this.uiRichTextBoxResult.Size = new System.Drawing.Size(647, 124);
            this.uiRichTextBoxResult.Style = Sunny.UI.UIStyle.Custom;
            this.uiRichTextBoxResult.TabIndex = 15;
            this.uiRichTextBoxResult.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiRichTextBoxResult.WordWrap = true;
            // 
            // labelAdvice
            // 
            this.labelAdvice.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold);
            this.labelAdvice.Location = new System.Drawing.Point(14, 282);
            this.labelAdvice.Name = "labelAdvice";
            this.labelAdvice.Size = new System.Drawing.Size(82, 26);
            this.labelAdvice.TabIndex = 14;
            this.labelAdvice.Text = "治疗建议：";
            this.labelAdvice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelResult
            // 
            this.labelResult.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold);
            this.labelResult.Location = new System.Drawing.Point(0, 128);
            this.labelResult.Name = "labelResult";
            this.labelResult.Size = new System.Drawing.Size(96, 26);
            this.labelResult.TabIndex = 13;
            this.labelResult.Text = "检查结果：";
            this.labelResult.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelResult.Click += new System.EventHandler(this.labelResult_Click);
            // 
            // labeltempName
            // 
            this.labeltempName.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold);
            this.labeltempName.Location = new System.Drawing.Point(0, 54);
            this.labeltempName.Name = "labeltempName";
            this.labeltempName.Size = new System.Drawing.Size(96, 26);
            this.labeltempName.TabIndex = 17;
            this.labeltempName.Text = "名称：";
            this.labeltempName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // uiTextBoxName
            // 
            this.uiTextBoxName.ButtonSymbol = 61761;
            this.uiTextBoxName.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTextBoxName.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiTextBoxName.Location = new System.Drawing.Point(98, 49);
            this.uiTextBoxName.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiTextBoxName.Maximum = 2147483647D;
            this.uiTextBoxName.Minimum = -2147483648D;
            this.uiTextBoxName.MinimumSize = new System.Drawing.Size(1, 16);
            this.uiTextBoxName.Name = "uiTextBoxName";
            this.uiTextBoxName.Size = new System.Drawing.Size(462, 29);
            this.uiTextBoxName.TabIndex = 18;
            this.uiTextBoxName.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uiButtonSaveBtn
            // 
            this.uiButtonSaveBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiButtonSaveBtn.FillColor = System.Drawing.Color.RoyalBlue;
            this.uiButtonSaveBtn.FillColor2 = System.Drawing.Color.Blue;
            this.uiButtonSaveBtn.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButtonSaveBtn.Location = new System.Drawing.Point(273, 428);
            this.uiButtonSaveBtn.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiButtonSaveBtn.Name = "uiButtonSaveBtn";
            this.uiButtonSaveBtn.Radius = 16;
            this.uiButtonSaveBtn.Size = new System.Drawing.Size(88, 35);
            this.uiButtonSaveBtn.Style = Sunny.UI.UIStyle.Custom;
            this.uiButtonSaveBtn.TabIndex = 25;
            this.uiButtonSaveBtn.Text = "保存";
            this.uiButtonSaveBtn.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButtonSaveBtn.Click += new System.EventHandler(this.uiButtonSaveBtn_Click);
            // 
            // uiButtonClose
            // 
            this.uiButtonClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiButtonClose.FillColor = System.Drawing.Color.RoyalBlue;
            this.uiButtonClose.FillColor2 = System.Drawing.Color.Blue;
            this.uiButtonClose.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButtonClose.Location = new System.Drawing.Point(653, 428);
            this.uiButtonClose.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiButtonClose.Name = "uiButtonClose";
            this.uiButtonClose.Radius = 16;
            this.uiButtonClose.Size = new System.Drawing.Size(88, 35);
            this.uiButtonClose.Style = Sunny.UI.UIStyle.Custom;
            this.uiButtonClose.TabIndex = 26;
            this.uiButtonClose.Text = "退出";
            this.uiButtonClose.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButtonClose.Click += new System.EventHandler(this.uiButtonClose_Click);
            // 
            // uiComboBoxAllTemp
            // 
            this.uiComboBoxAllTemp.DataSource = null;
            this.uiComboBoxAllTemp.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
            this.uiComboBoxAllTemp.FillColor = System.Drawing.Color.White;
            this.uiComboBoxAllTemp.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.uiComboBoxAllTemp.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.uiComboBoxAllTemp.ItemHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(200)))), ((int)(((byte)(255)))));
            this.uiComboBoxAllTemp.Location = new System.Drawing.Point(581, 3);
            this.uiComboBoxAllTemp.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiComboBoxAllTemp.MinimumSize = new System.Drawing.Size(63, 0);
            this.uiComboBoxAllTemp.Name = "uiComboBoxAllTemp";
            this.uiComboBoxAllTemp.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.uiComboBoxAllTemp.Size = new System.Drawing.Size(169, 29);
            this.uiComboBoxAllTemp.Style = Sunny.UI.UIStyle.Custom;
            this.uiComboBoxAllTemp.TabIndex = 27;
            this.uiComboBoxAllTemp.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiComboBoxAllTemp.SelectedIndexChanged += new System.EventHandler(this.uiComboBoxAllTemp_SelectedIndexChanged);
            // 
            // labelAllTemp
            // 
            this.labelAllTemp.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold);
            this.labelAllTemp.Location = new System.Drawing.Point(462, 9);
            this.labelAllTemp.Name = "labelAllTemp";
            this.labelAllTemp.Size = new System.Drawing.Size(96, 26);
            this.labelAllTemp.TabIndex = 28;
            this.labelAllTemp.Text = "所有模板：";
            this.labelAllTemp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // uiButtonDel
            // 
            this.uiButtonDel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiButtonDel.FillColor = System.Drawing.Color.RoyalBlue;
            this.uiButtonDel.FillColor2 = System.Drawing.Color.Blue;
            this.uiButtonDel.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButtonDel.Location = new System.Drawing.Point(463, 428);
            this.uiButtonDel.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiButtonDel.Name = "uiButtonDel";
            this.uiButtonDel.Radius = 16;
            this.uiButtonDel.Size = new System.Drawing.Size(88, 35);
            this.uiButtonDel.Style = Sunny.UI.UIStyle.Custom;
            this.uiButtonDel.TabIndex = 29;
            this.uiButtonDel.Text = "删除";
            this.uiButtonDel.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButtonDel.Click += new System.EventHandler(this.uiButtonDel_Click);
            // 
            // uiButtonAdd
            // 
            this.uiButtonAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiButtonAdd.FillColor = System.Drawing.Color.RoyalBlue;
            this.uiButtonAdd.FillColor2 = System.Drawing.Color.Blue;
            this.uiButtonAdd.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButtonAdd.Location = new System.Drawing.Point(83, 428);
            this.uiButtonAdd.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiButtonAdd.Name = "uiButtonAdd";
            this.uiButtonAdd.Radius = 16;
            this.uiButtonAdd.Size = new System.Drawing.Size(88, 35);
            this.uiButtonAdd.Style = Sunny.UI.UIStyle.Custom;
            this.uiButtonAdd.TabIndex = 30;
            this.uiButtonAdd.Text = "新增";
            this.uiButtonAdd.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButtonAdd.Click += new System.EventHandler(this.uiButtonAdd_Click);
            // 
            // labetempType
            // 
            this.labetempType.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold);
            this.labetempType.Location = new System.Drawing.Point(303, 91);
            this.labetempType.Name = "labetempType";
            this.labetempType.Size = new System.Drawing.Size(96, 26);
            this.labetempType.TabIndex = 31;
            this.labetempType.Text = "类型：";
            this.labetempType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labetempType.Visible = false;
            // 
            // uiComboBoxKnd
            // 
            this.uiComboBoxKnd.DataSource = null;
            this.uiComboBoxKnd.FillColor = System.Drawing.Color.White;
            this.uiComboBoxKnd.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.uiComboBoxKnd.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.uiComboBoxKnd.ItemHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(200)))), ((int)(((byte)(255)))));
            this.uiComboBoxKnd.Location = new System.Drawing.Point(391, 86);
            this.uiComboBoxKnd.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiComboBoxKnd.MinimumSize = new System.Drawing.Size(63, 0);
            this.uiComboBoxKnd.Name = "uiComboBoxKnd";
            this.uiComboBoxKnd.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.uiComboBoxKnd.Size = new System.Drawing.Size(169, 29);
            this.uiComboBoxKnd.Style = Sunny.UI.UIStyle.Custom;
            this.uiComboBoxKnd.TabIndex = 32;
            this.uiComboBoxKnd.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiComboBoxKnd.Visible = false;
            // 
            // FormTreatTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(763, 475);
            this.Controls.Add(this.uiComboBoxKnd);
            this.Controls.Add(this.labetempType);
            this.Controls.Add(this.uiButtonAdd);
            this.Controls.Add(this.uiButtonDel);
            this.Controls.Add(this.labelAllTemp);
            this.Controls.Add(this.uiComboBoxAllTemp);
            this.Controls.Add(this.uiButtonClose);
            this.Controls.Add(this.uiButtonSaveBtn);
            this.Controls.Add(this.uiTextBoxName);
            this.Controls.Add(this.labeltempName);
            this.Controls.Add(this.uiRichTextBoxAdvice);
            this.Controls.Add(this.uiRichTextBoxResult);
            this.Controls.Add(this.labelAdvice);
            this.Controls.Add(this.labelResult);
            this.MaximizeBox = false;
            this.Name = "FormTreatTemplate";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "模板设置";
            this.ResumeLayout(false);

        }

        #endregion

        private IContainer components;
        private UIRichTextBox uiRichTextBoxAdvice;
        private UIRichTextBox uiRichTextBoxResult;
        private System.Windows.Forms.Label labelAdvice;
        private System.Windows.Forms.Label labelResult;
        private System.Windows.Forms.Label labeltempName;
        private UITextBox uiTextBoxName;
        private UIButton uiButtonSaveBtn;
        private UIButton uiButtonClose;
        private UIComboBox uiComboBoxAllTemp;
        private System.Windows.Forms.Label labelAllTemp;
        private UIButton uiButtonDel;
        private UIButton uiButtonAdd;
        private System.Windows.Forms.Label labetempType;
        private UIComboBox uiComboBoxKnd;
    }
}
