/*
 * Edits two settings in a small dialog: which push size is used and whether the default-device
 * column is shown. The controls start from AppConfig. Saving writes both values to the first
 * SysParam row, stores that table through SQLiteHelper, then copies the same values into AppConfig
 * and closes with OK. Cancel closes without touching either.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVel.AppForm
{
    /// <summary>
    /// 设置: the size of the pictures pushed to a device and whether the device list shows the
    /// default-device column; both are kept in SysParam.
    /// </summary>
    public class FormConfig : Form
    {
        private readonly RadioButton radioSize0;
        private readonly RadioButton radioSize1;
        private readonly CheckBox checkDefaultDevice;

        public FormConfig()
        {
            this.Text = MainForm.LoadResFromKey("config");
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MinimizeBox = this.MaximizeBox = this.ShowInTaskbar = false;
            this.ClientSize = new Size(360, 200);
            this.Font = new Font("微软雅黑", 10F);
            var label = new Label { Text = MainForm.LoadResFromKey("PushSize"), Bounds = new Rectangle(20, 15, 320, 25) };
            // If AppConfig.PushType is neither 0 nor 1, neither radio button starts checked, and
            // saving then stores 0.
            radioSize0 = new RadioButton { Text = "1536 × 864", Bounds = new Rectangle(30, 45, 140, 25), Name = "radioSize0", Checked = AppConfig.PushType == 0 };
            radioSize1 = new RadioButton { Text = "1280 × 1024", Bounds = new Rectangle(180, 45, 140, 25), Name = "radioSize1", Checked = AppConfig.PushType == 1 };
            checkDefaultDevice = new CheckBox { Text = MainForm.LoadResFromKey("DisplayDefaultDevice"), Bounds = new Rectangle(20, 90, 320, 25), Name = "checkDefaultDevice", Checked = AppConfig.IsDisplayDefaultDevice };
            var save = new Button { Text = MainForm.LoadResFromKey("uiButtonSaveBtn"), Bounds = new Rectangle(80, 145, 90, 32), Name = "buttonSave" };
            var cancel = new Button { Text = MainForm.LoadResFromKey("cancel"), DialogResult = DialogResult.Cancel, Bounds = new Rectangle(190, 145, 90, 32), Name = "buttonCancel" };
            save.Click += ButtonSave_Click;
            this.Controls.AddRange(new Control[] { label, radioSize0, radioSize1, checkDefaultDevice, save, cancel });
            this.CancelButton = cancel;
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            // An empty table first gets a new row with Id 1, so the update below always has a row
            // to write into.
            if (SysDatabase.SysParam.Rows.Count == 0)
            {
                DataRow row = SysDatabase.SysParam.NewRow();
                row["Id"] = 1;
                SysDatabase.SysParam.Rows.Add(row);
            }
            var dr = SysDatabase.SysParam.Rows[0];
            dr["PushType"] = radioSize1.Checked ? 1 : 0;
            dr["IsDisplayDefaultDevice"] = checkDefaultDevice.Checked;
            // The table is stored before AppConfig changes; if storing throws, the later lines do
            // not run and AppConfig keeps its old values.
            SQLiteHelper.SaveOneDataTable(SysDatabase.SysParam);
            AppConfig.PushType = radioSize1.Checked ? 1 : 0;
            AppConfig.IsDisplayDefaultDevice = checkDefaultDevice.Checked;
            // Setting DialogResult on a form shown with ShowDialog closes it.
            this.DialogResult = DialogResult.OK;
        }
    }
}
