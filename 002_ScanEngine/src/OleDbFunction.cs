/*
 * Gives the rest of the program one OleDb connection to a Jet database file, plus helpers that
 * rewrite path placeholder tokens between spellings. Insert, update and parameterized select take
 * parallel arrays of field names, DataType codes and string values; they build SQL with one ? per
 * value and add OleDb parameters in that order, because OleDb binds ? positionally. getMax,
 * deleteData and the plain select run caller-built SQL text. All database methods share the
 * connection, the command, adapter and DataSet fields, so each call replaces what the last one
 * left there. The three token methods apply long fixed sequences of replacements in which each
 * step sees the output of earlier steps, so their order decides the result.
 */
using System;
using System.Data.OleDb;
using System.Data;
using System.Text.RegularExpressions;

/// <summary>
/// Class communicates with the Memory Database tables
/// </summary>

public class OleDbFunction
{
    /// <summary>
    /// Every method opens and closes this one connection itself, so callers must not open it. A
    /// call that throws between Open and Close still closes it.
    /// </summary>
    OleDbConnection objCon = new OleDbConnection();

    /// <summary>
    /// Reassigned by every database method, so after a call it holds the last command that was
    /// built.
    /// </summary>
    OleDbCommand oCmd = new OleDbCommand();
    /// <summary>
    /// Points to the most recent result: the select methods leave it filled, while getMax empties
    /// it before returning.
    /// </summary>
    public DataSet ds;

    /// <summary>
    /// Replaced by getMax and the parameterized select; the plain select uses its own adapter and
    /// leaves this one alone.
    /// </summary>
    OleDbDataAdapter da = new OleDbDataAdapter();

    #region Data Type Array
    /// <summary>
    /// These strings are search patterns in checkEnvironmentVar and replacement text in
    /// AccessEnvironmentVar. The $ forms are passed through Regex.Escape because $ is a regex end
    /// anchor, while the % forms contain no regex metacharacters and match literally unescaped.
    /// </summary>
    String envCurrHomeDrive = "$CurrHomeDrive";
    String envPublicDrive = "$CurrHomeDrive";
    String envsysdrive = "%systemdrive%";
    String envSysDrive = "$SYSTEMDRIVE";
    String envsystemroot = "%systemroot%";
    String envSystemRoot = "$SYSTEMROOT";
    String envtemp = "%temp%";
    String envTemp = "$temp";
    String envTempDir = "%tempdir%";
    String envwindir = "%windir%";
    String envWinDir = "$WINDIR";
    String envAppData = "%APPDATA%";
    String envHomeDrive = "%HOMEDRIVE%";
    String envHOMEDRIVE = "$HOMEDRIVE";
    String envUserProfile = "%USERPROFILE%";
    String envOSDrive = "%OSDrive%";
    String envHomePath = "%HOMEPATH%";
    String envProgramFiles = "%ProgramFiles%";
    String envAllUsersProfile = "%ALLUSERSPROFILE%";
    String envSystemDrive = "%SYSTEMDRIVE%";
    String envFSService = "$FSSERVICE";
    String envCurrDir = "$CURRDIR";
    String envupdatePath = "$UPDATEPATH";
    String envFSSERVICE = "%FSSERVICE%";
    String envSystemVarRoot = "%SystemVarRoot%";
    String envLocalAppData = "%LOCALAPPDATA%";
    String envHomeShare = "%HomeShare%";
    String envUserProfileShadow = "%USERPROFILESHADOW%";
    String envOneDrive = "%OneDriveDir%";
    String envProgramData = "%PROGRAMDATA%";

    /// <summary>
    /// Counterparts of the env strings: replacement text in checkEnvironmentVar, search text in
    /// AccessEnvironmentVar. checkAccessConst declares locals with the same names, so it does not
    /// use them.
    /// </summary>
    String accessCurHomeDrive0 = "%CurrHomeDrive%";
    String accessCurHomeDrive1 = "$CurrHomeDrive";
    String accessPublicDrive1 = "```PublicDrive";
    String accesssysdrive = "%systemdrive%";
    String accessSysDrive = "$SYSTEMDRIVE";
    String accesssystemroot = "%systemroot%";
    String accesstemp = "%temp%";
    String accesstemp1 = "$temp";
    String accessTempDir = "%tempdir%";
    String accesswindir = "%windir%";
    String accessAppData = "%APPDATA%";
    String accessHomePath = "%HOMEPATH%";
    String accessProgramFiles = "%ProgramFiles%";
    String accessAllUsersProfile = "%ALLUSERSPROFILE%";
    String accessSystemDrive = "%SYSTEMDRIVE%";
    String accessFSService = "$FSSERVICE";
    String accessCurrDir = "$CURRDIR";
    String accessupdatePath = "$UPDATEPATH";
    String accessFSSERVICE = "%FSSERVICE%";
    String accessSystemVarRoot = "%SystemVarRoot%";
    String accessLocalAppData = "%LOCALAPPDATA%";
    String accessHomeShare = "%HomeShare%";
    String accessUserProfileShadow = "%USERPROFILESHADOW%";
    String accessOneDrive = "%OneDriveDir%";
    #endregion

    /// <summary>
    /// The connection gets no connection string, so the database methods cannot open it; the string
    /// helpers and deleteEnv need no connection.
    /// </summary>
    public OleDbFunction()
    {
        objCon = new OleDbConnection();
    }
    /// <summary>
    /// Builds a Jet 4.0 connection string by appending fileName directly after "Data Source = ".
    /// </summary>
    public OleDbFunction(string fileName)
    {
        objCon = new OleDbConnection(@"provider=Microsoft.Jet.OLEDB.4.0;Data Source = " + fileName);
    }
    /// <summary>
    /// Runs "select max(field) from table" built from the two arguments; Fill opens and closes the
    /// connection on its own. Convert.ToUInt32 throws if the maximum is negative or too large for
    /// uint.
    /// </summary>
    public uint getMax(string sTableName, string sFieldName)
    {
        ds = new DataSet();
        uint iMax = 0;
        string sQry;
        sQry = "select max(" + sFieldName + ") from " + sTableName;
        oCmd = new OleDbCommand(sQry, objCon);
        da = new OleDbDataAdapter(oCmd);
        da.Fill(ds);
        // An aggregate query always returns one row, but on an empty table its value is DBNull, so
        // this test sends an empty table to the else branch.
        if (ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0][0] != DBNull.Value)
        {
            iMax = Convert.ToUInt32(ds.Tables[0].Rows[0][0]);
        }
        else
        {
            // Fallback for a table with no rows: getMax returns 10000 instead of a database value.
            iMax = 10000;
        }
        // Empties the shared DataSet, so ds holds no rows after this method returns.
        ds.Clear();
        return iMax;
    }


    /// <summary>
    /// sFieldValue sets the column count; sFieldName and sFieldType must be at least as long. Each
    /// type code must be 1, 2 or 3 (see DataType) so every ? gets exactly one parameter.
    /// </summary>
    public uint insertData(string sTableName, string[] sFieldName, byte[] sFieldType, string[] sFieldValue)
    {
        string sQry = "";
        string sFieldValues = "";
        string sFieldNames = "";
        // Example: names {"Id","Path"} with two values give "Id,Path" and "?,?"; the last item
        // gets no trailing comma.
        for (int i = 0; i < sFieldValue.Length; i++)
        {
            if (i != sFieldValue.Length - 1)
            {
                sFieldNames = sFieldNames + Convert.ToString(sFieldName[i]) + ",";
                sFieldValues = sFieldValues + "?,";
            }
            else
            {
                sFieldNames = sFieldNames + Convert.ToString(sFieldName[i]);
                sFieldValues = sFieldValues + "?";
            }
        }
        // An empty value array leaves sFieldValues empty, so the method returns 0 without opening
        // the connection; an empty table name does the same.
        if (sFieldValues != "" && sFieldValues != null && sTableName != "")
        {
            sQry = "insert into " + sTableName + "(" + sFieldNames + ") values(" + sFieldValues + ");";
            oCmd = objCon.CreateCommand();
            oCmd.CommandText = sQry;
            // Parameters go in the same order as the names because OleDb matches them to ? by
            // position; the shared name "id" plays no part in binding. Number and date text is
            // converted here with the current culture, so bad text throws before the connection is
            // opened.
            for (byte i = 0; i < sFieldValue.Length; i++)
            {
                if (Convert.ToString(sFieldType[i]) == "1")
                    oCmd.Parameters.Add("id", System.Data.OleDb.OleDbType.VarChar, 5000).Value = Convert.ToString(sFieldValue[i]);
                else if (Convert.ToString(sFieldType[i]) == "2")
                    oCmd.Parameters.Add("id", System.Data.OleDb.OleDbType.Double).Value = Convert.ToDouble(sFieldValue[i]);
                else if (Convert.ToString(sFieldType[i]) == "3")
                    oCmd.Parameters.Add("id", System.Data.OleDb.OleDbType.Date).Value = Convert.ToDateTime(sFieldValue[i]);
            }
            // Opened only after the command is fully built; the finally block closes it even when
            // the insert throws.
            objCon.Open();
            try
            {
                int recordsAffected = oCmd.ExecuteNonQuery();
                // Returns the provider's affected-row count, normally 1 for a single-row insert.
                return (uint)recordsAffected;
            }
            finally
            {
                objCon.Close();
            }
        }
        return 0;
    }



    /// <summary>
    /// sWhere is appended verbatim, so it must carry its own "where" keyword and one ? for each
    /// where value. Example: names {"Name","Size"} and sWhere "where Id=?" give "update T set
    /// Name=?,Size=? where Id=?".
    /// </summary>
    public uint updateData(string sTableName, string[] aFieldNames, byte[] aFieldTypes, string[] aFieldValues, string sWhere, string[] aWhereFieldNames, byte[] aWhereFieldTypes, string[] aWhereFieldValues)
    {
        string sQry = "";
        string sFieldName = "";
        // Builds "a=?,b=?" from the names, one entry per value, with no comma after the last.
        for (byte i = 0; i < aFieldValues.Length; i++)
        {
            if (i != aFieldValues.Length - 1)
            {
                sFieldName = sFieldName + aFieldNames[i] + "=?,";
            }
            else
            {
                sFieldName = sFieldName + aFieldNames[i] + "=?";
            }
        }
        sQry = "update " + sTableName + " set " + sFieldName + " " + sWhere;

        oCmd = objCon.CreateCommand();
        oCmd.CommandText = sQry;

        // SET parameters are added first, because their ? marks come before the WHERE ones in the
        // SQL text.
        for (byte i = 0; i < aFieldValues.Length; i++)
        {
            if (aFieldTypes[i] == (byte)DataType.String)
                oCmd.Parameters.Add("id", System.Data.OleDb.OleDbType.VarChar, 5000).Value = Convert.ToString(aFieldValues[i]);
            else if (aFieldTypes[i] == (byte)DataType.Number)
                oCmd.Parameters.Add("id", System.Data.OleDb.OleDbType.Double).Value = Convert.ToDouble(aFieldValues[i]);
            else if (aFieldTypes[i] == (byte)DataType.DateTime)
                oCmd.Parameters.Add("id", System.Data.OleDb.OleDbType.Date).Value = Convert.ToDateTime(aFieldValues[i]);
        }

        // Where values are assigned as the original strings without Convert calls, so OleDb
        // converts them to the declared type when the command runs.
        for (byte j = 0; j < aWhereFieldValues.Length; j++)
        {
            if (aWhereFieldTypes[j] == (byte)DataType.String)
                oCmd.Parameters.Add("id", System.Data.OleDb.OleDbType.VarChar, 5000).Value = aWhereFieldValues[j];
            else if (aWhereFieldTypes[j] == (byte)DataType.Number)
                oCmd.Parameters.Add("id", System.Data.OleDb.OleDbType.Double).Value = aWhereFieldValues[j];
            else if (aWhereFieldTypes[j] == (byte)DataType.DateTime)
                oCmd.Parameters.Add("id", System.Data.OleDb.OleDbType.Date).Value = aWhereFieldValues[j];
        }
        // Only the table name is checked; with an empty name the command is built but never run,
        // and 0 is returned.
        if (sTableName != "")
        {
            objCon.Open();
            try
            {
                int recordsAffected = oCmd.ExecuteNonQuery();
                return (uint)recordsAffected;
            }
            finally
            {
                objCon.Close();
            }
        }
        return 0;
    }    // Update of Every Kind of Data

    /// <summary>
    /// Runs any non-empty SQL text as given, not only deletes, and returns the affected-row count;
    /// an empty string returns 0 without touching the database.
    /// </summary>
    public uint deleteData(string sQuery)
    {
        if (sQuery != "")
        {
            oCmd = objCon.CreateCommand();
            oCmd.CommandText = sQuery;
            objCon.Open();
            try
            {
                int recordsAffected = oCmd.ExecuteNonQuery();
                return (uint)recordsAffected;
            }
            finally
            {
                objCon.Close();
            }
        }
        return 0;

    } // We can delete every kind of data


    /// <summary>
    /// Runs the caller's SQL unchanged; Fill opens and closes the connection. The returned DataSet
    /// is also stored in ds.
    /// </summary>
    public DataSet OledbSelectData(string sSqlQuery)
    {
        #region Select All Data
        ds = new DataSet();
        ds.Clear();
        oCmd = new OleDbCommand(sSqlQuery, objCon);
        new OleDbDataAdapter(oCmd).Fill(ds);
        return ds;
        #endregion Sel
    } // Selecting dataset

    /// <summary>
    /// Adds " where " itself, so sWhere holds only the condition with its ? marks. If the three
    /// arrays differ in length, an empty DataSet is returned and no query runs.
    /// </summary>
    public DataSet OledbSelectData(string sQuery, string sWhere, string[] sFieldName, byte[] byFieldType, string[] sFieldValue)
    {
        #region Select All Data
        ds = new DataSet();
        ds.Clear();
        string sQry = "";
        if (sFieldName.Length == byFieldType.Length && byFieldType.Length == sFieldValue.Length)
        {
            sQry = sQuery + " where " + sWhere;
            oCmd = new OleDbCommand(sQry, objCon);
            // Number values go through Convert.ToInt32, so they must be whole numbers in Int32
            // range even though the parameter is Double; "1.5" throws FormatException.
            for (byte i = 0; i < sFieldValue.Length; i++)
            {

                if (byFieldType[i] == (byte)DataType.String)
                    oCmd.Parameters.Add("id", System.Data.OleDb.OleDbType.VarChar, 5000).Value = Convert.ToString(sFieldValue[i]);
                else if (byFieldType[i] == (byte)DataType.Number)
                    oCmd.Parameters.Add("id", System.Data.OleDb.OleDbType.Double).Value = Convert.ToInt32(sFieldValue[i]);
                else if (byFieldType[i] == (byte)DataType.DateTime)
                    oCmd.Parameters.Add("id", System.Data.OleDb.OleDbType.Date).Value = Convert.ToDateTime(sFieldValue[i]);
            }
            da = new OleDbDataAdapter(oCmd);
            da.Fill(ds);
            return ds;
        }
        else
        {
            return ds;
        }

        #endregion Select All Data
    } // Selecting the dataset

    /// <summary>
    /// Rewrites $ and % tokens case-insensitively into the spellings held in the access fields,
    /// then doubles every backslash. Example: "$WINDIR\x" matches the escaped $WINDIR step, becomes
    /// "%WINDIR%\x", and leaves as "%WINDIR%\\x". An empty string skips the replacements and is
    /// returned unchanged.
    /// </summary>
    public string checkEnvironmentVar(string val)
    {
        // This function converts the environment from $ and % to *

        string temp = val;
        string valTemp = val;
        if (temp != "")
        {
            valTemp = Regex.Replace(valTemp, Regex.Escape(envCurrHomeDrive), accessCurHomeDrive0.ToUpper(), RegexOptions.IgnoreCase);

            valTemp = Regex.Replace(valTemp, Regex.Escape(envPublicDrive), accessPublicDrive1.ToUpper(), RegexOptions.IgnoreCase);

            // Unescaped pattern: safe only because "%systemroot%" holds no regex metacharacters; a
            // new $ token added here would need Regex.Escape.
            valTemp = Regex.Replace(valTemp, envsystemroot, accesssystemroot.ToUpper(), RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, Regex.Escape(envSysDrive), accesssysdrive.ToUpper(), RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, envsysdrive, accesssysdrive.ToUpper(), RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, Regex.Escape(envSystemRoot), accesssystemroot, RegexOptions.IgnoreCase);
            // Steps run in sequence, so a token replaced here can be matched again below: the next
            // step turns "$temp" back into "%temp%", so "%temp%" goes through both steps and ends
            // as "%temp%".
            valTemp = Regex.Replace(valTemp, envtemp, accesstemp1, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, Regex.Escape(envTemp), accesstemp, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, envTempDir, accesstemp1, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, envwindir, accesswindir, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, Regex.Escape(envWinDir), accesswindir.ToUpper(), RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, envAppData, accesstemp, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, envHomeDrive, accesswindir.ToUpper(), RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, Regex.Escape(envHOMEDRIVE), accesswindir, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, envUserProfile, accesstemp, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, envOSDrive, accesstemp, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, envHomePath, accesstemp1, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, envProgramFiles, accesstemp1, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, envAllUsersProfile, accesstemp1, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, envSystemDrive, accesstemp1, RegexOptions.IgnoreCase);

            valTemp = Regex.Replace(valTemp, Regex.Escape(envFSService), accessFSService, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, Regex.Escape(envCurrDir), accesswindir, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, Regex.Escape(envupdatePath), accesstemp1, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, envFSSERVICE, accesstemp1, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, envSystemVarRoot, accesstemp, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, envLocalAppData, accesstemp1, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, envHomeShare, accesstemp, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, envUserProfileShadow, accessHomePath, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, envOneDrive, accesstemp1, RegexOptions.IgnoreCase);
            valTemp = Regex.Replace(valTemp, envProgramData, accesstemp1, RegexOptions.IgnoreCase);
        }
        else
        {
            valTemp = temp;
        }
        // Doubling backslashes; checkAccessConst and AccessEnvironmentVar collapse "\\" back to
        // "\" at their end.
        valTemp = valTemp.Replace(@"\", @"\\");
        return valTemp;
    }

    /// <summary>
    /// The locals below shadow the fields: here env strings are *-wrapped and access strings are
    /// {}-wrapped, and each step replaces a {token} with its *token* form. Braces not forming a
    /// valid quantifier are literal in .NET regex, so patterns like "{temp}" match literally.
    /// </summary>
    public string checkAccessConst(string val)
    {
        // This function Replace all access ({}) and {*}with o/p required for the server

        string envCurrHomeDrive = "*CurrHomeDrive*";
        string envPublicDrive = "*PublicDrive*";
        string envsysdrive = "*systemdrive*";
        string envSysDrive = "*SYSTEMDRIVE*";
        string envsystemroot = "*systemroot*";
        string envtemp = "*temp*";
        string envwindir = "*windir*";
        string envWinDir = "*WINDIR*";
        string envTemp = "*temp*";
        string envTempDir = "*tempdir*";
        string envAppData = "*APPDATA*";
        string envHomeDrive = "*HOMEDRIVE*";
        string envHOMEDRIVE = "*HOMEDRIVE*";
        string envUserProfile = "*USERPROFILE*";
        string envOSDrive = "*OSDrive*";
        string envHomePath = "*HOMEPATH*";
        string envProgramFiles = "*ProgramFiles*";
        string envAllUsersProfile = "*ALLUSERSPROFILE*";
        string envSystemDrive = "*SYSTEMDRIVE*";
        string envFSService = "*FSSERVICE*";
        string envCurrDir = "*CURRDIR*";
        string envupdatePath = "*UPDATEPATH*";
        string envFSSERVICE = "*FSSERVICE*";
        string envSystemVarRoot = "*SystemVarRoot*";
        string envLocalAppData = "*LOCALAPPDATA*";
        string envHomeShare = "*HomeShare*";
        string envUserProfileShadow = "*USERPROFILESHADOW*";
        string envOneDrive = "*OneDriveDir*";
        string envProgramData = "*PROGRAMDATA*";

        string accessCurHomeDrive = "{CurrHomeDrive}";
        string accessPublicDrive = "PublicDrive";
        string accesssysdrive = "{systemdrive}";
        string accessSysDrive = "{SYSTEMDRIVE}";
        string accesssystemroot = "{systemroot}";
        string accesstemp = "{temp}";
        string accesswindir = "{windir}";
        string accessWinDir = "{WINDIR}";
        string accesstemp1 = "{temp}";
        string accessTempDir = "{tempdir}";
        string accessAppData = "{APPDATA}";
        string accessHomeDrive = "{HOMEDRIVE}";
        string accessHOMEDRIVE = "{HOMEDRIVE}";
        string accessUserProfile = "{USERPROFILE}";
        string accessOSDrive = "{OSDrive}";
        string accessHomePath = "{HOMEPATH}";
        string accessProgramFiles = "{ProgramFiles}";
        string accessAllUsersProfile = "{ALLUSERSPROFILE}";
        string accessSystemDrive = "{SYSTEMDRIVE}";
        string accessFSService = "{FSSERVICE}";
        string accessCurrDir = "{CURRDIR}";
        string accessupdatePath = "{UPDATEPATH}";
        string accessFSSERVICE = "{FSSERVICE}";
        string accessSystemVarRoot = "{SystemVarRoot}";
        string accessLocalAppData = "{LOCALAPPDATA}";
        string accessHomeShare = "{HomeShare}";
        string accessUserProfileShadow = "{USERPROFILESHADOW}";
        string accessOneDrive = "{OneDriveDir}";
        string accessProgramData = "{PROGRAMDATA}";


        string temp = val;
        string valTemp = val;
        if (temp != "")
        {
            // The first four steps uppercase the whole text and all later steps lowercase it, so
            // the result is lowercase apart from "*PROGRAMDATA*" inserted by the last
            // case-changing step.
            valTemp = Regex.Replace(valTemp.ToUpper(), accessCurHomeDrive.ToUpper(), envCurrHomeDrive.ToUpper());
            // This pattern has no braces, so the bare word matches with or without braces around
            // it.
            valTemp = Regex.Replace(valTemp.ToUpper(), accessPublicDrive.ToUpper(), envPublicDrive.ToUpper());
            valTemp = Regex.Replace(valTemp.ToUpper(), accesssystemroot.ToUpper(), envsystemroot.ToUpper());
            valTemp = Regex.Replace(valTemp.ToUpper(), accesssysdrive.ToUpper(), envSysDrive.ToUpper());
            valTemp = Regex.Replace(valTemp.ToLower(), accesssysdrive.ToLower(), envsysdrive.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accesssystemroot.ToLower(), envSystemRoot.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accesstemp.ToLower(), envtemp.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessTempDir.ToLower(), envtemp.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accesstemp1.ToLower(), envtemp.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accesstemp.ToLower(), envtemp.ToLower());
            // Example: "{windir}\\system32" becomes "*windir*\\system32" here; the later {WINDIR}
            // steps find nothing, and the final collapse gives "*windir*\system32".
            valTemp = Regex.Replace(valTemp.ToLower(), accesswindir.ToLower(), envwindir.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessWinDir.ToLower(), envwindir.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accesswindir.ToLower(), envwindir.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessHomeDrive.ToLower(), envHomeDrive.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessHOMEDRIVE.ToLower(), envHomeDrive.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessUserProfile.ToLower(), envUserProfile.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessUserProfileShadow.ToLower(), envUserProfileShadow.ToLower());
            // When a *userprofileshadow* token is present, the OSDrive and HomePath replacements
            // are skipped.
            if (valTemp.ToLower().IndexOf(envUserProfileShadow.ToLower()) == -1)
            {
                valTemp = Regex.Replace(valTemp.ToLower(), accessOSDrive.ToLower(), envOSDrive.ToLower());
                valTemp = Regex.Replace(valTemp.ToLower(), accessHomePath.ToLower(), envHomePath.ToLower());
            }
            valTemp = Regex.Replace(valTemp.ToLower(), accessProgramFiles.ToLower(), envProgramFiles.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessAllUsersProfile.ToLower(), envAllUsersProfile.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessAppData.ToLower(), envAppData.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessSystemDrive.ToLower(), envSystemDrive.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessSysDrive.ToLower(), envSystemDrive.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessCurrDir.ToLower(), envCurrDir.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessupdatePath.ToLower(), envupdatePath.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accesssystemroot.ToLower(), envsystemroot.ToUpper());
            if (valTemp.ToLower().IndexOf(envsystemroot.ToLower()) == -1)
            {
                valTemp = Regex.Replace(valTemp.ToLower(), accesssystemroot.ToLower(), envsystemroot.ToUpper());
            }
            // Any {temp} still present becomes *tempdir*, which the Regex.Escape step at the end
            // turns into *temp*.
            valTemp = Regex.Replace(valTemp.ToLower(), accesstemp.ToLower(), envTempDir.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessFSService.ToLower(), envFSService.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessFSSERVICE.ToLower(), envFSSERVICE.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessSystemVarRoot.ToLower(), envSystemVarRoot.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessSystemVarRoot.ToLower(), envSystemVarRoot.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessLocalAppData.ToLower(), envLocalAppData.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessLocalAppData.ToLower(), envLocalAppData.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessHomeShare.ToLower(), envHomeShare.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessHomeShare.ToLower(), envHomeShare.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessOneDrive.ToLower(), envOneDrive.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessOneDrive.ToLower(), envOneDrive.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessWinDir.ToLower(), envWinDir.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessHOMEDRIVE.ToLower(), envHOMEDRIVE.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessTempDir.ToLower(), envTemp.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessUserProfileShadow.ToLower(), envUserProfileShadow.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accesstemp1.ToLower(), envtemp.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessProgramData.ToLower(), envProgramData.ToUpper());
            // Escaped because * is a regex quantifier; this is the one step that does not
            // lowercase first, so earlier uppercase insertions survive it.
            valTemp = Regex.Replace(valTemp, Regex.Escape(envTempDir), envtemp);
        }
        else
        {
            valTemp = temp;
        }

        // Undoes the doubling done by checkEnvironmentVar.
        valTemp = valTemp.Replace(@"\\", @"\");
        return valTemp;
    }

    /// <summary>
    /// Every step lowercases the running text before an ordinal Replace, so matching ignores case
    /// and the output is lowercase unless a replacement inserts capitals. Both search and
    /// replacement text come from the %/$ fields. When several steps search for the same token,
    /// only the first sees it. Example: "%WINDIR%\\x" stays "%windir%" at the first windir step,
    /// becomes "$windir" at the next, and after the backslash collapse ends as "$windir\x".
    /// </summary>
    public string AccessEnvironmentVar(string val)
    {
        // This function converts the Environment from * to {} format


        string temp = val;
        string valTemp = val;
        if (temp != "")
        {
            valTemp = valTemp.ToLower().Replace(accesstemp.ToLower(), envTemp.ToLower());
            valTemp = valTemp.ToLower().Replace(accesswindir.ToLower(), envwindir.ToLower());
            valTemp = valTemp.ToLower().Replace(accesssystemroot.ToLower(), envsystemroot.ToLower());
            valTemp = valTemp.ToLower().Replace(accesswindir.ToLower(), envWinDir.ToLower());
            valTemp = valTemp.ToLower().Replace(accesswindir.ToLower(), envHomeDrive.ToLower());
            valTemp = valTemp.ToLower().Replace(accesswindir.ToLower(), envHOMEDRIVE.ToLower());
            valTemp = valTemp.ToLower().Replace(accesstemp.ToLower(), envUserProfile.ToLower());
            valTemp = valTemp.ToLower().Replace(accesstemp.ToLower(), envOSDrive.ToLower());
            valTemp = valTemp.ToLower().Replace(accesstemp.ToLower(), envCurrDir.ToLower());
            valTemp = valTemp.ToLower().Replace(accessSysDrive.ToLower(), envSysDrive.ToLower());
            valTemp = valTemp.ToLower().Replace(accessHomePath.ToLower(), envHomePath.ToLower());
            valTemp = valTemp.ToLower().Replace(accesswindir.ToLower(), envTempDir.ToLower());
            valTemp = valTemp.ToLower().Replace(accessSystemDrive.ToLower(), envSystemDrive.ToLower());
            valTemp = valTemp.ToLower().Replace(accesstemp.ToLower(), envFSService.ToLower());
            valTemp = valTemp.ToLower().Replace(accesstemp.ToLower(), envFSSERVICE.ToLower());
            valTemp = valTemp.ToLower().Replace(accessAppData.ToLower(), envAppData.ToLower());
            // Regex is used here without escaping; "%systemroot%" has no metacharacters, so it
            // acts like the plain Replace steps around it.
            valTemp = Regex.Replace(valTemp.ToLower(), accesssystemroot.ToLower(), envsystemroot.ToLower());
            valTemp = valTemp.ToLower().Replace(accessOneDrive.            ToLower(), envOneDrive.            ToLower());
            valTemp = valTemp.ToLower().Replace(accessPublicDrive1.        ToLower(), envPublicDrive.         ToLower());
            valTemp = valTemp.ToLower().Replace(accessupdatePath.          ToLower(), envupdatePath.          ToLower());
            valTemp = valTemp.ToLower().Replace(accessLocalAppData.        ToLower(), envLocalAppData.        ToLower());
            valTemp = valTemp.ToLower().Replace(accessCurrDir.             ToLower(), envCurrDir.             ToLower());
            valTemp = valTemp.ToLower().Replace(accessAllUsersProfile.     ToLower(), envAllUsersProfile.     ToLower());
            valTemp = valTemp.ToLower().Replace(accessFSSERVICE.           ToLower(), envFSSERVICE.           ToLower());
            valTemp = valTemp.ToLower().Replace(accessProgramFiles.        ToLower(), envProgramFiles.        ToLower());
            valTemp = valTemp.ToLower().Replace(accessTempDir.             ToLower(), envTempDir.             ToLower());
            valTemp = valTemp.ToLower().Replace(accessUserProfileShadow.   ToLower(), envUserProfileShadow.   ToLower());
            valTemp = valTemp.ToLower().Replace(accessSysDrive.            ToLower(), envSysDrive.            ToLower());
            valTemp = valTemp.ToLower().Replace(accessHomeShare.           ToLower(), envHomeShare.           ToLower());
            valTemp = valTemp.ToLower().Replace(accesstemp1.               ToLower(), envtemp.                ToLower());
            valTemp = valTemp.ToLower().Replace(accessSystemVarRoot.       ToLower(), envSystemVarRoot.       ToLower());
            valTemp = valTemp.ToLower().Replace(accesssysdrive.            ToLower(), envsysdrive.            ToLower());
            if (valTemp.ToLower().IndexOf(envsysdrive.ToLower()) == -1)
            {
                valTemp = valTemp.ToLower().Replace(accesssystemroot.ToUpper(), envsystemroot.ToUpper());
            }
            // %currhomedrive% is mapped here, after the earlier passes, so tokens produced above
            // are not affected by this step.
            valTemp = Regex.Replace(valTemp.ToLower(), accessCurHomeDrive0.ToLower(), envCurrHomeDrive.ToLower());

            valTemp = valTemp.ToLower().Replace(accessLocalAppData.ToLower(), envLocalAppData.ToLower());
            valTemp = valTemp.ToLower().Replace(accessOneDrive.ToLower(), envOneDrive.ToLower());
            valTemp = valTemp.ToLower().Replace(accessPublicDrive1.ToLower(), envPublicDrive.ToLower());
            valTemp = valTemp.ToLower().Replace(accessupdatePath.ToLower(), envupdatePath.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accessUserProfileShadow.ToLower(), envUserProfileShadow.ToLower());
            valTemp = valTemp.ToLower().Replace(accessSysDrive.ToLower(), envSysDrive.ToLower());
            valTemp = valTemp.ToLower().Replace(accessHomeShare.ToLower(), envHomeShare.ToLower());
            valTemp = Regex.Replace(valTemp.ToLower(), accesstemp1.ToLower(), envtemp.ToLower());
            valTemp = valTemp.ToLower().Replace(accessSystemVarRoot.ToLower(), envSystemVarRoot.ToLower());
            valTemp = valTemp.ToLower().Replace(accesstemp.ToUpper(), accesstemp1.ToUpper());
            valTemp = Regex.Replace(valTemp.ToLower(), accesstemp1.ToLower(), accesstemp1.ToLower());
        }
        else
        {
            valTemp = temp;
        }
        // Collapses doubled backslashes, as checkAccessConst does.
        valTemp = valTemp.Replace(@"\\", @"\");
        return valTemp;
    }
    /// <summary>
    /// Compares the whole value, not a substring, case-insensitively against six tokens: "$currdir"
    /// returns true, "$CURRDIR\x" returns false. value must not be null, since ToLower is called on
    /// it.
    /// </summary>
    public bool deleteEnv(string value)
    {
        string[] array1=new string[]{"$CURRDIR", "%CurrHomeDrive%", "%UPDATEPATH%", "$UPDATEPATH", "%FSSERVICE%", "$FSSERVICE"};
        bool flag=false;
        for(int i=0; i<array1.Length; i++)
        {
            if(value.ToLower()==array1[i].ToLower())
            {
                flag=true;
                break;
            }
        }
        return flag;
    }
    #region Data Type Conversion

    /// <summary>
    /// Type codes used in the byte arrays of the insert, update and select methods; insertData
    /// compares the codes as the text "1", "2" and "3", which are these same values.
    /// </summary>
    public enum DataType
    {

        String = 1,

        Number = 2,

        DateTime = 3

    }
    #endregion
}
