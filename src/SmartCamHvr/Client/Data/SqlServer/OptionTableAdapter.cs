using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer {
  /// <summary>
  /// Option TableAdapter
  /// </summary>
  internal sealed class OptionTableAdapter : SqlTableAdapter {

    /// <summary>
    /// Call Save method on a new instance.
    /// </summary>
    /// <param name="value">Value to save.</param>
    /// <param name="connection">Database connection.</param>
    public static int Save(Option value, SqlConnection connection) {
      using (OptionTableAdapter adapter = new OptionTableAdapter(connection)) {
        return adapter.Save(value);
      }
    }

    /// <summary>
    /// Call Save method on a new instance.
    /// </summary>
    /// <param name="value">Value to save.</param>
    /// <param name="connection">Database connection.</param>
    /// <param name="transaction">Database transaction.</param>
    public static int Save(Option value, SqlConnection connection, SqlTransaction transaction) {
      using (OptionTableAdapter adapter = new OptionTableAdapter(connection, transaction)) {
        return adapter.Save(value);
      }
    }

    /// <summary>
    /// Call Insert method on a new instance.
    /// </summary>
    /// <param name="value">Value to save.</param>
    /// <param name="connection">Database connection.</param>
    public static int Insert(Option value, SqlConnection connection) {
      using (OptionTableAdapter adapter = new OptionTableAdapter(connection)) {
        return adapter.Insert(value);
      }
    }

    /// <summary>
    /// Call Insert method on a new instance.
    /// </summary>
    /// <param name="value">Value to save.</param>
    /// <param name="connection">Database connection.</param>
    /// <param name="transaction">Database transaction.</param>
    public static int Insert(Option value, SqlConnection connection, SqlTransaction transaction) {
      using (OptionTableAdapter adapter = new OptionTableAdapter(connection, transaction)) {
        return adapter.Insert(value);
      }
    }
    /// <summary>
    /// Call Update method on a new instance.
    /// </summary>
    /// <param name="value">Value to save.</param>
    /// <param name="connection">Database connection.</param>
    public static int Update(Option value, SqlConnection connection) {
      using (OptionTableAdapter adapter = new OptionTableAdapter(connection)) {
        return adapter.Update(value);
      }
    }

    /// <summary>
    /// Call Update method on a new instance.
    /// </summary>
    /// <param name="value">Value to save.</param>
    /// <param name="connection">Database connection.</param>
    /// <param name="transaction">Database transaction.</param>
    public static int Update(Option value, SqlConnection connection, SqlTransaction transaction) {
      using (OptionTableAdapter adapter = new OptionTableAdapter(connection, transaction)) {
        return adapter.Update(value);
      }
    }

    /// <summary>
    /// Call Delete method on a new instance.
    /// </summary>
    /// <param name="value">Value to save.</param>
    /// <param name="connection">Database connection.</param>
    public static int Delete(Option value, SqlConnection connection) {
      using (OptionTableAdapter adapter = new OptionTableAdapter(connection)) {
        return adapter.Delete(value);
      }
    }

    /// <summary>
    /// Call Delete method on a new instance.
    /// </summary>
    /// <param name="value">Value to save.</param>
    /// <param name="connection">Database connection.</param>
    /// <param name="transaction">Database transaction.</param>
    public static int Delete(Option value, SqlConnection connection, SqlTransaction transaction) {
      using (OptionTableAdapter adapter = new OptionTableAdapter(connection, transaction)) {
        return adapter.Delete(value);
      }
    }

    /// <summary>
    /// Call Delete method on a new instance.
    /// </summary>
    /// <param name="optionName">Option to delete.</param>
    /// <param name="connection">Database connection.</param>
    public static int Delete(string optionName, SqlConnection connection) {
      using (OptionTableAdapter adapter = new OptionTableAdapter(connection)) {
        return adapter.Delete(optionName);
      }
    }

    /// <summary>
    /// Call Delete method on a new instance.
    /// </summary>
    /// <param name="optionName">Option to delete.</param>
    /// <param name="connection">Database connection.</param>
    /// <param name="transaction">Database transaction.</param>
    public static int Delete(string optionName, SqlConnection connection, SqlTransaction transaction) {
      using (OptionTableAdapter adapter = new OptionTableAdapter(connection, transaction)) {
        return adapter.Delete(optionName);
      }
    }

    /// <summary>
    /// Public Constructor.
    /// </summary>
    public OptionTableAdapter() { }

    /// <summary>
    /// Public Constructor.
    /// </summary>
    /// <param name="connection">Connection to use with queries.</param>
    public OptionTableAdapter(SqlConnection connection) : base(connection) { }

    /// <summary>
    /// Public Constructor.
    /// </summary>
    /// <param name="connection">Connection to use with queries.</param>
    /// <param name="transaction">Transaction to use with queries.</param>
    public OptionTableAdapter(SqlConnection connection, SqlTransaction transaction) : base(connection, transaction) { }

    /// <summary>
    /// Reads the current values in the reader into a Option instance.
    /// </summary>
    /// <param name="reader">Active SqlDataReader positioned at a record.</param>
    Option NewOption(SqlDataReader reader) {
      // Columns are read by position, so they must stay in the order the SELECT lists them: name,
      // value, category. Each value is trimmed, so padding stored in the column never reaches the
      // Option.
      int position = 0;
      Option result = new Option(
        reader.GetString(position++).Trim() // OptionName
      , reader.GetString(position++).Trim() // OptionValue
      , reader.GetString(position++).Trim() // OptionCatagory
      );
      return result;
    }

    /// <summary>
    /// Executes a SqlCommand as a SqlDataReader with a single row result set.
    /// </summary>
    /// <param name="command">Command to use to execute.</param>
    Option ExecuteReaderSingleRow(SqlCommand command) {
      // EnsureOpen reports whether the connection was already open. The adapter closes it
      // afterwards only when that is false, which leaves a caller's open connection open.
      bool opened = EnsureOpen();
      try {
        using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.SingleRow)) {
          try {
            // When no row matches, the result is null, not an empty Option. Callers must check for
            // null.
            if (reader.HasRows && reader.Read())
              return NewOption(reader);
            return null; // No Record Found!
          } finally {
            reader.Close();
          }
        }
      } finally {
        if (!opened)
          Close();
      }
    }

    /// <summary>
    /// Execute a SqlCommand that returns a resultset against the database.
    /// </summary>
    /// <param name="command">Command to execute against the database.</param>
    /// <returns>Generic List of Option.</returns>
    List<Option> ExecuteReader(SqlCommand command) {
      // This uses the same open and close rule as the single-row reader. An empty result gives an
      // empty list, not null.
      bool opened = EnsureOpen();
      try {
        using (SqlDataReader reader = command.ExecuteReader()) {
          try {
            List<Option> list = new List<Option>();
            while (reader.Read())
              list.Add(NewOption(reader));
            return list;
          } finally {
            reader.Close();
          }
        }
      } finally {
        if (!opened)
          Close();
      }
    }

    /// <summary>
    /// Select all methods
    /// </summary>
    public List<Option> SelectAll() {
      string sql = @"SELECT OptionName, OptionValue, OptionCatagory 
FROM Options";

      using (SqlCommand command = new SqlCommand(sql, m_connection)) {
        // Return the retrieved records.
        return ExecuteReader(command);
      }
    }

    /// <summary>
    /// Load passed in options
    /// </summary>
    public List<Option> SelectAll(IList<string> optionNames) {
      // With no names the database is never queried. With one name the result holds whatever
      // Select returns, so it can hold a single null entry when that name is missing.
      if (optionNames.Count == 0)
        return new List<Option>();
      else if (optionNames.Count == 1)
        return new List<Option>() { Select(optionNames[0]) };

      using (SqlCommand command = m_connection.CreateCommand()) {
        StringBuilder names = new StringBuilder();
        // Add the parameter and append the name to a list.
        for (int i = 0; i < optionNames.Count; i++) {
          // Each name gets its own numbered parameter, for example @OptionName0, @OptionName1,
          // @OptionName2. The names go into the IN list as parameters, never as text. A duplicate
          // name still matches its row only once.
          SqlParameter parameter = OptionParameter.OptionName(string.Format("{0}{1}", "@OptionName", i.ToString()));
          parameter.Value = optionNames[i];
          command.Parameters.Add(parameter);
          if (i > 0) names.Append(", ");
          names.Append(parameter.ParameterName);
        }

        command.CommandType = CommandType.Text;
        // Only parameter names are formatted into the SQL text, never option values. The list
        // order is not guaranteed to match the order of optionNames.
        command.CommandText = string.Format(@"SELECT OptionName, OptionValue, OptionCatagory 
FROM Options 
WHERE OptionName IN({0})", names.ToString());
        names = null;

        // Return the retrieved records.
        return ExecuteReader(command);
      }
    }
    /// <summary>
    /// Select record based on primary key(s).
    /// </summary>
    /// <param name="optionName">Unique field to filter by.</param>
    public Option Select(string optionName) {

      string sql = @"SELECT OptionName, OptionValue, OptionCatagory 
FROM Options 
WHERE OptionName = @OptionName";

      using (SqlCommand command = new SqlCommand(sql, m_connection)) {
        command.CommandType = CommandType.Text;
        // Parameter @OptionName - Unique identifier of record
        command.Parameters.Add(OptionParameter.OptionName()).Value = optionName;

        // Return the retrieved records.
        return ExecuteReaderSingleRow(command);
      }
    }

    /// <summary>
    /// Call to save an instance.
    /// </summary>
    /// <param name="value">Value to save.</param>
    public int Save(Option value) {
      // Save hands Insert and Update to the base class, which picks one of them. That base class
      // decides which.
      return Save(value, Insert, Update);
    }

    /// <summary>
    /// Inserts a single instance of Option.
    /// </summary>
    /// <param name="value">Instance to insert.</param>
    public int Insert(Option value) {

      string sql = @"INSERT INTO [dbo].[Options] 
( OptionName, OptionValue, OptionCatagory ) 
VALUES 
 ( @OptionName 
, @OptionValue 
, @OptionCategory 
)";

      // This command is bound to m_transaction, so writes join the caller's transaction when one
      // was given.
      SqlCommand command = new SqlCommand(sql, m_connection, m_transaction);
      command.Parameters.AddRange(new SqlParameter[] { 
        OptionParameter.OptionName()
      , OptionParameter.OptionValue()
      , OptionParameter.OptionCategory()
      });
      // Parameter @OptionName - Unique identifier of record
      command.Parameters["@OptionName"].Value = value.Name;
      // Parameter @OptionValue
      command.Parameters["@OptionValue"].Value = value.Value;
      // Parameter @OptionCategory
      command.Parameters["@OptionCategory"].Value = value.Category;

      return ExecuteNonQuery(command);
    }

    /// <summary>
    /// Updates a single instance of Option.
    /// </summary>
    /// <param name="value">Instance to update.</param>
    public int Update(Option value) {

      string sql = @"UPDATE Options SET 
   OptionValue = @OptionValue 
, OptionCatagory = @OptionCategory 
WHERE OptionName = @OptionName";

      SqlCommand command = new SqlCommand(sql, m_connection, m_transaction);
      // Parameters are looked up by name below, so the order they are added in does not matter.
      command.Parameters.AddRange(new SqlParameter[] { 
        OptionParameter.OptionValue()
      , OptionParameter.OptionCategory()
      , OptionParameter.OptionName()
      });
      // Parameter @OptionName - Unique identifier of record
      command.Parameters["@OptionName"].Value = value.Name;
      // Parameter @OptionValue
      command.Parameters["@OptionValue"].Value = value.Value;
      // Parameter @OptionCategory
      command.Parameters["@OptionCategory"].Value = value.Category;

      return ExecuteNonQuery(command);
    }

    /// <summary>
    /// Deletes a single instance of Option.
    /// </summary>
    /// <param name="value">Instance to delete.</param>
    public int Delete(Option value) {
      // Only the name is used as the key, so any other field values on the Option are ignored.
      return Delete(value.Name);
    }

    /// <summary>
    /// Deleted based on primary key.
    /// </summary>
    /// <param name="optionName">Unique identifier of record</param>
    public int Delete(string optionName) {

      string sql = @"DELETE FROM Options 
 WHERE OptionName = @OptionName";

      SqlCommand command = new SqlCommand(sql, m_connection, m_transaction);
      command.Parameters.Add(OptionParameter.OptionName());
      // Parameter @OptionName
      command.Parameters["@OptionName"].Value = optionName;

      return ExecuteNonQuery(command);
    }

    /// <summary>
    /// Queries the database based on selecton criteria returning information about
    /// the video file with latest starting date
    /// </summary>
    /// <param name="dtStart">Start Date of seach</param>
    /// <param name="dtEnd">End Date of search</param>
    /// <param name="nCameraID">camera id</param>
    /// <param name="dtMinDate">min date returned</param>
    /// <param name="dtMaxDate">max date returned</param>
    /// <returns>true if file found</returns>
    public bool GetVideoFileDateMinMax(DateTime dtStart,
                                       DateTime dtEnd,
                                       int nCameraID,
                                       out DateTime dtMinDate,
                                       out DateTime dtMaxDate) {
      // ISNULL turns the NULL from an empty match into 1900-01-01. The check after the query
      // treats that date as "no files". A real file starting on that date would be reported as not
      // found.
      string strQuery = @"SELECT ISNULL(MIN(StartDate),'1/1/1900'),ISNULL(MAX(StartDate),'1/1/1900') From vVideoFileData 
WHERE StartDate >= @StartDate 
AND StartDate <= @EndDate 
AND CameraID = @CameraID";

      bool bRet = false;
      // These placeholders are what the caller receives if the query returns no row.
      dtMinDate = DateTime.Now;
      dtMaxDate = DateTime.Now;

      using (SqlCommand command = new SqlCommand(strQuery, m_connection)) {
        command.Parameters.Add("@StartDate", SqlDbType.DateTime).Value = dtStart;
        command.Parameters.Add("@EndDate", SqlDbType.DateTime).Value = dtEnd;
        command.Parameters.Add("@CameraID", SqlDbType.Int).Value = nCameraID;

        bool opened = EnsureOpen();
        try {

          using (SqlDataReader reader = command.ExecuteReader()) {
            try {
              if (reader.Read()) {
                dtMinDate = reader.GetDateTime(0); // MIN(StartDate)
                dtMaxDate = reader.GetDateTime(1); // MAX(StartDate)
                bRet = true;
              }
            }
            finally {
              reader.Close();
            }
          }
        } finally {
          if (!opened)
            Close();
        }
      }
      // The sentinel is parsed with the current culture. "01/01/1900" reads as January 1 either
      // way, so it still compares equal.
      if (dtMinDate == DateTime.Parse("01/01/1900") || dtMaxDate == DateTime.Parse("01/01/1900")) {
        return false;
      }
      return bRet;
    }

    /// <summary>
    /// Queries the database based on selecton criteria returning information about
    /// the video file with first starting date
    /// </summary>
    /// <param name="dtStart">Start Date of seach</param>
    /// <param name="dtEnd">End Date of search</param>
    /// <param name="nCameraID">camera id</param>
    /// <param name="strFileName">if true returned filename</param>
    /// <param name="dtFileDateTime">if true returned date of earliest file</param>
    /// <param name="nFrameCount">frame count</param>
    /// <returns>true if file found</returns>
    public bool GetVideoFileDateName(DateTime dtStart,
                                     DateTime dtEnd,
                                     int nCameraID,
                                     out string strFileName,
                                     out DateTime dtFileDateTime,
                                     out int nFrameCount) {
      // MIN(FileName) and MIN(StartDate) are computed on their own, so the name may not belong to
      // the earliest file. SUM(FrameCount) totals every matched file.
      string strQuery = @"SELECT MIN(FileName),ISNULL(MIN(StartDate),'1/1/1900'), SUM(FrameCount) From vVideoFileData 
WHERE StartDate >= @StartDate 
AND StartDate <= @EndDate 
AND CameraID = @CameraID";

      bool bRet = false;
      strFileName = string.Empty;
      dtFileDateTime = DateTime.Now;
      nFrameCount = 0;

      using (SqlCommand command = new SqlCommand(strQuery, m_connection)) {
        command.Parameters.Add("@StartDate", SqlDbType.DateTime).Value = dtStart;
        command.Parameters.Add("@EndDate", SqlDbType.DateTime).Value = dtEnd;
        command.Parameters.Add("@CameraID", SqlDbType.Int).Value = nCameraID;

        bool opened = EnsureOpen();
        try {

          using (SqlDataReader reader = command.ExecuteReader()) {
            try {
              if (reader.Read()) {
                // With no matching rows, MIN(FileName) is NULL. The date column still holds the
                // 1900 sentinel, so it can be read safely here.
                if (!reader.IsDBNull(0)) {
                  strFileName = reader.GetString(0); // MIN(FileName)
                  dtFileDateTime = reader.GetDateTime(1);
                  // This reads the total as Int32. A NULL total, from rows whose frame counts are
                  // all NULL, would throw here.
                  nFrameCount = reader.GetInt32(2);
                }
                else {
                  strFileName = string.Empty;
                  dtFileDateTime = reader.GetDateTime(1);
                  nFrameCount = 0;
                }
                bRet = true;
              }
            }
            finally {
              reader.Close();
            }
          }
        } finally {
          if (!opened)
            Close();
        }
      }
      // Returns false either when nothing matched or when the name is empty. The out values are
      // still set in both cases.
      if (dtFileDateTime == DateTime.Parse("01/01/1900") || strFileName.Length == 0) {
        return false;
      }
      return bRet;
    }

    /// <summary>
    /// Queries the database based on selecton criteria returning information about
    /// the video file with latest starting date
    /// </summary>
    /// <param name="dtStart">Start Date of seach</param>
    /// <param name="dtEnd">End Date of search</param>
    /// <param name="nCameraID">camera id</param>
    /// <param name="strFileName">if true returned filename</param>
    /// <param name="dtFileDateTime">if true returned date of earliest file</param>
    /// <param name="nFrameCount">number of frames</param>
    /// <returns>true if file found</returns>
    public bool GetLastVideoFileDateName(DateTime dtStart,
                                         DateTime dtEnd,
                                         int nCameraID,
                                         out string strFileName,
                                         out DateTime dtFileDateTime,
                                         out int nFrameCount) {
      // MAX(FileName) and MAX(StartDate) are separate aggregates, so the name may not belong to
      // the latest file.
      string strQuery = @"SELECT MAX(FileName),ISNULL(MAX(StartDate),'1/1/1900'), SUM(FrameCount) From vVideoFileData 
WHERE StartDate >= @StartDate 
AND StartDate <= @EndDate 
AND CameraID = @CameraID";

      bool bRet = false;
      strFileName = string.Empty;
      // Unlike the sibling methods, this default is UTC time, not local time.
      dtFileDateTime = DateTime.UtcNow;
      nFrameCount = 0;


      using (SqlCommand command = new SqlCommand(strQuery, m_connection)) {
        command.Parameters.Add("@StartDate", SqlDbType.DateTime).Value = dtStart;
        command.Parameters.Add("@EndDate", SqlDbType.DateTime).Value = dtEnd;
        command.Parameters.Add("@CameraID", SqlDbType.Int).Value = nCameraID;

        bool opened = EnsureOpen();
        try {

          using (SqlDataReader reader = command.ExecuteReader()) {
            try {
              if (reader.Read()) {
                if (!reader.IsDBNull(0)) {
                  strFileName = reader.GetString(0); // MAX(FileName)
                  dtFileDateTime = reader.GetDateTime(1);
                  nFrameCount = reader.GetInt32(2);
                }
                else {
                  strFileName = string.Empty;
                  dtFileDateTime = reader.GetDateTime(1);
                  nFrameCount = 0;
                }
                bRet = true;
              }
            }
            finally {
              reader.Close();
            }
          }
        } finally {
          if (!opened)
            Close();
        }
      }
      if (dtFileDateTime == DateTime.Parse("01/01/1900") || strFileName.Length == 0) {
        return false;
      }
      return bRet;
    }

    /// <summary>
    /// Queries the database based on selecton criteria returning information up to MaxNumFiles
    /// </summary>
    /// <param name="dtStart">Start Date of seach</param>
    /// <param name="dtEnd">End Date of search</param>
    /// <param name="nCameraID">camera id</param>
    /// <param name="nMaxFiles">max number of rows to return</param>
    /// <param name="strFileNames">returned filenames</param>
    /// <param name="nNumberofFiles">actual number of rows returned</param>
    /// <param name="dtFileDateTime">if true returned date of earliest file</param>
    /// <param name="nFrameCount">number of frames</param>
    /// <returns>true if file found</returns>
    public bool GetVideoFileNames(DateTime dtStart,
                                  DateTime dtEnd,
                                  int nCameraID,
                                  int nMaxFiles,
                                  out string[] strFileNames,
                                  out int nNumberofFiles,
                                  out DateTime dtFileDateTime,
                                  out int nFrameCount) {
      string strQuery = @"SELECT FileName,ISNULL(StartDate,'1/1/1900'), FrameCount From vVideoFileData 
WHERE StartDate >= @StartDate 
AND StartDate <= @EndDate 
AND CameraID = @CameraID 
ORDER BY StartDate";

      bool bRet = false;
      dtFileDateTime = DateTime.Now;
      nFrameCount = 0;
      nNumberofFiles = 0;
      // The array is always sized to nMaxFiles. Only the first nNumberofFiles entries are filled,
      // and the rest stay null. A negative nMaxFiles throws here.
      strFileNames = new string[nMaxFiles];

      using (SqlCommand command = new SqlCommand(strQuery, m_connection)) {
        command.Parameters.Add("@StartDate", SqlDbType.DateTime).Value = dtStart;
        command.Parameters.Add("@EndDate", SqlDbType.DateTime).Value = dtEnd;
        command.Parameters.Add("@CameraID", SqlDbType.Int).Value = nCameraID;

        bool opened = EnsureOpen();
        try {

          using (SqlDataReader reader = command.ExecuteReader()) {
            try {
              while (reader.Read()) {
                // Reading stops at the first NULL file name or once the limit is reached. The
                // remaining rows are not read.
                if (reader.IsDBNull(0) || nNumberofFiles >= nMaxFiles)
                  break;
                strFileNames[nNumberofFiles] = reader.GetString(0); // FileName
                if (nNumberofFiles == 0) {
                  // ORDER BY StartDate makes the first row the earliest file, so only its date is
                  // kept.
                  dtFileDateTime = reader.GetDateTime(1);
                }
                nNumberofFiles++;
                bRet = true;
              }
            }
            finally {
              reader.Close();
            }
          }
        } finally {
          if (!opened)
            Close();
        }
      }
      if (dtFileDateTime == DateTime.Parse("01/01/1900") || nNumberofFiles == 0) {
        return false;
      }
      return bRet;
    }

    /// <summary>
    /// Queries the database based on selecton criteria
    /// </summary>
    /// <param name="dtStart">Start Date of search</param>
    /// <param name="nCameraID">camera id</param>
    /// <param name="strFileName">if true returned filename</param>
    /// <returns>True if uploaded audio file found</returns>
    public bool GetAudioFileName(DateTime dtStart, int nCameraID, out string strFileName) {
      // These two times bound the whole minute of dtStart. For example, 10:42:37 gives 10:42:00 to
      // 10:42:59. The second end value can miss files that start after :59.000 within that minute.
      DateTime dtStartRange = new DateTime(dtStart.Year, dtStart.Month, dtStart.Day, dtStart.Hour, dtStart.Minute, 0, 0);
      DateTime dtEndRange = new DateTime(dtStart.Year, dtStart.Month, dtStart.Day, dtStart.Hour, dtStart.Minute, 59, 0);

      string strQuery = @"SELECT FileName From vAudioFileData 
WHERE StartDate >= @StartDate 
AND StartDate <= @EndDate 
AND CameraID = @CameraID";

      bool bRet = false;
      strFileName = string.Empty;

      using (SqlCommand command = new SqlCommand(strQuery, m_connection)) {
        command.Parameters.Add("@StartDate", SqlDbType.DateTime).Value = dtStartRange;
        command.Parameters.Add("@EndDate", SqlDbType.DateTime).Value = dtEndRange;
        command.Parameters.Add("@CameraID", SqlDbType.Int).Value = nCameraID;

        bool opened = EnsureOpen();
        try {
          using (SqlDataReader reader = command.ExecuteReader()) {
            try {
              while (reader.Read()) {
                if (!reader.IsDBNull(0)) {
                  string strName = reader.GetString(0); // FileName

                  // Only return uploaded audio files
                  if (strName.Contains("raw")) {
                    strFileName = strName;
                    bRet = true;
                    break;
                  }
                }
                else {
                  // A NULL file name ends the search, even if later rows would match.
                  strFileName = string.Empty;
                  break;
                }
              }
            }
            finally {
              reader.Close();
            }
          }
        } finally {
          if (!opened)
            Close();
        }
      }
      // No "raw" name found means false, whatever bRet held.
      if (strFileName.Length == 0) {
        return false;
      }
      return bRet;
    }
  }
}
