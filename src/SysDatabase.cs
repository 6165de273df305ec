/*
 * Sets up and opens the configuration database. Init places cfg.db in a DB folder beside the
 * running assembly and points SQLiteHelper.ConnString at it. It then either creates every table in
 * a new file or brings an existing file up to date by adding missing columns and tables. Finally
 * it loads SysParam and Device into static DataTables and builds ToothLabel, a one-row table of 32
 * text columns that FillHenYa and FillYuYa fill from fixed lists. Init must run before the other
 * members are used, since they are null until then.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using ObroVel.Properties;

namespace ObroVel
{
    public static class SysDatabase
    {
        /// <summary>
        /// Loaded by Init with schema and rows, and null before Init.
        /// </summary>
        public static DataTable SysParam;
        public static DataTable Device;


        /// <summary>
        /// Built by Init with columns P1 to P32 and no rows; FillHenYa or FillYuYa supply its
        /// single row.
        /// </summary>
        public static DataTable ToothLabel;
        /// <summary>
        /// 32 comma-separated entries, one per ToothLabel column in order.
        /// </summary>
        private const string HenYan = "18,17,16,15,14,13,12,11,21,22,23,24,25,26,27,28,48,47,46,45,44,43,42,41,31,32,33,34,35,36,37,38";

        /// <summary>
        /// Also splits into 32 entries. Each empty entry leaves its column holding an empty string.
        /// </summary>
        private const string YYan = ",,,55,54,53,52,51,61,62,63,64,65,,,,,,,85,84,83,82,81,71,72,73,74,75,,,";


        static SysDatabase()
        {

        }


        public static void Init()
        {
            // Location is the full path of the assembly file, so the DB folder sits beside it.
            string Root = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\DB";
            if (!Directory.Exists(Root))
            {
                Directory.CreateDirectory(Root);
            }
            Root += "\\cfg.db";
            // Set before the file check so that the Create methods below write into this file.
            SQLiteHelper.ConnString = "Data Source=" + Root;
            if (!File.Exists(Root))
            {
                // Creates an empty file; the calls below then add every table.
                SQLiteHelper.CreateDataBaseName(Root, "");
                 
                CreateTreatment();
                CreateTreatmentFiles();
                CreatePrintmodel();
                CreateSysParam();
                CreatePatient();
                CreateDevice();
                CreateTreatmentTemplate();



            }
            else
            {
                // LT1 stands for the whole group. When it is missing, all 32 LT, LB, RT and RB
                // columns are added in four batches of eight ALTER statements, matching the
                // columns CreateTreatment builds.
                if (SQLiteHelper.ExistsTable("Treatment") && !SQLiteHelper.ExistField("Treatment", "LT1"))
                {

                    var sb = new System.Text.StringBuilder();
                    for (var i = 1; i <= 8; i++)
                    {
                        sb.AppendLine("ALTER table Treatment add LT" + i.ToString() + " BOOLEAN;");
                    }
                    SQLiteHelper.ExecuteNonQuery(sb.ToString());
                    sb.Clear();

                    for (var i = 1; i <= 8; i++)
                    {
                        sb.AppendLine("ALTER table Treatment add LB" + i.ToString() + " BOOLEAN;");
                    }
                    SQLiteHelper.ExecuteNonQuery(sb.ToString());
                    sb.Clear();

                    for (var i = 1; i <= 8; i++)
                    {
                        sb.AppendLine("ALTER table Treatment add RT" + i.ToString() + " BOOLEAN;");
                    }
                    SQLiteHelper.ExecuteNonQuery(sb.ToString());
                    sb.Clear();

                    for (var i = 1; i <= 8; i++)
                    {
                        sb.AppendLine("ALTER table Treatment add RB" + i.ToString() + " BOOLEAN;");
                    }
                    SQLiteHelper.ExecuteNonQuery(sb.ToString());
                }

                // ExistField matches text, and 'Knd' also occurs in 'KndName', so the two columns
                // are added together only when neither is found.
                if (SQLiteHelper.ExistsTable("Treatment") && !SQLiteHelper.ExistField("Treatment", "Knd"))
                {
                    SQLiteHelper.ExecuteNonQuery(@"  ALTER table Treatment add Knd Integer;
 ALTER table Treatment add KndName nvarchar(20) ;");

                }

                if (!SQLiteHelper.ExistField("SysParam", "ImgQCode"))
                {
                    SQLiteHelper.ExecuteNonQuery(@"  ALTER table SysParam add ImgQCode blob;");

                }

                if (!SQLiteHelper.ExistField("SysParam", "IsDisplayDefaultDevice"))
                {
                    SQLiteHelper.ExecuteNonQuery(@"  ALTER table SysParam add IsDisplayDefaultDevice BOOLEAN;");

                }

                if (!SQLiteHelper.ExistField("SysParam", "ExportImgPath"))
                {
                    SQLiteHelper.ExecuteNonQuery(@"  ALTER table SysParam add ExportImgPath nvarchar(200);");

                }

                if (SQLiteHelper.ExistsTable("Device") && !SQLiteHelper.ExistField("Device", "IsDefaultDevice"))
                {
                    SQLiteHelper.ExecuteNonQuery(@"  ALTER table Device add IsDefaultDevice BOOLEAN;");

                }

                // Any error from this ALTER is swallowed, for example when TreatmentFiles itself
                // is missing. That table is then created below with State already included.
                if(!SQLiteHelper.ExistField("TreatmentFiles", "State"))
                {
                    try
                    {
                        SQLiteHelper.ExecuteNonQuery(@"ALTER table TreatmentFiles add State integer");
                    }
                    catch (Exception)
                    {

                    }
                    
                }


                // Missing tables are created after the column checks, with every column, so the
                // column checks skip a table that is not there yet.
                if (!SQLiteHelper.ExistsTable("Patient"))
                {
                    CreatePatient();
                }

                if (!SQLiteHelper.ExistsTable("Treatment"))
                {
                    CreateTreatment();
                }

                if (!SQLiteHelper.ExistsTable("TreatmentFiles"))
                {
                    CreateTreatmentFiles();
                }

                if (!SQLiteHelper.ExistsTable("Device"))
                {
                    CreateDevice();
                }
                if (!SQLiteHelper.ExistsTable("TreatmentTemplate"))
                {
                    CreateTreatmentTemplate();
                }

 
               
                
            }

            SysParam = SQLiteHelper.LoadDataTable("SysParam");
            // PushType is 0 when SysParam has no row or its first row holds NULL; otherwise it is
            // the first row's value converted to int.
            AppConfig.PushType = SysParam.Rows.Count == 0 || SysParam.Rows[0]["PushType"] == DBNull.Value ? 0 : Convert.ToInt32(SysParam.Rows[0]["PushType"]);
            Device = SQLiteHelper.LoadDataTable("Device");
            // Runs last, so ToothLabel has columns but no row until FillHenYa or FillYuYa is
            // called.
            CreateToothLabel();
        }

        private static void CreateToothLabel()
        {
            ToothLabel = new DataTable("ToothLabel");
            for (int i = 1; i <= 32; i++)
            {
                ToothLabel.Columns.Add("P" + i.ToString(), typeof(string));
            }
        }

        public static void FillHenYa()
        {
            // Clearing first keeps the table at exactly one row. After this call, P1 holds "18"
            // and P32 holds "38".
            ToothLabel.Rows.Clear();
            var dr = ToothLabel.NewRow();
            string[] Row = HenYan.Split(',');
            for (int i = 0; i < Row.Length; i++)
            {
                // An entry past the 32nd would name a column that does not exist, and the
                // assignment would throw.
                dr["P" + (i + 1).ToString()] = Row[i];
            }
            ToothLabel.Rows.Add(dr);
        }

        public static void FillYuYa()
        {
            // Same one-row refill from YYan: P1 to P3 get empty strings and P4 gets "55".
            ToothLabel.Rows.Clear();
            var dr = ToothLabel.NewRow();
            string[] Row = YYan.Split(',');
            for (int i = 0; i < Row.Length; i++)
            {
                dr["P" + (i + 1).ToString()] = Row[i];
            }
            ToothLabel.Rows.Add(dr);
        }

        #region 系统表创建

        private static void CreatePatient()
        {
            // Columns added by name alone are strings. With MaxLength they become nvarchar of that
            // size, e.g. Name becomes nvarchar(40); without it they become nvarchar(255).
            DataTable Dt = new DataTable("Patient");
            Dt.Columns.Add("Id", typeof(long));
            Dt.Columns.Add("Name").MaxLength = 40;
            Dt.Columns.Add("Sex").MaxLength = 4;
            Dt.Columns.Add("Age").MaxLength = 3;
            Dt.Columns.Add("Mobil").MaxLength = 20;
            Dt.Columns.Add("CheckTime", typeof(DateTime));
            Dt.Columns.Add("Addr");
            Dt.Columns.Add("Result");
            Dt.Columns.Add("Advice");
            Dt.Columns.Add("DeviceId");
            Dt.Columns.Add("DeviceName", typeof(string));

            // The column lookup falls back to a case-insensitive match, so "id" finds Id. As the
            // key, Id becomes bigint not null under a PRIMARY KEY constraint.
            Dt.PrimaryKey = new[] { Dt.Columns["id"] };

            SQLiteHelper.CreateTable(Dt);
        }

        private static void CreateTreatment()
        {
            DataTable Dt = new DataTable("Treatment");
            Dt.Columns.Add("Id", typeof(long));
            Dt.Columns.Add("PId", typeof(long));
            Dt.Columns.Add("Name").MaxLength = 40;
            Dt.Columns.Add("Sex").MaxLength = 4;
            Dt.Columns.Add("Age").MaxLength = 3;
            Dt.Columns.Add("Mobil").MaxLength = 20;
            Dt.Columns.Add("CheckTime", typeof(DateTime));
            Dt.Columns.Add("Addr");
            Dt.Columns.Add("Result");
            Dt.Columns.Add("Advice");
            Dt.Columns.Add("Knd", typeof(int));
            Dt.Columns.Add("KndName");
            // The 32 bool columns become BOOLEAN; the upgrade path in Init adds the same names.
            for (int i = 1; i <= 8; i++)
            {
                Dt.Columns.Add("LT" + i.ToString(), typeof(bool));
            }
            for (int i = 1; i <= 8; i++)
            {
                Dt.Columns.Add("LB" + i.ToString(), typeof(bool));
            }
            for (int i = 1; i <= 8; i++)
            {
                Dt.Columns.Add("RT" + i.ToString(), typeof(bool));
            }
            for (int i = 1; i <= 8; i++)
            {
                Dt.Columns.Add("RB" + i.ToString(), typeof(bool));
            }
            Dt.PrimaryKey = new[] { Dt.Columns["Id"] };

            SQLiteHelper.CreateTable(Dt);
        }

        private static void CreateTreatmentFiles()
        {
            DataTable Dt = new DataTable("TreatmentFiles");
            Dt.Columns.Add("Id", typeof(long));
            Dt.Columns.Add("TreatmentId", typeof(long));
            Dt.Columns.Add("Cls", typeof(int));
            // Image-typed columns are created as blob.
            Dt.Columns.Add("Pic", typeof(System.Drawing.Image));
            Dt.Columns.Add("State", typeof(int));
            Dt.Columns.Add("Kind").MaxLength = 30;
            Dt.PrimaryKey = new[] { Dt.Columns["Id"] };

            SQLiteHelper.CreateTable(Dt);
        }


        private static void CreatePrintmodel()
        {
            DataTable Dt = new DataTable("Printmodel");
            Dt.Columns.Add("Id", typeof(long));
            Dt.Columns.Add("Data", typeof(System.Drawing.Image));
            Dt.PrimaryKey = new[] { Dt.Columns["Id"] };

            SQLiteHelper.CreateTable(Dt);
        }



        private static void CreateSysParam()
        {
            DataTable Dt = new DataTable("SysParam");
            Dt.Columns.Add("Id", typeof(long));
            Dt.Columns.Add("CompName");
            Dt.Columns.Add("Address");
            Dt.Columns.Add("Tel");
            Dt.Columns.Add("RootPath");
            Dt.Columns.Add("PushType", typeof(int));
            Dt.Columns.Add("ImgQCode", typeof(System.Drawing.Image));
            Dt.Columns.Add("IsDisplayDefaultDevice", typeof(bool));
            // MaxLength 200 is above 55, so CreateTable declares nvarchar(255), while the upgrade
            // path in Init adds this column as nvarchar(200).
            Dt.Columns.Add("ExportImgPath").MaxLength = 200;
            Dt.PrimaryKey = new[] { Dt.Columns["Id"] };

            SQLiteHelper.CreateTable(Dt);
        }

        private static void CreateTreatmentTemplate()
        {
            DataTable Dt = new DataTable("TreatmentTemplate");
            Dt.Columns.Add("Id", typeof(long));
            Dt.Columns.Add("Name");
            Dt.Columns.Add("Knd", typeof(int));
            Dt.Columns.Add("Result");
            Dt.Columns.Add("Advice");
             
            Dt.PrimaryKey = new[] { Dt.Columns["Id"] };

            SQLiteHelper.CreateTable(Dt);
        }

        private static void CreateDevice()
        {
            DataTable Dt = new DataTable("Device");
            Dt.Columns.Add("DeviceId", typeof(string));
            Dt.Columns.Add("DeviceName", typeof(string));
            Dt.Columns.Add("AutoConn", typeof(bool));
            Dt.Columns.Add("DoIt", typeof(string));
            Dt.Columns.Add("Look", typeof(string));
            Dt.Columns.Add("Dir", typeof(string));
            Dt.Columns.Add("ConnInfo", typeof(string));
            Dt.Columns.Add("IsDefaultDevice", typeof(bool));
            // The key is the string DeviceId, created as nvarchar(255) not null default ''.
            Dt.PrimaryKey = new[] { Dt.Columns["DeviceId"] };
            SQLiteHelper.CreateTable(Dt);
        }
        #endregion

    }
}
