/*
 * Wraps an SQLite database behind string-built SQL helpers that log failures through
 * CUtils.WriteToFile and mostly hand back empty or zero results instead of throwing. A
 * CreateConnection overload sets the connection string on m_Connection. The query, count, max,
 * insert, update and delete methods then run their commands on that one shared connection, usually
 * closing and reopening it around a single execution. Field values arrive as parallel arrays of
 * names, DataType codes and strings, which become @name parameters. A second connection,
 * oConnection, serves a separate path: FillBlankDataSet loads a DataSet with a command builder,
 * and UpdateViaDataSet writes its changes back inside one transaction.
 */
using System;
using System.Data;
using System.Data.SQLite;
using ScanEngine.Utils;
using System.IO;

namespace ScanEngine.Data
{
    public class cSQliteFunction
    {
        #region field

        /// <summary>
        /// Main connection used by every query, count, max, insert, update and delete method; its
        /// connection string comes from a constructor, DatabaseConnectionString or a
        /// CreateConnection overload.
        /// </summary>
        private SQLiteConnection m_Connection;
        /// <summary>
        /// Holds the most recent command; most methods replace it on each call, so it is not meant
        /// to carry state between calls.
        /// </summary>
        private SQLiteCommand m_SqlCmd;
        private SQLiteCommand m_sqlDBCmd;
        /// <summary>
        /// Public holder for the last DataSet built by SelectData, getCount, getSpywareMax or
        /// getDateTime. The DataSet a caller receives stays valid, but this field is replaced by
        /// the next such call.
        /// </summary>
        public DataSet ds;
        private SQLiteDataAdapter m_dAdapter;
        /// <summary>
        /// Floor applied by getSpywareMax: a MAX result below this value is raised to it.
        /// </summary>
        public uint uiMinId = 0x186a0;
        private string m_sUserName;
        private string m_sPassword;
        private bool m_IsCompressed;
        private bool createNew;

        // added for performing DataSet Update
        public SQLiteConnection oConnection;
        public SQLiteCommand oCommand;
        public SQLiteCommandBuilder oCommandBuilder;
        /// <summary>
        /// Adapter, command builder and DataSet created by FillBlankDataSet and consumed by
        /// UpdateViaDataSet, which must run afterwards on the same instance.
        /// </summary>
        public SQLiteDataAdapter oAdatpter;
        public DataSet oDsUpdate;
        #endregion

        CUtils oUtils = new CUtils();

        #region enumeration
        /// <summary>
        /// Numeric codes expected in the byte type arrays of the parameterised methods. A code
        /// outside 1 to 3 adds no parameter for that field.
        /// </summary>
        public enum DataType
        {
            String = 1,
            Number = 2,
            DateTime = 3
        }
        #endregion

        /// <summary>
        /// Sets the defaults used by the short CreateConnection and CreateConnectionString
        /// overloads: compressed, CreateNew true, user name and password "Blank". The connection
        /// gets no target until a CreateConnection overload or DatabaseConnectionString supplies
        /// one.
        /// </summary>
        public cSQliteFunction()
        {
            this.m_Connection = new SQLiteConnection();
            this.m_SqlCmd = new SQLiteCommand();
            this.m_sqlDBCmd = new SQLiteCommand();
            this.m_dAdapter = new SQLiteDataAdapter();
            this.oConnection = new SQLiteConnection();

            m_sUserName = "Blank";
            m_sPassword = "Blank";
            m_IsCompressed = true;
            createNew = true;

            string str = "";
            this.m_Connection = new SQLiteConnection(str);
        }

        /// <summary>
        /// Unlike the default constructor, this leaves m_IsCompressed and createNew at false and
        /// the user name and password at null, and those values flow into the short overloads.
        /// </summary>
        public cSQliteFunction(string connectionString)
        {
            this.m_Connection = new SQLiteConnection();
            this.m_SqlCmd = new SQLiteCommand();
            this.m_sqlDBCmd = new SQLiteCommand();
            this.m_dAdapter = new SQLiteDataAdapter();
            this.oConnection = new SQLiteConnection();

            this.m_Connection = new SQLiteConnection(connectionString);
        }

        #region properties
        /// <summary>
        /// Reads and writes the connection string of m_Connection directly. Setting it does not
        /// close an open connection, whereas CreateConnection does.
        /// </summary>
        public string DatabaseConnectionString
        {
            get
            {
                return this.m_Connection.ConnectionString;
            }
            set
            {
                this.m_Connection.ConnectionString = value;
            }
        }

        public SQLiteConnection DatabaseConnection
        {
            get
            {
                return this.m_Connection;
            }
            set
            {
                this.m_Connection = value;
            }
        }

        /// <summary>
        /// Default compression flag used by the CreateConnection and CreateConnectionString
        /// overloads that take no explicit flag.
        /// </summary>
        public bool IsCompressed
        {
            get { return this.m_IsCompressed; }
            set { this.m_IsCompressed = value; }
        }

        public bool CreateNew
        {
            get { return this.createNew; }
            set { this.createNew = value; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Places the database in cGlobal.InstallationPath.
        /// </summary>
        public void CreateConnection(string databaseName, bool IsCompressed, bool CreateNew)
        {
            CreateConnection(cGlobal.InstallationPath, databaseName, IsCompressed, CreateNew, this.m_sUserName, this.m_sPassword);
        }

        public void CreateConnection(string DatabasePath, string databaseName, bool IsCompressed, bool CreateNew)
        {
            CreateConnection(DatabasePath, databaseName, IsCompressed, CreateNew, this.m_sUserName, this.m_sPassword);
        }

        public void CreateConnection(string DatabasePath, string databaseName)
        {
            CreateConnection(DatabasePath, databaseName, m_IsCompressed, createNew, m_sUserName, m_sPassword);
        }

        /// <summary>
        /// Splits at the last backslash. For example, @"C:\db\scan.db" gives path "C:\db" and name
        /// "scan.db". A bare name with no backslash is looked for in cGlobal.InstallationPath. Only
        /// backslashes are recognised, so a path written with forward slashes counts as a bare
        /// name.
        /// </summary>
        public void CreateConnection(string DatabaseFullPath)
        {
            string DatabasePath, DatabaseName;
            DatabasePath = DatabaseName = string.Empty;
            if (DatabaseFullPath.Contains(@"\") == true)
            {
                DatabasePath = DatabaseFullPath.Substring(0, DatabaseFullPath.LastIndexOf(@"\"));
                DatabaseName = DatabaseFullPath.Substring(DatabaseFullPath.LastIndexOf(@"\") + 1);
            }
            else
            {
                DatabasePath = cGlobal.InstallationPath;
                DatabaseName = DatabaseFullPath;
            }
            CreateConnection(DatabasePath, DatabaseName, m_IsCompressed, createNew, m_sUserName, m_sPassword);
        }

        /// <summary>
        /// Every CreateConnection overload ends here. Booleans format as True/False, so "C:\db" and
        /// "scan.db" with both flags true give "Data
        /// Source=C:\db\scan.db;Version=3;New=True;Compress=True;". An open connection is closed
        /// first because its connection string cannot be changed while it is open.
        /// </summary>
        public void CreateConnection(string DatabasePath, string databaseName, bool IsCompressed, bool CreateNew, string sUserName, string sPassword)
        {
            string connStr = string.Format(@"Data Source={0};Version=3;New={1};Compress={2};", Path.Combine(DatabasePath,databaseName), CreateNew, IsCompressed );
            if (null == this.m_Connection)
            {
                this.m_Connection = new SQLiteConnection(connStr);
            }
            else
            {
                if (this.m_Connection.State == ConnectionState.Open)
                {
                    this.m_Connection.Close();
                }
                this.m_Connection.ConnectionString = connStr;
            }
        }

        /// <summary>
        /// These overloads mirror the CreateConnection ones but only return the string, leaving
        /// m_Connection untouched.
        /// </summary>
        public string CreateConnectionString(string databaseName, bool IsCompressed, bool CreateNew)
        {
            return CreateConnectionString(cGlobal.InstallationPath, databaseName, IsCompressed, CreateNew, this.m_sUserName, this.m_sPassword);
        }

        public string CreateConnectionString(string DatabasePath, string databaseName, bool IsCompressed, bool CreateNew)
        {
            return CreateConnectionString(DatabasePath, databaseName, IsCompressed, CreateNew, this.m_sUserName, this.m_sPassword);
        }

        public string CreateConnectionString(string DatabasePath, string databaseName)
        {
            return CreateConnectionString(DatabasePath, databaseName, m_IsCompressed, createNew, m_sUserName, m_sPassword);
        }

        /// <summary>
        /// Same backslash split as the one-argument CreateConnection: the text after the last
        /// backslash is the file name, and a bare name falls back to cGlobal.InstallationPath.
        /// </summary>
        public string CreateConnectionString(string DatabaseFullPath)
        {
            string DatabasePath, DatabaseName;
            DatabasePath = DatabaseName = string.Empty;
            if (DatabaseFullPath.Contains(@"\") == true)
            {
                DatabasePath = DatabaseFullPath.Substring(0, DatabaseFullPath.LastIndexOf(@"\"));
                DatabaseName = DatabaseFullPath.Substring(DatabaseFullPath.LastIndexOf(@"\") + 1);
            }
            else
            {
                DatabasePath = cGlobal.InstallationPath;
                DatabaseName = DatabaseFullPath;
            }
            return CreateConnectionString(DatabasePath, DatabaseName, m_IsCompressed, createNew, m_sUserName, m_sPassword);
        }

        public string CreateConnectionString(string DatabasePath, string databaseName, bool IsCompressed, bool CreateNew, string sUserName, string sPassword)
        {
            return string.Format(@"Data Source={0};Version=3;New={1};Compress={2};", Path.Combine(DatabasePath, databaseName), CreateNew, IsCompressed);
        }

        /// <summary>
        /// Works on oConnection, not m_Connection, so oConnection must already carry a connection
        /// string. The SQLiteCommandBuilder derives insert, update and delete commands from the
        /// select, which is what lets UpdateViaDataSet save rows added or changed in oDsUpdate. On
        /// failure the error is only logged, and oDsUpdate may be left empty.
        /// </summary>
        public void FillBlankDataSet(string sQuery)
        {
            try
            {
                oDsUpdate = new DataSet();
                oCommand = new SQLiteCommand(sQuery, oConnection);
                oAdatpter = new SQLiteDataAdapter(oCommand);
                oCommandBuilder = new SQLiteCommandBuilder(oAdatpter);
                oAdatpter.Fill(oDsUpdate);
            }
            catch (Exception oEx)
            {
                oUtils.WriteToFile("FillBlankDataSet():-" + oEx.Message);
            }
        }

        /// <summary>
        /// Returns false without touching the database when FillBlankDataSet has not run or the
        /// first table has no rows. Otherwise it opens oConnection and pushes all pending row
        /// changes inside one transaction, then disposes oDsUpdate and returns true. Any exception
        /// is logged, the connection is closed, and the result stays false.
        /// </summary>
        public bool UpdateViaDataSet()
        {
            bool IsUpdateSuccess = false;

            try
            {
                if (null == oDsUpdate)
                {
                    return false;
                }
                else if (0 == oDsUpdate.Tables[0].Rows.Count)
                {
                    return false;
                }
                else
                {
                    oConnection.Open();
                    // The adapter update runs inside this transaction, so the changes are
                    // committed together. If Update throws, the using block disposes the
                    // transaction without a commit.
                    using (SQLiteTransaction sqlTran = oConnection.BeginTransaction())
                    {
                        oAdatpter.Update(oDsUpdate.Tables[0]);

                        sqlTran.Commit();
                        oDsUpdate.Dispose();
                        IsUpdateSuccess = true;
                    }
                }

                oConnection.Close();
            }
            catch (Exception oEx)
            {
                oUtils.WriteToFile("UpdateViaDataSet():-" + oEx.Message);
                if (oConnection.State == ConnectionState.Open)
                {
                    oConnection.Close();
                }
            }
            return IsUpdateSuccess;
        }

        /// <summary>
        /// Fill opens and closes a closed connection by itself, so this works whether or not
        /// m_Connection is open. On any error the exception is logged and the same, possibly empty,
        /// DataSet is returned, so callers receive an object rather than null.
        /// </summary>
        public DataSet SelectData(string sSqlQuery)
        {
            ds = new DataSet();
            try
            {
                ds.Clear();
                SQLiteDataAdapter sqlAdapter = new SQLiteDataAdapter();
                this.m_SqlCmd = new SQLiteCommand(sSqlQuery, this.m_Connection);
                SQLiteDataAdapter sqlDbAdapter = new SQLiteDataAdapter(this.m_SqlCmd);
                sqlDbAdapter.Fill(ds);
                this.m_SqlCmd.Dispose();
                return ds;
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("SQlite Function: SelectData()- sSqlQuery:{0}, exception: {1}", sSqlQuery, ex));
                return ds;
            }
        }

        /// <summary>
        /// Unlike the other methods, this opens the connection and leaves it open for the reader to
        /// use; the caller must close the reader. Any later method here that closes m_Connection
        /// ends the reader. Returns null on failure.
        /// </summary>
        public SQLiteDataReader SelectDataReader(string sSqlQuery)
        {
            SQLiteDataReader dReader = null;
            try
            {
                this.m_SqlCmd = new SQLiteCommand(sSqlQuery, this.m_Connection);
                if (this.m_Connection.State == ConnectionState.Closed)
                {
                    this.m_Connection.Open();
                }
                dReader = m_SqlCmd.ExecuteReader();
                return dReader;
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("SQlite Function: SelectDataReader()- sSqlQuery:{0}, exception: {1}", sSqlQuery, ex));
                return dReader;
            }
        }

        public DataSet SelectData(string sSqlQuery, string sWhere, string[] sFieldName, byte[] byFieldType, string[] sFieldValue)
        {
            ds = new DataSet();
            ds.Clear();
            string sQuery = "";
            try
            {
                if (sFieldName.Length == byFieldType.Length && byFieldType.Length == sFieldValue.Length)
                {
                    sQuery = sSqlQuery + " where " + sWhere;
                    this.m_SqlCmd = new SQLiteCommand(sQuery, this.m_Connection);
                    for (byte i = 0; i < sFieldValue.Length; i++)
                    {
                        if (byFieldType[i] == (byte)DataType.String)
                            this.m_SqlCmd.Parameters.Add("@" + sFieldName[i], DbType.AnsiStringFixedLength, 4000).Value = Convert.ToString(sFieldValue[i]);
                        else if (byFieldType[i] == (byte)DataType.Number)
                            this.m_SqlCmd.Parameters.Add("@" + sFieldName[i], DbType.Double).Value = Convert.ToInt32(sFieldValue[i]);
                        else if (byFieldType[i] == (byte)DataType.DateTime)
                            this.m_SqlCmd.Parameters.Add("@" + sFieldName[i], DbType.DateTime).Value = Convert.ToDateTime(sFieldValue[i]);
                    }
                    this.m_dAdapter = new SQLiteDataAdapter(this.m_SqlCmd);
                    this.m_dAdapter.Fill(ds);
                    return ds;
                }
                return ds;
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("SQlite Function: SelectData()- sSqlQuery:{0}, sWhere: {1}, exception: {2}", sSqlQuery, sWhere, ex));
                return ds;
            }
        }

        /// <summary>
        /// COUNT always yields one row, so TotalRows is read from the first row. ds is cleared
        /// afterwards, leaving the shared field empty while the count is returned.
        /// </summary>
        public uint getCount(string sTableName, string sFieldName)
        {
            ds = new DataSet();
            uint iCount = 0;
            SQLiteDataAdapter sqlDbAdapter = new SQLiteDataAdapter(new SQLiteCommand("select COUNT(" + sFieldName + ") as TotalRows from " + sTableName, this.m_Connection));
            sqlDbAdapter.Fill(ds);
            if (ds.Tables[0].Rows.Count > 0)
                iCount = Convert.ToUInt32(ds.Tables[0].Rows[0]["TotalRows"]);
            ds.Clear();
            return iCount;
        }

        /// <summary>
        /// An empty sWhere counts the whole table. The connection is closed and reopened so the
        /// scalar runs on a freshly opened connection. There is no catch, so SQL errors reach the
        /// caller.
        /// </summary>
        public uint getCount(string sTableName, string sFieldName, string sWhere)
        {
            string sqlStr = "";
            sqlStr = "select COUNT(" + sFieldName + ") as TotalCount from " + sTableName;
            if (sWhere != string.Empty)
                sqlStr = sqlStr + " WHERE " + sWhere;
            m_SqlCmd = new SQLiteCommand(sqlStr, this.m_Connection);
            if (this.m_Connection.State == ConnectionState.Open)
            {
                this.m_Connection.Close();
            }
            this.m_Connection.Open();
            uint iCount = Convert.ToUInt32(m_SqlCmd.ExecuteScalar());
            this.m_Connection.Close();
            return iCount;
        }

        /// <summary>
        /// A query returning no rows gives null from ExecuteScalar, which converts to 0. A negative
        /// or non-numeric result makes the conversion throw, which is logged, and the method
        /// returns 0.
        /// </summary>
        public uint getScalar(string Command)
        {
            uint iCount = 0;
            try
            {
                m_SqlCmd = new SQLiteCommand(Command, this.m_Connection);
                if (this.m_Connection.State == ConnectionState.Open)
                {
                    this.m_Connection.Close();
                }
                this.m_Connection.Open();
                iCount = Convert.ToUInt32(m_SqlCmd.ExecuteScalar());
                this.m_Connection.Close();
                m_SqlCmd.Dispose();
                return iCount;
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("SQlite Function: getScalar()- Command:{0}, exception: {1}", Command, ex.Message));
                if (this.m_Connection.State == ConnectionState.Open)
                {
                    this.m_Connection.Close();
                }
                return iCount;
            }
        }

        /// <summary>
        /// Null and DBNull results both become an empty string through Convert.ToString. Errors are
        /// logged and an empty string is returned.
        /// </summary>
        public String getScalarString(string Command)
        {
            string ColumnValue = string.Empty;
            try
            {
                m_SqlCmd = new SQLiteCommand(Command, this.m_Connection);
                if (this.m_Connection.State == ConnectionState.Open)
                {
                    this.m_Connection.Close();
                }
                this.m_Connection.Open();
                ColumnValue = Convert.ToString(m_SqlCmd.ExecuteScalar());
                this.m_Connection.Close();
                m_SqlCmd.Dispose();
                return ColumnValue;
            }
            catch (Exception ex)
            {
                if (this.m_Connection.State == ConnectionState.Open)
                {
                    this.m_Connection.Close();
                }
                oUtils.WriteToFile(string.Format("SQlite Function: getScalarString()- Command:{0}, exception: {1}", Command, ex.Message));
                return ColumnValue;
            }
        }

        /// <summary>
        /// MAX over an empty table returns DBNull, and converting that throws. The exception is
        /// logged and 0 comes back, so an empty table and a failure look the same here.
        /// </summary>
        public uint getMax(string sTableName, string sFieldName)
        {
            uint iMaxValue = 0;
            try
            {
                string sqlStr = "select MAX(" + sFieldName + ") as MaxValue from " + sTableName;
                m_SqlCmd = new SQLiteCommand(sqlStr, this.m_Connection);
                if (this.m_Connection.State == ConnectionState.Open)
                {
                    this.m_Connection.Close();
                }
                this.m_Connection.Open();
                iMaxValue = Convert.ToUInt32(m_SqlCmd.ExecuteScalar());
                this.m_Connection.Close();
                return iMaxValue;
            }
            catch (Exception ex)
            {
                if (this.m_Connection.State == ConnectionState.Open)
                {
                    this.m_Connection.Close();
                }
                oUtils.WriteToFile(string.Format("SQlite Function: getMax()- sTableName:{0}, exception: {1}", sTableName, ex.Message));
                return iMaxValue;
            }
        }

        /// <summary>
        /// Unlike the two-argument overload, there is no try block, so SQL errors propagate to the
        /// caller.
        /// </summary>
        public uint getMax(string sTableName, string sFieldName, string sWhere)
        {
            string sqlStr = "select MAX(" + sFieldName + ") as MaxValue from " + sTableName;
            if (sWhere != "")
                sqlStr = sqlStr + " where " + sWhere;
            m_SqlCmd = new SQLiteCommand(sqlStr, this.m_Connection);
            if (this.m_Connection.State == ConnectionState.Open)
            {
                this.m_Connection.Close();
            }
            this.m_Connection.Open();
            // MAX over no rows comes back as DBNull, which counts as 0.
            object oMaxValue = m_SqlCmd.ExecuteScalar();
            uint iMaxValue = (oMaxValue == DBNull.Value) ? 0 : Convert.ToUInt32(oMaxValue);
            this.m_Connection.Close();
            return iMaxValue;
        }

        /// <summary>
        /// Example: with MAX = 50 the result is raised to uiMinId; with MAX above uiMinId that
        /// maximum is returned; with an empty table MAX is DBNull and the fixed 200000 is returned.
        /// Errors are not caught here.
        /// </summary>
        public uint getSpywareMax(string sTableName, string sFieldName)
        {
            ds = new DataSet();
            string sqlStr;
            uint iCount = 0;
            sqlStr = "select " + "MAX(" + sFieldName + ") as TotalRows from " + sTableName;
            m_SqlCmd = new SQLiteCommand(sqlStr, this.m_Connection);
            m_dAdapter = new SQLiteDataAdapter(m_SqlCmd);
            m_dAdapter.Fill(ds);
            if (ds.Tables[0].Rows[0]["TotalRows"] != System.DBNull.Value)
            {
                iCount = Convert.ToUInt32(ds.Tables[0].Rows[0]["TotalRows"]);
                if (iCount < uiMinId)
                    iCount = uiMinId;
            }
            else
                iCount = 200000;

            ds.Clear();
            return iCount;
        }

        public uint insertData(string sTableName, string[] sFieldName, byte[] sFieldType, string[] sFieldValue)
        {
            try
            {
                string sSqlStr = "";
                string sValue = "";
                string sField = "";
                // The loop length comes from sFieldValue, so sFieldName must be at least as long.
                // The last field is appended without a trailing comma.
                for (int i = 0; i < sFieldValue.Length; i++)
                {
                    if (i != sFieldValue.Length - 1)
                    {
                        sField = sField + Convert.ToString(sFieldName[i]) + ",";
                        sValue = sValue + ("@" + Convert.ToString(sFieldName[i])) + ",";
                    }
                    else
                    {
                        sField = sField + Convert.ToString(sFieldName[i]);
                        sValue = sValue + ("@" + Convert.ToString(sFieldName[i]));
                    }
                }

                if (sValue != "" && sValue != null && sTableName != "")
                {
                    sSqlStr = "insert into " + sTableName + "(" + sField + ") values (" + sValue + ")";

                    m_SqlCmd = m_Connection.CreateCommand();
                    m_SqlCmd.CommandText = sSqlStr;

                    for (byte i = 0; i < sFieldValue.Length; i++)
                    {
                        if (sFieldType[i] == (byte)DataType.String)
                            m_SqlCmd.Parameters.Add("@" + Convert.ToString(sFieldName[i]), DbType.AnsiStringFixedLength, 5000).Value = Convert.ToString(sFieldValue[i]);
                        else if (sFieldType[i] == (byte)DataType.Number)
                        {
                            // For Number fields an empty string stores NULL, and "true"/"false" in
                            // any letter case store 1/0. Any other text must parse as an Int32, so
                            // "3" stores 3 while "3.5" throws and the whole insert returns 0.
                            if (sFieldValue[i].ToString() != String.Empty)
                            {
                                if (sFieldValue[i].ToString().ToLower() == "true")
                                    m_SqlCmd.Parameters.Add("@" + Convert.ToString(sFieldName[i]), DbType.Double).Value = 1;
                                else if (sFieldValue[i].ToString().ToLower() == "false")
                                    m_SqlCmd.Parameters.Add("@" + Convert.ToString(sFieldName[i]), DbType.Double).Value = 0;
                                else
                                    m_SqlCmd.Parameters.Add("@" + Convert.ToString(sFieldName[i]), DbType.Double).Value = Convert.ToInt32(sFieldValue[i]);
                            }
                            else
                            {
                                m_SqlCmd.Parameters.Add("@" + Convert.ToString(sFieldName[i]), DbType.Double).Value = DBNull.Value;
                            }
                        }
                        else if (sFieldType[i] == (byte)DataType.DateTime)
                            m_SqlCmd.Parameters.Add("@" + Convert.ToString(sFieldName[i]), DbType.DateTime).Value = Convert.ToDateTime(sFieldValue[i]);
                    }

                    if (m_Connection.State == ConnectionState.Open)
                    {
                        m_Connection.Close();
                    }
                    m_Connection.Open();
                    int iCount = m_SqlCmd.ExecuteNonQuery();
                    m_Connection.Close();
                    m_SqlCmd.Dispose();
                    return (uint)iCount;
                }
                return 0;
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("SQlite Function: insertData()- sTableName:{0}, exception: {1}", sTableName, ex.ToString()));
                m_Connection.Close();
                if (m_SqlCmd != null)
                    m_SqlCmd.Dispose();
                return 0;
            }
        }

        /// <summary>
        /// First checks that the file named after "Data Source=" exists, so the check does not
        /// create an empty database file. The path is cut from the original string to keep its
        /// letter case and must be followed by a semicolon; otherwise Substring throws and the
        /// catch returns false. A connection string without that key skips the file check.
        /// </summary>
        public bool doesTableExist(string tableName)
        {
            bool bTableExist = false;
            try
            {
                string sLwrConn = this.m_Connection.ConnectionString.ToLower();
                if (sLwrConn.IndexOf("data source=") != -1)
                {
                    sLwrConn = this.m_Connection.ConnectionString.Substring(sLwrConn.IndexOf("data source=") + "data source=".Length);
                    sLwrConn = sLwrConn.Substring(0, sLwrConn.IndexOf(";"));
                    if (!File.Exists(sLwrConn))
                    {
                        return false;
                    }
                }

                using (SQLiteCommand command = new SQLiteCommand(this.m_Connection))
                {
                    if (this.m_Connection.State == ConnectionState.Open)
                    {
                        this.m_Connection.Close();
                    }
                    this.m_Connection.Open();
                    command.CommandText = "select name from sqlite_master where lower(name)=@tableName";
                    // Both sides are lowercased, so a table created with capital letters is found.
                    command.Parameters.AddWithValue("@tableName", tableName.ToLower());
                    // HasRows is true when at least one sqlite_master entry matches the name.
                    SQLiteDataReader dbDataReader = command.ExecuteReader();
                    if (dbDataReader.HasRows)
                    {
                        bTableExist = true;
                    }
                    else
                    {
                        bTableExist = false;
                    }
                    dbDataReader.Dispose();
                    this.m_Connection.Close();
                    command.Dispose();
                }
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("SQlite Function: doesTableExist() - failed for table {0}: exception: {1}", tableName, ex.Message));
                bTableExist = false;
            }
            return bTableExist;
        }

        public uint updateData(string sTableName, string[] aFieldNames, byte[] aFieldTypes, string[] aFieldValues, string sWhere, string[] aWhereFieldNames, byte[] aWhereFieldTypes, string[] aWhereFieldValues)
        {
            string sSqlStr = "";
            string setValue = "";
            for (byte i = 0; i < aFieldValues.Length; i++)
            {
                if (i != aFieldValues.Length - 1)
                {
                    setValue = setValue + aFieldNames[i] + "=" + "@" + aFieldNames[i] + ",";
                }
                else
                {
                    setValue = setValue + aFieldNames[i] + "=" + "@" + aFieldNames[i];
                }
            }
            sSqlStr = "update " + sTableName + " set " + setValue + " where " + sWhere;
            m_SqlCmd = this.m_Connection.CreateCommand();
            m_SqlCmd.CommandText = sSqlStr;

            for (byte i = 0; i < aFieldValues.Length; i++)
            {
                if (aFieldTypes[i] == (byte)DataType.String)
                    m_SqlCmd.Parameters.Add("@" + aFieldNames[i], DbType.AnsiStringFixedLength).Value = Convert.ToString(aFieldValues[i]);
                else if (aFieldTypes[i] == (byte)DataType.Number)
                {
                    if (aFieldValues[i].ToString().ToLower() == "true")
                        m_SqlCmd.Parameters.Add("@" + Convert.ToString(aFieldNames[i]), DbType.Double).Value = 1;
                    else if (aFieldValues[i].ToString().ToLower() == "false")
                        m_SqlCmd.Parameters.Add("@" + Convert.ToString(aFieldNames[i]), DbType.Double).Value = 0;
                    else
                        m_SqlCmd.Parameters.Add("@" + Convert.ToString(aFieldNames[i]), DbType.Double).Value = Convert.ToInt32(aFieldValues[i]);
                }
                else if (aFieldTypes[i] == (byte)DataType.DateTime)
                    m_SqlCmd.Parameters.Add("@" + aFieldNames[i], DbType.DateTime).Value = Convert.ToDateTime(aFieldValues[i]);
            }

            // Where names must differ from the set field names. Otherwise a second parameter with
            // the same @name is added, and the SET and WHERE clauses refer to the same
            // placeholder.
            for (byte i = 0; i < aWhereFieldValues.Length; i++)
            {
                if (aWhereFieldTypes[i] == (byte)DataType.String)
                    m_SqlCmd.Parameters.Add("@" + aWhereFieldNames[i], DbType.AnsiStringFixedLength).Value = aWhereFieldValues[i];
                else if (aWhereFieldTypes[i] == (byte)DataType.Number)
                    m_SqlCmd.Parameters.Add("@" + aWhereFieldNames[i], DbType.Double).Value = aWhereFieldValues[i];
                else if (aWhereFieldTypes[i] == (byte)DataType.DateTime)
                    m_SqlCmd.Parameters.Add("@" + aWhereFieldNames[i], DbType.DateTime).Value = aWhereFieldValues[i];
            }

            // An empty table name skips execution and returns 0, even though the command text was
            // already built.
            if (sTableName != "")
            {
                if (this.m_Connection.State != ConnectionState.Closed)
                {
                    this.m_Connection.Close();
                }
                this.m_Connection.Open();
                int iCount = m_SqlCmd.ExecuteNonQuery();
                this.m_Connection.Close();
                return (uint)iCount;
            }
            return 0;
        }

        public uint deleteData(string sTableName, string sWhere, string[] aFieldNames, byte[] aFieldTypes, string[] aFieldValues)
        {
            string sSqlStr = "";
            sSqlStr = "delete from " + sTableName + " where " + sWhere;
            m_SqlCmd = m_Connection.CreateCommand();
            m_SqlCmd.CommandText = sSqlStr;

            for (byte i = 0; i < aFieldValues.Length; i++)
            {
                if (aFieldTypes[i] == (byte)DataType.String)
                    m_SqlCmd.Parameters.Add("@" + Convert.ToString(aFieldNames[i]), DbType.AnsiStringFixedLength, 4000).Value = Convert.ToString(aFieldValues[i]);
                else if (aFieldTypes[i] == (byte)DataType.Number)
                    m_SqlCmd.Parameters.Add("@" + Convert.ToString(aFieldNames[i]), DbType.Double).Value = Convert.ToInt32(aFieldValues[i]);
                else if (aFieldTypes[i] == (byte)DataType.DateTime)
                    m_SqlCmd.Parameters.Add("@" + Convert.ToString(aFieldNames[i]), DbType.DateTime).Value = Convert.ToDateTime(aFieldValues[i]);
            }

            if (sTableName != "")
            {
                if (this.m_Connection.State != ConnectionState.Closed)
                {
                    this.m_Connection.Close();
                }
                this.m_Connection.Open();
                int iCount = m_SqlCmd.ExecuteNonQuery();
                this.m_Connection.Close();
                return (uint)iCount;
            }
            return 0;
        }

        /// <summary>
        /// Fetches every row of the table only to read its column schema, then checks the column
        /// names. The lookup uses the DataTable column lookup rules rather than SQL. Any failure,
        /// including a missing table, returns false. The CommandType of m_SqlCmd is saved and
        /// restored around the check.
        /// </summary>
        public bool IsFieldExists(string sTableName, string sFieldName)
        {
            bool bFlag = false;
            CommandType _cType = this.m_SqlCmd.CommandType;

            try
            {
                if (this.m_Connection.State != ConnectionState.Closed)
                {
                    this.m_Connection.Close();
                }
                this.m_Connection.Open();
                SQLiteDataAdapter adp = new SQLiteDataAdapter("SELECT * FROM " + sTableName, this.m_Connection);
                DataTable dt = new DataTable();
                adp.Fill(dt);
                adp.Dispose();
                if ((dt != null) && (dt.Columns != null) && dt.Columns.Contains(sFieldName))
                {
                    bFlag = true;
                }
                dt.Dispose();
                dt = null;
            }
            catch(Exception)
            {
                return false;
            }

            this.m_SqlCmd.CommandType = _cType;
            return bFlag;
        }

        /// <summary>
        /// Runs any non-query statement text as given, despite the name, and returns the affected
        /// row count. An empty string returns 0 without touching the connection.
        /// </summary>
        public uint deleteData(string sQuery)
        {
            if (sQuery != "")
            {
                m_SqlCmd = m_Connection.CreateCommand();
                m_SqlCmd.CommandText = sQuery;

                if (this.m_Connection.State != ConnectionState.Closed)
                {
                    this.m_Connection.Close();
                }
                this.m_Connection.Open();
                int iCount = m_SqlCmd.ExecuteNonQuery();
                this.m_Connection.Close();
                m_SqlCmd.Dispose();
                return (uint)iCount;
            }
            return 0;
        }

        /// <summary>
        /// SQLite DATE returns only "YYYY-MM-DD", so the DateTime has a midnight time part. The
        /// value is the database engine's local date, not the time of day.
        /// </summary>
        public DateTime getDateTime()
        {
            this.ds = SelectData("SELECT DATE('NOW','localtime') as DateTimeNow");
            return Convert.ToDateTime(this.ds.Tables[0].Rows[0]["DateTimeNow"]);
        }

        /// <summary>
        /// The byte is used as a day offset in SQLite's modifier syntax. For example, 7 gives
        /// DATE('NOW','7 days','localtime'), a week ahead. A byte cannot be negative, so dates only
        /// move forward, by 0 to 255 days. A SQLiteException falls back to DateTime.Now, which
        /// includes the time.
        /// </summary>
        public DateTime getDateTime(byte byDateFormat)
        {
            try
            {
                this.ds = SelectData("SELECT DATE('NOW','" + byDateFormat + " days','localtime') as DateTimeNow");
                return Convert.ToDateTime(this.ds.Tables[0].Rows[0]["DateTimeNow"]);
            }
            catch (SQLiteException)
            {
                return DateTime.Now;
            }
        }
        #endregion
    }
}
