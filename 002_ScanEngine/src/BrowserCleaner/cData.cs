/*
 * Wraps one SQLite connection and one shared command, which the table and field checks and
 * CreateTable reuse. The database file is found by joining DatabasePath and DatabaseName, and the
 * connection string is "Data Source=" plus that path plus the ConnectionString suffix.
 * CreateDatabase opens and then closes the connection, while OpenDatabase leaves it open for the
 * query helpers, which return false rather than throw on an error. CloseDatabase and Dispose
 * release the objects, and the three-argument OpenDatabase rebuilds the connection and command
 * when they are null.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;

namespace BrowserCleaner
{
    public class cData : IDisposable
    {
        #region Fields

        private SQLiteConnection m_oSQLiteConnection;
        private SQLiteCommand m_oSQLiteCommand;
        /// <summary>
        /// Defaults written by InitializeConnection and copied once by the constructor into the
        /// active fields below; changing them later does not touch the active values.
        /// </summary>
        private string m_DefaultConnenctionString;
        private string m_DefaultDatabaseName;
        private string m_DefaultDatabasePath;
        private string m_DefaultUserName;
        private string m_DefaultPassword;

        /// <summary>
        /// Only ever set through its property; Dispose_Resource frees it, but CloseDatabase leaves
        /// it alone.
        /// </summary>
        private SQLiteTransaction m_oSQLiteTransaction;
        private SQLiteCommandBuilder m_oSQLiteCommandBuilder;
        private SQLiteDataAdapter m_oSQLiteDataAdapter;
        /// <summary>
        /// Holds only the part of the connection string after the data source; every Create and
        /// Open overload prepends "Data Source=" and the file path to it.
        /// </summary>
        private string m_ConnenctionString;
        private string m_UserName;
        private string m_Password;
        private string m_DatabasePath;
        private string m_DatabaseName;

        /// <summary>
        /// Called by the constructor before the defaults are copied. Calling it again later only
        /// resets the m_Default fields, not the active connection string, location or credentials.
        /// </summary>
        public void InitializeConnection()
        {

            // The data source is added in front of this text, so it starts with the separator
            // ("Data Source=x.db;Version=3;..."). The ",UID=" and ",PWD=" parts added below end up
            // inside the Compress value, which SQLite does not use: the databases are not encrypted.
            this.m_DefaultConnenctionString = ";Version=3;New=False;Compress=True";
            this.m_DefaultDatabaseName = string.Empty;
            this.m_DefaultDatabasePath = string.Empty;
            this.m_DefaultUserName = string.Empty;
            this.m_DefaultPassword = string.Empty;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Example: with DatabasePath C:\db\ and DatabaseName x.db, the no-argument OpenDatabase
        /// connects with "Data Source=C:\db\x.db;Version=3;New=False;Compress=True".
        /// </summary>
        public string ConnectionString
        {
            get { return m_ConnenctionString; }
            set { m_ConnenctionString = value; }
        }

        /// <summary>
        /// UserName and Password are read only by the no-argument CreateDatabase and OpenDatabase,
        /// which pass them on; an empty value adds nothing to the connection string.
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }

        /// <summary>
        /// The setter makes the path end with a separator, so C:\db is stored as C:\db\. The
        /// constructor writes the field directly, so the empty default bypasses this step.
        /// </summary>
        public string DatabasePath
        {
            get { return m_DatabasePath; }
            set
            {
                m_DatabasePath = value;
                // An empty or null value throws here before the trailing separator is added.
                if (m_DatabasePath[m_DatabasePath.Length - 1] != Path.DirectorySeparatorChar)
                {
                    m_DatabasePath = m_DatabasePath + Path.DirectorySeparatorChar;
                }
            }
        }

        public string DatabaseName
        {
            get { return m_DatabaseName; }
            set { m_DatabaseName = value; }
        }
        #endregion

        #region Construct

        /// <summary>
        /// The fields are set to empty first so they are not null if InitializeConnection throws.
        /// Because every exception is swallowed, the connection and command may still be null
        /// afterwards; the three-argument OpenDatabase then creates them.
        /// </summary>
        public cData()
        {
            this.m_DefaultConnenctionString = string.Empty;
            this.m_DefaultDatabaseName = string.Empty;
            this.m_DefaultDatabasePath = string.Empty;
            this.m_DefaultUserName = string.Empty;
            this.m_DefaultPassword = string.Empty;
            try
            {
                this.InitializeConnection();
                this.m_ConnenctionString = this.m_DefaultConnenctionString;
                this.m_DatabaseName = this.m_DefaultDatabaseName;
                this.m_DatabasePath = this.m_DefaultDatabasePath;
                this.m_UserName = this.m_DefaultUserName;
                this.m_Password = this.m_DefaultPassword;
                this.m_oSQLiteConnection = new SQLiteConnection();
                // The command is bound to this connection, and it is the one every helper below
                // reuses.
                this.m_oSQLiteCommand = this.m_oSQLiteConnection.CreateCommand();
            }
            catch (Exception)
            {
            }
        }
        #endregion Construct

        #region Properties

        public SQLiteConnection oSQLiteConnection
        {
            get { return m_oSQLiteConnection; }
            set { m_oSQLiteConnection = value; }
        }

        public SQLiteTransaction oSQLiteTransaction
        {
            get { return m_oSQLiteTransaction; }
            set { m_oSQLiteTransaction = value; }
        }

        public SQLiteDataAdapter oSQLiteDataAdapter
        {
            get { return m_oSQLiteDataAdapter; }
            set { m_oSQLiteDataAdapter = value; }
        }

        public SQLiteCommandBuilder oSQLiteCommandBuilder
        {
            get { return m_oSQLiteCommandBuilder; }
            set { m_oSQLiteCommandBuilder = value; }
        }

        public SQLiteCommand oSQLitecommand
        {
            get { return m_oSQLiteCommand; }
            set { m_oSQLiteCommand = value; }
        }
        #endregion Properties

        /// <summary>
        /// Looks the name up in sqlite_master through a parameter, so the name is never pasted into
        /// the SQL. The result is true only when the returned value's text equals sTableName
        /// exactly; a closed connection or any other error gives false.
        /// </summary>
        public bool IsTableExists(string sTableName)
        {
            bool result = false;
            // The caller's command text is put back at the end, so a query prepared on the shared
            // command survives this check. The parameter is removed in the finally block for the
            // same reason, even when ExecuteScalar throws.
            string sOldCommandText = this.m_oSQLiteCommand.CommandText;
            try
            {
                this.m_oSQLiteCommand.CommandText = "Select Name From sqlite_master Where Name=@TableName";
                SQLiteParameter oTableNameParameter = this.m_oSQLiteCommand.Parameters.AddWithValue("@TableName", sTableName);
                object resultObject;
                try
                {
                    resultObject = this.m_oSQLiteCommand.ExecuteScalar();
                }
                finally
                {
                    this.m_oSQLiteCommand.Parameters.Remove(oTableNameParameter);
                }
                // ExecuteScalar gives null when no row matches, which falls through to false.
                if (resultObject != null && resultObject.ToString() == sTableName)
                {
                    result = true;
                }
            }
            catch (Exception)
            {
                result = false;
            }
            this.m_oSQLiteCommand.CommandText = sOldCommandText;
            return result;
        }

        /// <summary>
        /// Reads the table's column schema with an adapter over the shared command and checks
        /// whether sFieldName is among the columns. A missing table makes the query fail, so the
        /// result stays false. Only the command type is restored afterwards; the command text is
        /// left as this SELECT.
        /// </summary>
        public bool IsFieldExists(string sTableName, string sFieldName)
        {
            bool result = false;
            CommandType oldCommandType = this.m_oSQLiteCommand.CommandType;
            try
            {
                // Doubling embedded quotes keeps the name a single quoted identifier: a table
                // named my"t becomes "my""t".
                this.m_oSQLiteCommand.CommandText = "Select * From \"" + sTableName.Replace("\"", "\"\"") + "\"";
                this.m_oSQLiteCommand.CommandType = CommandType.Text;
                SQLiteDataAdapter oSQLiteDataAdapter = new SQLiteDataAdapter(this.m_oSQLiteCommand);
                DataTable dbSchemaTable = new DataTable();
                // SchemaType.Source fills only the column definitions of the result, so no rows
                // are copied into the table.
                oSQLiteDataAdapter.FillSchema(dbSchemaTable, SchemaType.Source);
                oSQLiteDataAdapter.Dispose();
                if (dbSchemaTable != null && dbSchemaTable.Columns != null && dbSchemaTable.Columns.Contains(sFieldName))
                {
                    result = true;
                }
                dbSchemaTable.Dispose();
                dbSchemaTable = null;
            }
            catch (Exception)
            {
            }
            this.m_oSQLiteCommand.CommandType = oldCommandType;
            return result;
        }

        /// <summary>
        /// Path.Combine throws when either part is null, which is caught and reported as false.
        /// </summary>
        public bool IsDatabaseExists()
        {
            bool result = true;
            try
            {
                string sFile = Path.Combine(this.m_DatabasePath, this.m_DatabaseName);
                result = this.IsDatabaseExists(sFile);
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// File.Exists returns false rather than throwing for a missing file, a directory, an
        /// invalid path or one the process may not read.
        /// </summary>
        public bool IsDatabaseExists(string sDatabaseFilePathName)
        {
            bool result = true;
            try
            {
                if (File.Exists(sDatabaseFilePathName))
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Uses the stored location, user name and password; the three-argument overload below does
        /// the work.
        /// </summary>
        public bool CreateDatabase()
        {
            bool result = true;
            try
            {
                string sDataSource = Path.Combine(this.m_DatabasePath, this.m_DatabaseName);
                result = this.CreateDatabase(sDataSource, this.m_UserName, this.m_Password);
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Creates any missing parent folder, then opens and at once closes the connection, so no
        /// connection is left open; call OpenDatabase afterwards to use the database. On failure
        /// the connection is disposed and set to null. The shared command then stays tied to a
        /// disposed connection until the three-argument OpenDatabase builds new ones.
        /// </summary>
        public bool CreateDatabase(string sDataSource, string sUserName, string sPassword)
        {
            bool result = true;
            try
            {
                string sConStr = "Data Source=" + sDataSource + this.m_ConnenctionString;
                // A bare file name such as x.db has an empty directory part, so no folder is
                // created.
                string sDir = Path.GetDirectoryName(sDataSource);
                if (!string.IsNullOrEmpty(sDir) && !Directory.Exists(sDir))
                {
                    Directory.CreateDirectory(sDir);
                }
                if (!string.IsNullOrEmpty(sUserName))
                {
                    sConStr = sConStr + ",UID=" + sUserName;
                }
                if (!string.IsNullOrEmpty(sPassword))
                {
                    sConStr = sConStr + ",PWD=" + sPassword;
                }
                #region
                this.m_oSQLiteConnection.ConnectionString = sConStr;
                this.m_oSQLiteConnection.Open();
                this.m_oSQLiteConnection.Close();
                #endregion
            }
            catch (Exception)
            {
                result = false;
                if (null != this.m_oSQLiteConnection)
                {
                    this.m_oSQLiteConnection.Dispose();
                    this.m_oSQLiteConnection = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Frees every held object when called from Dispose; the null checks let it run twice
        /// safely.
        /// </summary>
        private void Dispose_Resource(bool disposing)
        {
            // From the finalizer the SQLite objects may have been finalized already, and closing
            // them then throws on the finalizer thread: only Dispose frees them.
            if (!disposing)
            {
                return;
            }
            // Objects are freed in the same order as in CloseDatabase: command, connection,
            // adapter and builder. The transaction comes last, and only here.
            if (null != this.m_oSQLiteCommand)
            {
                this.m_oSQLiteCommand.Dispose();
                this.m_oSQLiteCommand = null;
            }
            if (null != this.m_oSQLiteConnection)
            {
                this.m_oSQLiteConnection.Close();
                this.m_oSQLiteConnection.Dispose();
                this.m_oSQLiteConnection = null;
            }
            if (null != this.m_oSQLiteDataAdapter)
            {
                this.m_oSQLiteDataAdapter.Dispose();
                this.m_oSQLiteDataAdapter = null;
            }
            if (null != this.m_oSQLiteCommandBuilder)
            {
                this.m_oSQLiteCommandBuilder.Dispose();
                this.m_oSQLiteCommandBuilder = null;
            }
            if (null != this.m_oSQLiteTransaction)
            {
                this.m_oSQLiteTransaction.Dispose();
                this.m_oSQLiteTransaction = null;
            }
        }

        /// <summary>
        /// Same steps as CreateDatabase() but through the opening overload below, which leaves the
        /// connection open.
        /// </summary>
        public bool OpenDatabase()
        {
            bool result = true;
            try
            {
                string sDataSource = Path.Combine(this.m_DatabasePath, this.m_DatabaseName);
                result = this.OpenDatabase(sDataSource, this.m_UserName, this.m_Password);
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// A null connection, left by a failed CreateDatabase or by CloseDatabase, is replaced with
        /// a new one and a new shared command bound to it, so the helpers work again after
        /// reopening. Unlike CreateDatabase, a failure here keeps the connection object and only
        /// returns false.
        /// </summary>
        public bool OpenDatabase(string sDataSource, string sUserName, string sPassword)
        {
            bool result = true;
            try
            {
                string sConStr = "Data Source=" + sDataSource + this.m_ConnenctionString;
                if (!string.IsNullOrEmpty(sUserName))
                {
                    sConStr = sConStr + ",UID=" + sUserName;
                }
                if (!string.IsNullOrEmpty(sPassword))
                {
                    sConStr = sConStr + ",PWD=" + sPassword;
                }
                if (null == this.m_oSQLiteConnection)
                {
                    this.m_oSQLiteConnection = new SQLiteConnection();
                    this.m_oSQLiteCommand = this.m_oSQLiteConnection.CreateCommand();
                }
                this.m_oSQLiteConnection.ConnectionString = sConStr;
                this.m_oSQLiteConnection.Open();
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Opens a connection the caller owns. When the caller passes null, a new connection is
        /// created for them and this object's shared command is replaced with one bound to it, so
        /// the query helpers then run on the caller's connection. A connection passed in leaves the
        /// shared command unchanged. On failure the caller's reference is disposed and set to null.
        /// </summary>
        public bool OpenDatabase(ref SQLiteConnection v_oSQLiteConnection, string sDataSource, string sUserName, string sPassword)
        {
            bool result = true;
            try
            {
                string sConStr = "Data Source=" + sDataSource + this.m_ConnenctionString;
                if (null == v_oSQLiteConnection)
                {
                    v_oSQLiteConnection = new SQLiteConnection();
                    this.m_oSQLiteCommand = v_oSQLiteConnection.CreateCommand();
                }
                if (!string.IsNullOrEmpty(sUserName))
                {
                    sConStr = sConStr + ",UID=" + sUserName;
                }
                if (!string.IsNullOrEmpty(sPassword))
                {
                    sConStr = sConStr + ",PWD=" + sPassword;
                }
                v_oSQLiteConnection.ConnectionString = sConStr;
                v_oSQLiteConnection.Open();
            }
            catch (Exception)
            {
                result = false;
                v_oSQLiteConnection.Dispose();
                v_oSQLiteConnection = null;
            }
            return result;
        }

        /// <summary>
        /// Disposes the command before closing the connection. The finally block nulls all four
        /// references even when a step throws, so a later OpenDatabase builds fresh objects. A
        /// second call finds the command null, fails at once and returns false. The transaction is
        /// not touched here.
        /// </summary>
        public bool CloseDatabase()
        {
            bool result = true;
            try
            {
                this.m_oSQLiteCommand.Dispose();
                this.m_oSQLiteConnection.Close();
                this.m_oSQLiteConnection.Dispose();
                if (null != this.m_oSQLiteDataAdapter)
                {
                    this.m_oSQLiteDataAdapter.Dispose();
                }
                if (null != this.m_oSQLiteCommandBuilder)
                {
                    this.m_oSQLiteCommandBuilder.Dispose();
                }
            }
            catch (Exception)
            {
                result = false;
            }
            finally
            {
                // Set Variants to Null
                this.m_oSQLiteCommand = null;
                this.m_oSQLiteConnection = null;
                this.m_oSQLiteDataAdapter = null;
                this.m_oSQLiteCommandBuilder = null;
            }
            return result;
        }

        /// <summary>
        /// Runs only when Dispose was not called; it passes false, so nothing is freed from the
        /// finalizer.
        /// </summary>
        ~cData()
        {
            this.Dispose_Resource(false);
        }

        /// <summary>
        /// Builds one "name type constraint," entry per field, in list order, after the quoted
        /// table name. Only the table name is quoted; the field parts go in as given. Example:
        /// fields (ID, INTEGER, PRIMARY KEY) and (Name, TEXT, empty) on table T give Create Table
        /// "T" (ID INTEGER PRIMARY KEY,Name TEXT ). Any error, such as an existing table or a null
        /// list, returns false.
        /// </summary>
        public bool CreateTable(string sTableName, cTableFieldList oTableFieldList)
        {
            bool result = true;
            try
            {
                //Create Table String
                string sSQLString = "Create Table \"" + sTableName.Replace("\"", "\"\"") + "\" (";
                foreach (cTableField tf in oTableFieldList.FieldList)
                {
                    sSQLString = sSQLString + tf.Name + " " + tf.Type + " " + tf.Constraint + ",";
                }
                // TrimEnd drops the comma after the last entry. With an empty list there is none
                // to drop, the text ends in "()" and SQLite rejects it, so the result is false.
                sSQLString = sSQLString.TrimEnd(new Char[] { ',' });
                sSQLString = sSQLString + ")";
                // Runs on the shared command, whose text is left as this statement afterwards.
                this.oSQLitecommand.CommandText = sSQLString;
                this.oSQLitecommand.ExecuteNonQuery();
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// After CloseDatabase the command, connection, adapter and builder are already null, so
        /// only a transaction, if one was set, is freed here.
        /// </summary>
        public void Dispose()
        {
            // Dispose the managed and unmanaged resources.
            Dispose_Resource(true);
            // Take yourself off the Finalization queue to prevent finalization code for this object from executing a second time.
            GC.SuppressFinalize(this);
        }
    }

}
