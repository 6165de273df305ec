/*
 * Static data access over one SQLite database named by ConnString. Each method opens its own
 * connection, does one piece of work and disposes the connection before returning, so results come
 * back as detached DataTable, DataRow or scalar values. Reads load either schema and rows or
 * schema only, and existence checks query sqlite_master. Writes build CREATE TABLE text from a
 * DataTable's columns and push rows back through data adapters with generated commands.
 * SysDatabase.Init reassigns ConnString; calls made before that use the path set in the static
 * constructor.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Drawing;
using System.Text;

namespace ObroVel
{
    public static class SQLiteHelper
    {
        /// <summary>
        /// Read anew by every method here when it builds its connection, so changing it redirects
        /// all later calls.
        /// </summary>
        internal static string ConnString;

        /// <summary>
        /// Runs once before first use and sets a fixed default path, which SysDatabase.Init later
        /// overwrites with the path of cfg.db.
        /// </summary>
        static SQLiteHelper()
        {
            ConnString = "Data Source=C:\\11.db";
        }

        #region Common

        /// <summary>
        /// Creates an empty database file at the given path through SQLiteConnection.CreateFile. It
        /// returns true whenever no exception is thrown.
        /// </summary>
        public static bool CreateDataBaseName(string DataFilePathName, string Pwd)
        {
            SQLiteConnection.CreateFile(DataFilePathName);

            return true;
        }

        /// <summary>
        /// Loads a whole table. FillSchema first copies column types and the primary key from the
        /// database, then Fill adds every row, so the returned table can locate rows by key for a
        /// later update. The table name goes straight into the SQL text.
        /// </summary>
        public static DataTable LoadDataTable(string TableName)
        {
            using (SQLiteConnection Conn = new SQLiteConnection(ConnString))
            {
                Conn.Open();
                DbDataAdapter Adp = new SQLiteDataAdapter(new SQLiteCommand("select * from " + TableName, Conn));
                DataTable Dt = new DataTable();
                Adp.FillSchema(Dt, SchemaType.Mapped);
                Adp.Fill(Dt);
                // Returning inside using still disposes the connection; the DataTable keeps its
                // data without it.
                return Dt;
            }
        }


        /// <summary>
        /// 检查表是不是存在某一个字段
        /// </summary>

        public static bool ExistField(string tableName, string fieldName)
        {
            using (var conn = new SQLiteConnection(ConnString))
            {
                conn.Open();
                // LIKE with '%' on both sides searches the stored CREATE text of the named object,
                // so a match anywhere counts: 'Knd' is found in a table that only has 'KndName'. A
                // missing table gives a count of 0, and so false.
                string sql = "SELECT count(*) FROM sqlite_master WHERE name=@tableName and  sql like '%' || @fieldName || '%'";
                SQLiteCommand cmd = new SQLiteCommand(sql, conn);
                cmd.Parameters.AddWithValue("@tableName", tableName);
                cmd.Parameters.AddWithValue("@fieldName", fieldName);
                // COUNT(*) always yields exactly one row, so a single Read is enough before
                // GetInt32(0).
                SQLiteDataReader result = cmd.ExecuteReader();
                result.Read();
                bool exists = result.GetInt32(0) > 0;
                result.Close();
                return exists;
            }
        }

        /// <summary>
        /// Returns an empty table holding only the columns and primary key of TableName; no rows
        /// are read. The steps are the same as in LoadDataTableOnlyFillSchema.
        /// </summary>
        public static DataTable LoadDataTableFillSchema(string TableName)
        {
            using (SQLiteConnection Conn = new SQLiteConnection(ConnString))
            {
                Conn.Open();
                SQLiteDataAdapter Adp = new SQLiteDataAdapter(
                    new SQLiteCommand("select * from " + TableName, Conn));
                DataTable Dt = new DataTable();
                Adp.FillSchema(Dt, SchemaType.Mapped);
                return Dt;
            }
        }
        /// <summary>
        /// Sql语句带参数查询
        /// </summary>
        public static DataTable QueryTable(string sql, SQLiteParameter[] sqlParams, string tableName)
        {
            // Runs any query with optional parameters, and sqlParams may be null. Fill is used
            // without FillSchema, so the result carries no primary key. TableName is set after
            // Fill and replaces the adapter's default name.
            using (SQLiteConnection Conn = new SQLiteConnection(ConnString))
            {
                Conn.Open();
                SQLiteCommand cmd = new SQLiteCommand(sql, Conn);
                if (sqlParams != null)
                {
                    cmd.Parameters.AddRange(sqlParams);
                }
                SQLiteDataAdapter adp = new SQLiteDataAdapter(cmd);
                DataTable dt = new DataTable();
                adp.Fill(dt);
                dt.TableName = tableName;
                return dt;
            }

        }

        /// <summary>
        /// Returns the first column of the first result row, or null when the query yields no rows.
        /// A null parameters array means none are added.
        /// </summary>
        public static object ExecuteScalar(string sql, SQLiteParameter[] parameters = null)
        {
            using (var conn = new SQLiteConnection(ConnString))
            {
                conn.Open();
                var cmd = new SQLiteCommand(sql, conn);
                if (parameters != null)
                {
                    cmd.Parameters.AddRange(parameters);
                }
                return cmd.ExecuteScalar();
            }
        }


        /// <summary>
        /// Returns the affected row count. The text may hold several statements separated by
        /// semicolons; SysDatabase.Init passes eight ALTER statements in one call.
        /// </summary>
        public static int ExecuteNonQuery(string sql)
        {
            using (var conn = new SQLiteConnection(ConnString))
            {
                conn.Open();
                var cmd = new SQLiteCommand(sql, conn);
                return cmd.ExecuteNonQuery();
            }
        }


        /// <summary>
        /// Gives an empty table with the database's columns and key but no rows, a typed target
        /// that rows can be added to.
        /// </summary>
        public static DataTable LoadDataTableOnlyFillSchema(string TableName)
        {
            using (SQLiteConnection Conn = new SQLiteConnection(ConnString))
            {
                Conn.Open();
                SQLiteDataAdapter Adp = new SQLiteDataAdapter(
                    new SQLiteCommand("select * from " + TableName, Conn));
                DataTable Dt = new DataTable();
                Adp.FillSchema(Dt, SchemaType.Mapped);
                return Dt;
            }
        }


        /// <summary>
        /// 删除一张表
        /// </summary>
        /// <param name="TableName">表名</param>
        public static void DropDataTable(string TableName)
        {
            using (SQLiteConnection Conn = new SQLiteConnection(ConnString))
            {
                Conn.Open();
                // SQLite raises an error when the table does not exist, and that exception reaches
                // the caller.
                SQLiteCommand Cmd = new SQLiteCommand("drop table " + TableName, Conn);
                Cmd.ExecuteNonQuery();
                Conn.Close();
            }
        }

        /// <summary>
        /// 此表是否存在
        /// </summary>
        /// <param name="TableName">表格名称</param>
        public static bool ExistsTable(string TableName)
        {
            using (SQLiteConnection Conn = new SQLiteConnection(ConnString))
            {
                Conn.Open();
                // type='table' limits the count to tables, so an index or view with the same name
                // gives false.
                String SQLString = "SELECT count(*) FROM sqlite_master WHERE type='table' AND name=@name";
                SQLiteCommand Cmd = new SQLiteCommand(SQLString, Conn);
                Cmd.Parameters.AddWithValue("@name", TableName);
                SQLiteDataReader Result = Cmd.ExecuteReader();
                Result.Read();
                bool exists = Result.GetInt32(0) > 0;
                Result.Close();
                return exists;
            }
        }


        /// <summary>
        /// 根据表名和ID查找一个DataRowCollection
        /// </summary>
        public static DataRowCollection FindDataRowsByIDFromTable(string TableName, long ID)
        {
            // ID is a long formatted into the SQL, so the clause is always a plain number, e.g.
            // where ID=42. KeyInfo makes the reader report key columns, which DataTable.Load turns
            // into the table's primary key. The returned collection belongs to a new table and is
            // empty when nothing matches.
            using (SQLiteConnection Conn = new SQLiteConnection(ConnString))
            {
                Conn.Open();
                SQLiteCommand Cmd = new SQLiteCommand(
                    "select  * from " + TableName + " where ID=" + ID.ToString(), Conn);
                SQLiteDataReader Sdr = Cmd.ExecuteReader(CommandBehavior.KeyInfo);
                DataTable dt = new DataTable();
                dt.Load(Sdr);
                Conn.Close();
                return dt.Rows;
            }
        }

        /// <summary>
        /// 根据表名和ID查找一个DataRow
        /// </summary>
        public static DataRow FindDataRowByIDFromTable(string TableName, long ID)
        {
            using (SQLiteConnection Conn = new SQLiteConnection(ConnString))
            {
                Conn.Open();
                // Same lookup limited to one row. Returns that row, with its table still attached.
                SQLiteCommand Cmd = new SQLiteCommand("select * from " + TableName + " where ID=" + ID.ToString() + " limit 1", Conn);
                SQLiteDataReader Sdr = Cmd.ExecuteReader(CommandBehavior.KeyInfo);
                DataTable dt = new DataTable();
                dt.Load(Sdr);
                Conn.Close();
                if (dt.Rows.Count > 0)
                {
                    return dt.Rows[0];
                }
            }
            // Reached only when no row has the ID.
            return null;
        }

        /// <summary>
        /// 根据Where find dataTable
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="Filter">Where Column=value</param>
        public static DataRowCollection FindDataRowsByFilerFromTable(string TableName, string Filter)
        {
            // Filter is inserted as raw SQL after where, e.g. "Cls=1 and State=0", and must be a
            // complete condition. The result is empty when nothing matches.
            using (SQLiteConnection Conn = new SQLiteConnection(ConnString))
            {
                Conn.Open();
                SQLiteCommand Cmd = new SQLiteCommand(
                    "select  * from " + TableName + " where " + Filter, Conn);
                SQLiteDataReader Sdr = Cmd.ExecuteReader(CommandBehavior.KeyInfo);
                DataTable dt = new DataTable();
                dt.Load(Sdr);
                Conn.Close();
                return dt.Rows;
            }
        }

        #endregion Common

        #region 系统日志表

        /// <summary>
        /// 创建一个日志表
        /// </summary>
        public static void CreateLogTable()
        {
            using (SQLiteConnection Conn = new SQLiteConnection(ConnString))
            {
                Conn.Open();
                StringBuilder CreForDic = new StringBuilder();
                // Plain CREATE TABLE, so SQLite raises an error if SysLog already exists. Id is
                // INTEGER PRIMARY KEY AUTOINCREMENT, so SQLite numbers new rows itself.
                CreForDic.AppendLine("CREATE TABLE SysLog(");
                CreForDic.AppendLine("[Id] INTEGER PRIMARY  KEY AUTOINCREMENT ,");
                CreForDic.AppendLine("[Thread] VARCHAR(255)  NULL,");
                CreForDic.AppendLine("[LogDate] DateTime,");
                CreForDic.AppendLine("[LogLevel]  VARCHAR(50)  NULL,");
                CreForDic.AppendLine("[Message]  VARCHAR(3000)  NULL,");
                CreForDic.AppendLine("[Location]  VARCHAR(255)  NULL,");
                CreForDic.AppendLine("[Exception] VARCHAR(3000)  NULL");
                CreForDic.AppendLine(")");
                SQLiteCommand Cmd = new SQLiteCommand(CreForDic.ToString(), Conn);
                Cmd.ExecuteNonQuery();
                Conn.Close();
            }
        }

        /// <summary>
        /// 创建历史数据
        /// </summary>
        public static void CreateMainDeviceHistory()
        {
            using (SQLiteConnection Conn = new SQLiteConnection(ConnString))
            {
                Conn.Open();
                StringBuilder CreForDic = new StringBuilder();
                // Like SysLog, this fails if the table already exists, and Id is assigned by
                // SQLite.
                CreForDic.AppendLine("CREATE TABLE MainDeviceHistory(");
                CreForDic.AppendLine("[Id] INTEGER PRIMARY  KEY AUTOINCREMENT ,");
                CreForDic.AppendLine("[Host] VARCHAR(150) NULL,");
                CreForDic.AppendLine("[ServerName] text,");
                CreForDic.AppendLine("[Area] INT  NULL,");
                CreForDic.AppendLine("[AreaNum] INT  NULL,");
                CreForDic.AppendLine("[Timestamp]  DateTime  NULL,");
                CreForDic.AppendLine("[DataValue]  VARCHAR(255)  NULL,");
                CreForDic.AppendLine("[MapType] INT  NULL,");
                CreForDic.AppendLine("[Addr] VARCHAR(150)  NULL,");
                CreForDic.AppendLine("[Desc] VARCHAR(300)  NULL,");
                CreForDic.AppendLine("[Quality] VARCHAR(20)  NULL,");
                CreForDic.AppendLine("[IcsMeasureId] Bigint  NULL");
                CreForDic.AppendLine(")");
                SQLiteCommand Cmd = new SQLiteCommand(CreForDic.ToString(), Conn);
                Cmd.ExecuteNonQuery();
                Conn.Close();
            }
        }
        #endregion

        #region DataSet表的操作

        /// <summary>
        /// Builds and runs a CREATE TABLE from the DataTable's name, columns and primary key, so
        /// the table must not exist yet. Each column gets a SQL type from its .NET type. A type
        /// with no branch below adds only the column name, which SQLite accepts as a column with no
        /// declared type. Always returns true; SQL errors surface as exceptions.
        /// </summary>
        public static bool CreateTable(DataTable SourceDatable)
        {
            using (SQLiteConnection Conn = new SQLiteConnection(ConnString))
            {
                Conn.Open();
                StringBuilder CreForDic = new StringBuilder();
                CreForDic.AppendLine(" CREATE TABLE " + SourceDatable.TableName + "(");
                System.Collections.Generic.List<DataColumn> PrimaryKeyList = new System.Collections.Generic.List<DataColumn>(SourceDatable.PrimaryKey);
                for (int i = 0; i < SourceDatable.Columns.Count; i++)
                {
                    DataColumn PerColumn = SourceDatable.Columns[i];
                    // The comma goes before every column but the first, so the list never ends
                    // with one.
                    if (i > 0)
                    {
                        CreForDic.Append(",");
                    }
                    CreForDic.Append("\n" + PerColumn.ColumnName);
                    if (typeof(System.String) == PerColumn.DataType)
                    {
                        // MaxLength -1 (unset) or above 55 gives nvarchar(255); otherwise the
                        // column's own length is used. For example, 40 gives nvarchar(40) and 200
                        // gives nvarchar(255). SQLite does not enforce these lengths.
                        if (PerColumn.MaxLength == -1)
                        {
                            CreForDic.Append(" nvarchar(255)");
                        }
                        else if (PerColumn.MaxLength > 55)
                        {
                            CreForDic.Append(" nvarchar(255)");
                        }
                        else
                        {
                            CreForDic.Append(" nvarchar(" + PerColumn.MaxLength.ToString() + ")");
                        }
                        // Key columns land here too, because setting DataTable.PrimaryKey sets
                        // AllowDBNull to false. A string key therefore becomes nvarchar(255) not
                        // null default ''.
                        if (PerColumn.AllowDBNull == false)
                        {
                            CreForDic.Append(" not null default ''"); //不允许为空则默认空白
                        }
                    }
                    else if (typeof(System.Decimal) == PerColumn.DataType)
                    {
                        // Decimal, Double, Image, Bitmap and byte[] columns never get not null,
                        // whatever AllowDBNull says.
                        CreForDic.Append(" Numeric(20,8)");
                    }
                    else if (typeof(System.Double) == PerColumn.DataType)
                    {
                        CreForDic.Append(" float ");

                    }
                    else if (typeof(System.Int64) == PerColumn.DataType)
                    {
                        CreForDic.Append(" bigint ");
                        if (PerColumn.AllowDBNull == false)
                        {
                            CreForDic.Append(" not null ");
                        }
                    }
                    else if (typeof(System.Int16) == PerColumn.DataType)
                    {
                        // Int16 maps to INT8, which SQLite gives integer affinity like the other
                        // integer names.
                        CreForDic.Append(" INT8 ");
                        if (PerColumn.AllowDBNull == false)
                        {
                            CreForDic.Append(" not null ");
                        }
                    }
                    else if (typeof(System.Int32) == PerColumn.DataType)
                    {
                        CreForDic.Append(" INT  ");
                        if (PerColumn.AllowDBNull == false)
                        {
                            CreForDic.Append(" not null ");
                        }
                    }
                    else if (typeof(System.DateTime) == PerColumn.DataType)
                    {
                        CreForDic.Append(" datetime ");
                        if (PerColumn.AllowDBNull == false)
                        {
                            CreForDic.Append(" not null ");
                        }
                    }
                    else if (typeof(System.Drawing.Image) == PerColumn.DataType)
                    {
                        CreForDic.Append(" blob ");
                    }
                    else if (typeof(System.Drawing.Bitmap) == PerColumn.DataType)
                    {
                        CreForDic.Append(" blob ");
                    }
                    else if (typeof(System.Boolean) == PerColumn.DataType)
                    {
                        CreForDic.Append(" BOOLEAN ");
                        if (PerColumn.AllowDBNull == false)
                        {
                            CreForDic.Append(" not null ");
                        }
                    }
                    else if (typeof(System.Byte[]) == PerColumn.DataType)
                    {
                        CreForDic.Append(" BLOB ");
                    }
                }

                // Key columns become a table constraint. Keys Id and Kind on table T give ,
                // CONSTRAINT [PK_T] PRIMARY KEY ([Id],[Kind]). A long Id is declared bigint, not
                // INTEGER, so SQLite does not make it a rowid alias and does not number it.
                if (SourceDatable.PrimaryKey.Length > 0)
                {
                    CreForDic.Append("  , CONSTRAINT [PK_" + SourceDatable.TableName + "]  PRIMARY KEY ([");
                    for (int i = 0; i < SourceDatable.PrimaryKey.Length; i++)
                    {
                        if (i > 0)
                        {
                            CreForDic.Append("],[");
                        }
                        CreForDic.Append(SourceDatable.PrimaryKey[i].ColumnName);
                    }
                    CreForDic.Append("])"); //设置主键
                }
                // Closes the parenthesis opened after the table name.
                CreForDic.Append(")"); //设置表创建时的格式样式
                SQLiteCommand Cmd = new SQLiteCommand(CreForDic.ToString(), Conn);
                Cmd.ExecuteNonQuery();
                Conn.Close();
                return true;
            }


        }


        /// <summary>
        /// 保存单个表
        /// </summary>
        public static bool SaveOneDataTable(DataTable EditDataTable)
        {
            // Writes the pending edits of one DataTable back, first creating the table from the
            // in-memory schema when it is missing. ExistsTable and CreateTable each use their own
            // connection, so Conn stays closed until there are changes to send.
            using (SQLiteConnection Conn = new SQLiteConnection(ConnString))
            {
                if (!ExistsTable(EditDataTable.TableName))
                {
                    CreateTable(EditDataTable);  //无此表则创建
                }
                DataTable Changes = EditDataTable.GetChanges(); //取出数据改变的列
                // GetChanges returns null when no row was added, modified or deleted; then nothing
                // is opened or written.
                if (Changes == null)
                {
                    return true;
                }
                Conn.Open();
                SQLiteDataAdapter Adt = new SQLiteDataAdapter(new SQLiteCommand("select  * from " + EditDataTable.TableName, Conn));
                // The builder derives INSERT, UPDATE and DELETE from this select. UPDATE and
                // DELETE need a primary key on the database table to match rows.
                SQLiteCommandBuilder bld = new SQLiteCommandBuilder(Adt); //必须使用命令构造器，否则不能更新
                bld.RefreshSchema();

                Adt.Update(Changes); //更新表
                // Reached only after Update succeeds. It marks all rows unchanged so the same
                // edits are not sent again. If Update throws, the edits stay pending in
                // EditDataTable.
                EditDataTable.AcceptChanges();
                return true;//保存成功
            }

        }

        /// <summary>
        /// Replaces the entire contents of the same-named table with the rows of SourceDataTable,
        /// creating the table first when it is missing.
        /// </summary>
        public static void CopyOneTableToLocalDB(DataTable SourceDataTable)
        {
            using (SQLiteConnection Conn = new SQLiteConnection(ConnString))
            {
                Conn.Open();
                string SqlText;
                SQLiteCommand cmd = new SQLiteCommand(Conn);
                if (!ExistsTable(SourceDataTable.TableName))
                {
                    CreateTable(SourceDataTable);
                }
                // Every existing row is deleted before the copy starts.
                SqlText = "delete from  " + SourceDataTable.TableName;
                cmd.CommandText = SqlText;
                cmd.ExecuteNonQuery();
                SqlText = " select * from " + SourceDataTable.TableName;
                cmd.CommandText = SqlText;
                SQLiteDataAdapter DapterTarget = new SQLiteDataAdapter(cmd);
                DataTable TableTarget = new DataTable();
                // Schema only: TableTarget starts empty, with the database's columns and key.
                DapterTarget.FillSchema(TableTarget, SchemaType.Mapped);
                foreach (DataRow DR in SourceDataTable.Rows)
                {
                    // ItemArray is copied by position, so the source columns must be in the same
                    // order as the database table's. More values than target columns makes
                    // Rows.Add throw. Each row enters with state Added, so Update inserts it.
                    TableTarget.Rows.Add(DR.ItemArray);
                }
                SQLiteCommandBuilder bld = new SQLiteCommandBuilder(DapterTarget); //必须使用命令构造器，否则不能更新 
                bld.RefreshSchema();
                // Issues one INSERT per added row through the builder's generated command.
                DapterTarget.Update(TableTarget);
                Conn.Close();
            }

        }


        #endregion



    }
}
