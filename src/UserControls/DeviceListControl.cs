using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVel.UserControls
{
    /// <summary>
    /// 设备列表: a grid of MainForm's device table, with its columns in the table's order: the
    /// connect (4), look (5), folder (6) and push (7) columns report clicks through OnButtonClick.
    /// </summary>
    public class DeviceListControl : UserControl
    {
        private readonly DataGridView grid;
        private bool isDisplayDefaultDevice;
        private int selectedIndex = -1;

        public DeviceListControl()
        {
            grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                Name = "dataGridViewDevice",
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = Color.White,
                RowTemplate = { Height = 40 }
            };
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "DeviceId", Name = "DeviceId", ReadOnly = true });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "DeviceName", Name = "DeviceName" });
            grid.Columns.Add(new DataGridViewImageColumn { DataPropertyName = "Status", Name = "Status", ReadOnly = true, ImageLayout = DataGridViewImageCellLayout.Zoom });
            grid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "AutoConn", Name = "AutoConn" });
            grid.Columns.Add(new DataGridViewLinkColumn { DataPropertyName = "DoIt", Name = "DoIt", ReadOnly = true });
            grid.Columns.Add(new DataGridViewLinkColumn { DataPropertyName = "Look", Name = "Look", ReadOnly = true });
            grid.Columns.Add(new DataGridViewLinkColumn { DataPropertyName = "Dir", Name = "Dir", ReadOnly = true });
            grid.Columns.Add(new DataGridViewImageColumn { DataPropertyName = "PushImg", Name = "PushImg", ReadOnly = true, ImageLayout = DataGridViewImageCellLayout.Zoom });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ConnInfo", Name = "ConnInfo", ReadOnly = true });
            grid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "IsDefaultDevice", Name = "IsDefaultDevice", Visible = false });
            grid.CellClick += Grid_CellClick;
            this.Controls.Add(grid);
            LoadRes();
        }

        /// <summary>
        /// A click on the connect, look, folder or push column of a row.
        /// </summary>
        public event DataGridViewCellEventHandler OnButtonClick;

        /// <summary>
        /// 是否显示默认设备列
        /// </summary>
        public bool IsDisplayDefaultDevice
        {
            get { return isDisplayDefaultDevice; }
            set
            {
                isDisplayDefaultDevice = value;
                grid.Columns["IsDefaultDevice"].Visible = value;
            }
        }

        /// <summary>
        /// The row the user last clicked, or -1 when none is chosen.
        /// </summary>
        public int SelectedIndex
        {
            get { return selectedIndex < grid.Rows.Count ? selectedIndex : -1; }
        }

        public void Bind(DataTable devices)
        {
            grid.DataSource = devices;
            selectedIndex = -1;
        }

        /// <summary>
        /// Column titles in the current language.
        /// </summary>
        public void LoadRes()
        {
            grid.Columns["DeviceId"].HeaderText = MainForm.LoadResFromKey("ColDeviceId");
            grid.Columns["DeviceName"].HeaderText = MainForm.LoadResFromKey("ColDeviceName");
            grid.Columns["Status"].HeaderText = MainForm.LoadResFromKey("ColStatus");
            grid.Columns["AutoConn"].HeaderText = MainForm.LoadResFromKey("ColAutoConn");
            grid.Columns["DoIt"].HeaderText = MainForm.LoadResFromKey("HeaderOperate");
            grid.Columns["Look"].HeaderText = MainForm.LoadResFromKey("queryImg");
            grid.Columns["Dir"].HeaderText = MainForm.LoadResFromKey("imgdir");
            grid.Columns["PushImg"].HeaderText = MainForm.LoadResFromKey("pushscreen");
            grid.Columns["ConnInfo"].HeaderText = MainForm.LoadResFromKey("ColConnInfo");
            grid.Columns["IsDefaultDevice"].HeaderText = MainForm.LoadResFromKey("ColDefaultDevice");
        }

        private void Grid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                selectedIndex = e.RowIndex;
            }
            if (e.ColumnIndex >= 4 && e.ColumnIndex <= 7)
            {
                OnButtonClick?.Invoke(this, e);
            }
        }
    }
}
