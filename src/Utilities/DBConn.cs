/*
 * Wraps a SQL Server connection to the recorder database and offers helpers that return readers,
 * tables, data sets or ready-made SQL text, along with camera restore snapshots, file-data lookups
 * and alarm trigger storage. Methods that run SQL use the connection opened by the constructor and
 * held in sqlConn. The exceptions are the drive-letter and file-data methods: in per-query mode
 * they open a short-lived connection of their own, and the delete always does. The first
 * connection string that opens successfully is kept in a static field and reused by later
 * instances. A static queue, a wake event and one foreground worker thread run fire-and-forget
 * statements in order, each on a fresh instance, and report failures through OnAsyncError.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace BelriMex.Utilities
{
  public class DBConn : IDisposable
  {
    /// <summary>
    /// Catalog name put into the connection string that NewConnection builds; getMyConnectionString
    /// writes its own catalog text instead.
    /// </summary>
    private const string InitialCatalog = "SCDVR";
    /// <summary>
    /// Connection shared by the instance's query methods; it stays null when the instance is built
    /// in per-query mode.
    /// </summary>
    public SqlConnection sqlConn;
    /// <summary>
    /// The most recent command, adapter, table and data set are kept in these fields so that
    /// Dispose can release them; each new call overwrites the previous one.
    /// </summary>
    private SqlCommand sqlCommand;
    private SqlDataAdapter da;
    private DataTable dt;
    private DataSet ds;
    /// <summary>
    /// Set only after a connection has opened, so later instances skip the registry lookup and the
    /// authentication fallback.
    /// </summary>
    private static string m_ConnectionString;
    /// <summary>
    /// Statements waiting for the worker thread; every access that changes it is done under a lock
    /// on the queue itself.
    /// </summary>
    private static Queue<string> m_queueSQLAsync = new Queue<string>();
    private static Thread m_threadSQLAsync = null;
    /// <summary>
    /// AutoResetEvent releases one wait per Set, and several Sets made before a wait count as one,
    /// so the worker sets it again itself while items remain.
    /// </summary>
    private static AutoResetEvent m_eventWakeSQLAsync = new AutoResetEvent(false);
    /// <summary>
    /// Stop request read by the worker loop; KillAsyncThread sets it before waking the thread.
    /// </summary>
    private static bool m_bEndSQLAsync = false;
    /// <summary>
    /// When true, the constructor opens nothing and the methods that test this flag open and close
    /// their own connection for each call.
    /// </summary>
    private bool _useConnectionPerQuery = false;

    /// <summary>
    /// Event raised when an async SQL error occurs (e.g., connection failure).
    /// </summary>
    public static event EventHandler<SQLAsyncEventArgs> OnAsyncError;

    /// <summary>
    /// Carries the failed statement text and its exception to OnAsyncError subscribers.
    /// </summary>
    public class SQLAsyncEventArgs : EventArgs
    {
      private string m_strCmd;
      private Exception m_e;
      public SQLAsyncEventArgs(string strCmd, Exception e)
      {
        m_strCmd = strCmd;
        m_e = e;
      }
      /// <summary>
      /// The SQL statement that was being executed when the error occurred.
      /// </summary>
      public string SQLCommand { get { return m_strCmd; } }
      /// <summary>
      /// The SQL exception.
      /// </summary>
      public Exception SQLException { get { return m_e; } }
    }

    /// <summary>
    /// Runs a SQL statement in a background thread but does not wait
    /// for it to finish.
    /// 
    /// If a SQL connection error occurs, the OnAsyncError event is raised.
    /// </summary>
    /// <param name="strSQL">The SQL statement.</param>
    public static void ExecuteStatementAsync(string strSQL)
    {
      // add to the queue
      lock (m_queueSQLAsync) { m_queueSQLAsync.Enqueue(strSQL); }
      
      // wake the thread
      m_eventWakeSQLAsync.Set();

      // start the thread
      if (!m_threadSQLAsync.IsAlive)
      {
        // Start on a thread that has already been started throws ThreadStateException, which is
        // ignored here. That covers two callers that both pass the IsAlive check before either
        // starts the thread.
        try
        {
          m_threadSQLAsync.Start();
        }
        catch (ThreadStateException)
        {
          // ignore
        }
      }
    }
    /// <summary>
    /// Blocks the caller until the worker exits, which happens once the queue is empty or a
    /// statement has just failed. If the thread was never started, IsAlive is false and nothing
    /// happens.
    /// </summary>
    public static void KillAsyncThread()
    {
      if (m_threadSQLAsync.IsAlive)
      {
        // The flag is set before the event so that the worker, once woken, already sees the stop
        // request.
        m_bEndSQLAsync = true;
        m_eventWakeSQLAsync.Set();
        m_threadSQLAsync.Join();
      }
    }
    /// <summary>
    /// Runs once before first use of the type; it only creates the thread, and
    /// ExecuteStatementAsync starts it on the first queued statement.
    /// </summary>
    static DBConn()
    {
      // create the thread
      m_threadSQLAsync = new Thread(SQLAsync_ThreadProc);
      // As a foreground thread the worker keeps the process alive while it runs, so
      // KillAsyncThread has to be called for the application to exit.
      m_threadSQLAsync.IsBackground = false;
      m_threadSQLAsync.Name = "Asynchronous SQL Command Sender";
    }
    /// <summary>
    /// Loop: wait for a signal, take at most one statement, run it on a new DBConn that opens and
    /// disposes its own connection, then signal itself again if more are queued. A failure,
    /// including a failed connection, raises OnAsyncError with a null sender on this worker thread,
    /// and the message plus statement is passed to CLogFile.Log.
    /// </summary>
    private static void SQLAsync_ThreadProc()
    {
      string strSQL = null;
      // track whether we are connected to the DB
      bool bConnected = true;
      while (true)
      {
        if (m_bEndSQLAsync)
        {
          // Checked before waiting so a stop request that arrives while a statement runs ends the
          // loop without blocking again. It exits when the queue is empty or the last statement
          // failed. Queued work is still drained on the post-wait check.
          if (m_queueSQLAsync.Count == 0 ||  // queue is empty
              !bConnected)                   // or there is no DB connection
          {
            // we are done here
            break;
          }
        }

        // sleep until signalled
        m_eventWakeSQLAsync.WaitOne();

        if (m_bEndSQLAsync)
        {
          // After a wake, a stop ends the loop only when nothing is left or the last statement
          // failed. Otherwise the queued items are still run one per pass.
          if (m_queueSQLAsync.Count == 0 || // queue is empty)
              !bConnected)                  // or there is no DB connection (else we wouldn't want to write to the DB)
          {
            // we are done here
            break;
          }
        }

        // Reset so that a wake with an empty queue, for example the wake from KillAsyncThread,
        // runs nothing.
        strSQL = null;

        // get the next item from the queue
        lock (m_queueSQLAsync)
        {
          if (m_queueSQLAsync.Count > 0)
          {
            strSQL = m_queueSQLAsync.Dequeue();
          }
        }

        if (strSQL != null)
        {
          // Each statement is tried even after an earlier failure; the flag only records the
          // outcome of the latest one.
          bConnected = true;
          try
          {
            // Building DBConn opens the connection, so a server that cannot be reached throws here
            // and is handled by the same catch as a failing statement.
            using(DBConn oConn = new DBConn())
            {
              // execute the statement
              oConn.ExecuteStatement(strSQL);
            }
          }
          catch (Exception e)
          {
            bConnected = false;
            // Copied into a local so that a subscriber leaving between the null check and the call
            // cannot cause a null invocation.
            EventHandler<SQLAsyncEventArgs> handler = OnAsyncError;
            if (handler != null) { handler(null, new SQLAsyncEventArgs(strSQL, e)); }
            // Logging has its own try so that a logging failure cannot end the worker thread.
            try
            {
              CLogFile.Log(e.Message + " - " + strSQL);
            }
            catch 
            {
              // ignore
            }
          }
        }

        // wake up if there are animore items to do
        if (m_queueSQLAsync.Count > 0)
        {
          // Re-arms the event so the next pass does not block while items remain, since queued
          // Sets collapse into one.
          m_eventWakeSQLAsync.Set();
        }
      }
    }

    /// <summary>
    /// Opens the connection at once; a connection failure propagates out of the constructor.
    /// </summary>
    public DBConn()
    {
      // open connection
      NewConnection();
    }

    /// <summary>
    /// With true, sqlConn stays null, so only methods that check _useConnectionPerQuery, plus
    /// DeleteFileDataRecords, can be used on this instance.
    /// </summary>
    public DBConn(bool useConnectionPerQuery)
    {
      _useConnectionPerQuery = useConnectionPerQuery;
      if (!useConnectionPerQuery)
      {
        // open connection
        NewConnection();
      }
    }

    /// <summary>
    /// Connection string for the per-query paths. It always uses integrated security and the local
    /// or remote SQLExpress instance, and does not read the registry override or the cached string.
    /// </summary>
    private string getMyConnectionString()
    {
      string conStr = "Data Source=";
      if (RemoteConnection.IsLocalHost)
      {
        conStr += @"(local)\SQLExpress";
      }
      else
      {
        conStr += RemoteConnection.ServerAddress + @"\SQLExpress";
      }
      conStr += ";Initial Catalog=scdvr;Integrated Security=True;";

      return conStr;
    }

    /// <summary>
    /// Builds and opens the shared connection. After the first success it simply reuses
    /// m_ConnectionString. Otherwise the data source is the local or remote SQLExpress instance,
    /// replaced by the registry DataSource value when one exists, and the connect timeout is 5
    /// seconds. Integrated security is tried first.
    /// </summary>
    private SqlConnection NewConnection()
    {
      if (m_ConnectionString != null) { return NewConnection(m_ConnectionString); }

      SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
      if (RemoteConnection.IsLocalHost)
      {
        csb.DataSource = @"(local)\SQLExpress";
      }
      else
      {
        csb.DataSource = RemoteConnection.ServerAddress + @"\SQLExpress";
      }

      // Any error reading the registry is swallowed, so the default data source chosen above is
      // kept.
      try
      {
        string subKey = @"Software\" + Application.CompanyName + @"\SmartCamXi_Hybrid";
        using (RegistryKey key = Registry.LocalMachine.OpenSubKey(subKey, false))
        {
          if (key != null)
          {
            String source = (String)key.GetValue("DataSource");
            if (source != null)
            {
              csb.DataSource = source;
            }
          }
        }
      }
      catch
      {
      }

      csb.InitialCatalog = DBConn.InitialCatalog;
      csb.ConnectTimeout = 5;

      try
      {
        csb.IntegratedSecurity = true;
        return NewConnection(csb);
      }
      catch (SqlException se)
      {
        // A SqlException with Number 2 is rethrown without a second attempt. Any other
        // SqlException leads to one retry with SQL authentication, and exceptions that are not
        // SqlException propagate directly.
        if (se.Number == 2)
        {
          // we know it will fail
          throw;
        }
        // could be login error, let's try with sql auth
        csb.IntegratedSecurity = false;
        csb.UserID = "sa";
        csb.Password = "SA_PASSWORD_PLACEHOLDER";
        return NewConnection(csb);
      }
    }
    /// <summary>
    /// The string is cached only if the next line returns; a failed Open throws first, so a string
    /// that does not work is never stored.
    /// </summary>
    private SqlConnection NewConnection(SqlConnectionStringBuilder builder)
    {
      sqlConn = NewConnection(builder.ConnectionString);
      // if the connection succeeds, store it
      m_ConnectionString = builder.ConnectionString;
      return sqlConn;
    }
    /// <summary>
    /// On a failed Open the connection is disposed before rethrowing. sqlConn still points at that
    /// closed object, which Dispose skips because its State is not Open.
    /// </summary>
    private SqlConnection NewConnection(string ConnectionString)
    {
      sqlConn = new SqlConnection(ConnectionString);
      try
      {
        sqlConn.Open();
        return sqlConn;
      }
      catch
      {
        sqlConn.Dispose();
        throw;
      }
    }
    /// <summary>
    /// Provides a DataTable as SQL result
    /// </summary>
    /// <param name="sql">SQL query to be executed against the database</param>
    /// <returns></returns>
    public DataTable getDataTable(string sql)
    {
      da = new SqlDataAdapter(sql, sqlConn);
      dt = new DataTable("dataFromDB");
      da.Fill(dt);
      da.Dispose(); da = null;
      return dt;
    }
    /// <summary>
    /// Provides a DataTable as SQL result for a given command, command will be executed against the current connection
    /// </summary>
    /// <param name="cmd">SqlCommand to be executed, (.Connection will be automatically set }</param>
    /// <returns></returns>
    public DataTable getDataTable(SqlCommand cmd)
    {
      // Overwrites whatever connection the caller set on the command.
      cmd.Connection = sqlConn;
      da = new SqlDataAdapter(cmd);
      dt = new DataTable("dataFromDB");
      da.Fill(dt);
      da.Dispose(); da = null;
      return dt;
    }
    /// <summary>
    /// Provides a DataSet as SQL result
    /// </summary>
    /// <param name="sql">SQL query to be executed against the database.</param>
    /// <returns>DataSet</returns>
    public DataSet getDataSet(string sql)
    {
      da = new SqlDataAdapter(sql, sqlConn);
      ds = new DataSet("dataFromDB");
      da.Fill(ds);
      da.Dispose(); da = null;
      return ds;
    }
    /// <summary>
    /// Provides a DataSet as SQL result for a given command
    /// </summary>
    /// <param name="cmd">SqlCommand to be executed, (.Connection will be automatically set }</param>
    /// <returns></returns>
    public DataSet getDataSet(SqlCommand cmd)
    {
      cmd.Connection = sqlConn;
      da = new SqlDataAdapter(cmd);
      ds = new DataSet("dataFromDB");
      da.Fill(ds);
      da.Dispose(); da = null;
      return ds;
    }
    /// <summary>
    /// Provides an IDataReader from a given SQL result
    /// </summary>
    /// <param name="sql">SQL query to be executed against the database</param>
    /// <returns>IDataReader</returns>
    public IDataReader getDataReader(string sql)
    {
      sqlCommand = new SqlCommand(sql, sqlConn);
      SqlDataReader reader = sqlCommand.ExecuteReader(CommandBehavior.Default);
      return reader;
    }
    /// <summary>
    /// Provides an IDataReader for a given SqlCommand, will automatically set the .Connection
    /// </summary>
    /// <param name="cmd">SqlCommand to be executed, (.Connection will be automatically set }</param>
    /// <returns>IDataReader</returns>
    public IDataReader getDataReader(SqlCommand cmd)
    {
      cmd.Connection = sqlConn;
      SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.Default);
      return reader;
    }
    /// <summary>
    /// Provides an SqlParameter for the Parameters[] collection for a SqlCommand
    /// </summary>
    /// <param name="name">Name (variable name as it appears in the SQL query</param>
    /// <param name="dataType">Data type of the given value</param>
    /// <param name="size">Size of the variable</param>
    /// <param name="value">The actual value to be assigned</param>
    /// <returns>An SqlParameter</returns>
    public SqlParameter getSqlParameter(string name, SqlDbType dataType, int size, object value)
    {
      SqlParameter sqlParam = new SqlParameter(name, dataType, size);
      sqlParam.Value = value;
      return sqlParam;
    }
    /// <summary>
    /// Allows execution of a command completely in code for queries which don't require any results (CREATE DATABASE, ALTER TABLE, etc)
    /// </summary>
    /// <param name="cmd">SqlCommand we wish to execute against the database</param>
    public void ExecuteStatement(SqlCommand cmd)
    {
      cmd.Connection = sqlConn;
      cmd.ExecuteNonQuery();
      cmd.Dispose();
    }
    /// <summary>
    /// Allows execution of a command completely in code for queries which don't require any results (CREATE DATABASE, ALTER TABLE, etc)
    /// </summary>
    /// <param name="sql">String SQL command to be executed</param>
    public void ExecuteStatement(string sql)
    {
      // Also the path the async worker uses for each queued statement.
      ExecuteStatement(new SqlCommand(sql, sqlConn));
    }
    /// <summary>
    /// Alias for Dispose()
    /// </summary>
    public void CloseConnection()
    {
      this.Dispose();
    }

    public bool BackUpCameras(string sDescription)
    {
      string sql = "INSERT INTO RestoreCameras " +
                   "  (DateAdded,RestoreDescription,CameraID,Name,IPAddress,Port,CameraType,UserName,Password,Sequence,Brightness, " +
                   "   Contrast,Saturation,Hue,Sharpness,PTZ,Hidden,Enabled,PreAlarm,PostAlarm, " +
                   "   PreMotion,PostMotion,FrameRate,Quality, " +
                   "   FrameSize,PlaybackSpeed,BoardID,ChannelID) " +
                   "SELECT @DateAdded,@RestoreDescription,CameraID,Name,IPAddress,Port,CameraType,UserName,Password,Sequence,Brightness, " +
                   "   Contrast,Saturation,Hue,Sharpness,PTZ,Hidden,Enabled,PreAlarm,PostAlarm, " +
                   "   PreMotion,PostMotion,FrameRate,Quality, " +
                   "   FrameSize,PlaybackSpeed,BoardID,ChannelID " +
                   "FROM Cameras;";

      sql += "INSERT INTO RestoreCameraMotion " +
                   "  (DateAdded,CameraID,DateType,Width,Height,Motion,UsePerCellSettings,PerCellSettings,GlobalSensitivity,GlobalThreshold)" +
                   "SELECT @DateAdded,CameraID,DateType,Width,Height,Motion,UsePerCellSettings,PerCellSettings,GlobalSensitivity,GlobalThreshold FROM CameraMotion;";

      sql += "INSERT INTO RestoreCameraSched " +
                   "  (DateAdded,CameraID,DateTypeName,Schedule)" +
                   "SELECT @DateAdded,CameraID,DateTypeName,Schedule FROM CameraSched;";

      sql += "INSERT INTO RestoreSchedOther (DateAdded,CameraID,SchedDate,Schedule) SELECT @DateAdded,CameraID,SchedDate,Schedule FROM SchedOther;";

      bool bSuccess = false;

      using (sqlCommand = new SqlCommand())
      {
        // Begun outside the try, so a failure to start the transaction propagates instead of
        // returning false.
        SqlTransaction trans = sqlConn.BeginTransaction();
        try
        {
          sqlCommand.Connection = sqlConn;
          sqlCommand.CommandType = CommandType.Text;
          sqlCommand.Transaction = trans;

          sqlCommand.Parameters.Add(getSqlParameter("@DateAdded", SqlDbType.DateTime, 8, DateTime.UtcNow));
          // A description longer than 30 characters is cut to 30 when sent.
          sqlCommand.Parameters.Add(getSqlParameter("@RestoreDescription", SqlDbType.NVarChar, 30, sDescription));

          sqlCommand.CommandText = sql;

          sqlCommand.ExecuteNonQuery();

          trans.Commit();
          bSuccess = true;
        }
        catch
        {
          // A failing rollback is ignored, so the method still returns false rather than throwing.
          try { trans.Rollback(); }
          catch { }
        }
        finally
        {
          trans.Dispose();
          trans = null;
        }
      }

      return bSuccess;
    }

    /// <summary>
    /// Takes an automatic snapshot. If no RestoreCameras row is dated today, by the mm/dd/yyyy
    /// string from CONVERT style 101, and within 3600 seconds of GETDATE(), a new set of rows is
    /// inserted. Otherwise the rows carrying the latest 'auto' timestamp are deleted and
    /// re-inserted with the new one. Errors are rolled back and swallowed, and nothing is returned.
    /// </summary>
    public void CreateAutoRestorePoint()
    {
      int iMinDiff = 3600;  // seconds between auto saves
      // iMinDiff is formatted into {0}, so the condition reads DATEDIFF(SECOND, DateAdded,
      // GETDATE()) <= 3600. In the ELSE branch, RestoreCameras is deleted last because the other
      // three deletes find their target timestamp through MAX(DateAdded) over RestoreCameras rows
      // described as 'auto'.
      string sql = string.Format("IF(SELECT MAX(DateAdded) FROM RestoreCameras " +
                    "   WHERE CONVERT(VARCHAR,DateAdded,101) = CONVERT(VARCHAR,GETDATE(), 101) " +
                    "   AND DATEDIFF(SECOND, DateAdded,GETDATE()) <= {0}) IS NULL " +
                    " BEGIN " +
                    "  INSERT INTO RestoreCameras " +
                    "    (DateAdded,CameraID,Name,IPAddress,Port,CameraType,UserName,Password,Sequence,Brightness, " +
                    "    Contrast,Saturation,Hue,Sharpness,PTZ,Hidden,Enabled,PreAlarm,PostAlarm, " +
                    "    PreMotion,PostMotion,FrameRate,Quality, " +
                    "    FrameSize,PlaybackSpeed,BoardID,ChannelID) " +
                    "  SELECT @DateAdded,CameraID,Name,IPAddress,Port,CameraType,UserName,Password,Sequence,Brightness, " +
                    "    Contrast,Saturation,Hue,Sharpness,PTZ,Hidden,Enabled,PreAlarm,PostAlarm, " +
                    "    PreMotion,PostMotion,FrameRate,Quality, " +
                    "    FrameSize,PlaybackSpeed,BoardID,ChannelID " +
                    "  FROM Cameras; " +
                    "  INSERT INTO RestoreCameraMotion " +
                    "    (DateAdded,CameraID,DateType,Width,Height,Motion,UsePerCellSettings,PerCellSettings,GlobalSensitivity,GlobalThreshold)" +
                    "  SELECT @DateAdded,CameraID,DateType,Width,Height,Motion,UsePerCellSettings,PerCellSettings,GlobalSensitivity,GlobalThreshold " +
                    "  FROM CameraMotion; " +
                    " INSERT INTO RestoreCameraSched " +
                    "    (DateAdded,CameraID,DateTypeName,Schedule)" +
                    "  SELECT @DateAdded,CameraID,DateTypeName,Schedule " +
                    "  FROM CameraSched; " +
                    " INSERT INTO RestoreSchedOther " +
                    "    (DateAdded,CameraID,SchedDate,Schedule) " +
                    "  SELECT @DateAdded,CameraID,SchedDate,Schedule " +
                    "  FROM SchedOther  " +
                    "END ELSE " +
                    "  BEGIN " +
                    "  DELETE FROM RestoreCameraMotion WHERE DateAdded IN(Select MAX(DateAdded) FROM RestoreCameras Where RestoreDescription='auto') " +
                    " INSERT INTO RestoreCameraMotion " +
                    "    (DateAdded,CameraID,DateType,Width,Height,Motion,UsePerCellSettings,PerCellSettings,GlobalSensitivity,GlobalThreshold)" +
                    "  SELECT @DateAdded,CameraID,DateType,Width,Height,Motion,UsePerCellSettings,PerCellSettings,GlobalSensitivity,GlobalThreshold " +
                    "  FROM CameraMotion " +
                    "  DELETE FROM RestoreCameraSched WHERE DateAdded IN(Select MAX(DateAdded) FROM RestoreCameras Where RestoreDescription='auto') " +
                    " INSERT INTO RestoreCameraSched " +
                    "    (DateAdded,CameraID,DateTypeName,Schedule)" +
                    "  SELECT @DateAdded,CameraID,DateTypeName,Schedule " +
                    "  FROM CameraSched " +
                    "  DELETE FROM RestoreSchedOther WHERE DateAdded IN(Select MAX(DateAdded) FROM RestoreCameras Where RestoreDescription='auto') " +
                    " INSERT INTO RestoreSchedOther " +
                    "    (DateAdded,CameraID,SchedDate,Schedule)" +
                    "   SELECT @DateAdded,CameraID,SchedDate,Schedule " +
                    "  FROM SchedOther " +
                    "  DELETE FROM RestoreCameras WHERE DateAdded IN(Select MAX(DateAdded) FROM RestoreCameras Where RestoreDescription='auto') " +
                    " INSERT INTO RestoreCameras " +
                    "    (DateAdded,CameraID,Name,IPAddress,Port,CameraType,UserName,Password,Sequence,Brightness, " +
                    "    Contrast,Saturation,Hue,Sharpness,PTZ,Hidden,Enabled,PreAlarm,PostAlarm, " +
                    "    PreMotion,PostMotion,FrameRate,Quality, " +
                    "    FrameSize,PlaybackSpeed,BoardID,ChannelID) " +
                    "  SELECT @DateAdded,CameraID,Name,IPAddress,Port,CameraType,UserName,Password,Sequence,Brightness, " +
                    "    Contrast,Saturation,Hue,Sharpness,PTZ,Hidden,Enabled,PreAlarm,PostAlarm, " +
                    "    PreMotion,PostMotion,FrameRate,Quality, " +
                    "    FrameSize,PlaybackSpeed,BoardID,ChannelID " +
                    "  FROM Cameras " +
                    "  END ", iMinDiff);

      using (sqlCommand = new SqlCommand())
      {
        SqlTransaction trans = sqlConn.BeginTransaction();
        sqlCommand.Connection = sqlConn;
        sqlCommand.CommandType = CommandType.Text;
        sqlCommand.Transaction = trans;
        sqlCommand.CommandText = sql;
        // @DateAdded is DateTime.UtcNow, whereas the IF test compares stored dates against the
        // server clock through GETDATE().
        sqlCommand.Parameters.Add(getSqlParameter("@DateAdded", SqlDbType.DateTime, 8, DateTime.UtcNow));

        try
        {
          sqlCommand.ExecuteNonQuery();
          trans.Commit();
        }
        catch
        {
          try { trans.Rollback(); }
          catch { }
        }
        finally
        {
          trans.Dispose();
          trans = null;
        }
      }
    }

    /// <summary>
    /// Returns a live reader over cameras joined to their detail, model, vendor header and motion
    /// rows. Because the joins are inner joins, a camera missing any of these rows is left out, and
    /// a camera appears once for each matching CameraMotion row. Rows are ordered by model, board
    /// and channel.
    /// </summary>
    public IDataReader getCameras(bool bEnabledCamerasOnly)
    {
      using (sqlCommand = new SqlCommand())
      {
        sqlCommand.Connection = sqlConn;
        sqlCommand.CommandType = CommandType.Text;
        string sql = "Select c.*, m.width,m.height,m.GlobalSensitivity,m.GlobalThreshold, m.Motion, cd.modelid, cd.streamtype, cmh.Analog, cd.Enabled2ndStream, cd.FrameRate2, cd.Quality2, cd.FrameSize2, cd.GOV2, cd.StreamType2, cd.CameraID2, cd.CameraModel, cd.Firmware, cd.MACAddress, cd.SerialNumber From Cameras c inner join CameraDetail cd with(Nolock) on c.CameraID = cd.CameraID  inner join CameraModelsDtl cmd with(Nolock) on cd.ModelID = cmd.ModelID inner join CameraModelsHdr cmh with(Nolock) on cmh.VendorID = cmd.VendorID INNER JOIN CameraMotion m with(Nolock) ON c.CameraID = m.CameraID ";

        if (bEnabledCamerasOnly == true)
        {
          // Added only when filtering, so the unfiltered query carries no parameters.
          sqlCommand.Parameters.Add(getSqlParameter("@Enabled", SqlDbType.Bit, 1, 1));
          sql += "Where c.Enabled=@Enabled ";
        }

        sql += "Order By cd.ModelID, c.BoardID, c.ChannelID";

        sqlCommand.CommandText = sql;
        SqlDataReader reader = sqlCommand.ExecuteReader(CommandBehavior.Default);
        return reader;
      }
    }
    /// <summary>
    /// Reader over the Cameras row with this ID; it is empty when no camera matches. It holds the
    /// shared connection until closed.
    /// </summary>
    public IDataReader getCamera(int nCameraID)
    {
      using (sqlCommand = new SqlCommand())
      {
        sqlCommand.Connection = sqlConn;
        sqlCommand.CommandType = CommandType.Text;
        sqlCommand.CommandText = "Select * From Cameras Where CameraID=@CameraID ";
        sqlCommand.Parameters.Add(getSqlParameter("@CameraID", SqlDbType.Int, 4, nCameraID));
        SqlDataReader reader = sqlCommand.ExecuteReader(CommandBehavior.Default);
        return reader;
      }
    }
    public IDataReader getCameraMotion(int nCameraID)
    {
      using (sqlCommand = new SqlCommand())
      {
        sqlCommand.Connection = sqlConn;
        sqlCommand.CommandType = CommandType.Text;
        sqlCommand.CommandText = "Select * From CameraMotion Where CameraID=@CameraID";
        sqlCommand.Parameters.Add(getSqlParameter("@CameraID", SqlDbType.Int, 4, nCameraID));
        SqlDataReader reader = sqlCommand.ExecuteReader(CommandBehavior.Default);
        return reader;
      }
    }
    /// <summary>
    /// Lists drive letters of data locations that are both active and enabled. In per-query mode it
    /// reads into a DataTable on its own connection and throws wrapped exceptions. In shared mode
    /// every error is swallowed and the list collected so far, possibly empty, is returned.
    /// </summary>
    public List<string> getDriveLetters()
    {
      List<string> lstDriveLetters = new List<string>();

      if (_useConnectionPerQuery)
      {
        try
        {
          using (SqlConnection sqlConn = new SqlConnection(getMyConnectionString()))
          {
            sqlConn.Open();

            #region Database open, get data locations
            try
            {
              string sql = "Select DriveLetter From DataLocations where Active=1 AND Enabled=1";

              SqlCommand sqlCommand = new SqlCommand(sql, sqlConn);
              sqlCommand.CommandType = CommandType.Text;

              DataTable dataTable = new DataTable();

              SqlDataAdapter da = new SqlDataAdapter(sqlCommand);
              da.Fill(dataTable);

              foreach (DataRow row in dataTable.Rows)
              {
                try
                {
                  // A NULL DriveLetter becomes an empty string here, because DBNull.ToString
                  // returns "".
                  lstDriveLetters.Add(row["DriveLetter"].ToString());
                }
                catch (Exception)
                {
                }
              }
            }
            catch (Exception ex1)
            {
              throw new Exception("Error executing SQL query to get drive letters, " + ex1.ToString(), ex1);
            }
            #endregion
          }
        }
        catch (Exception ex)
        {
          // This also wraps the query error thrown above, so a failed query surfaces as a
          // connection error whose inner exception holds the query failure.
          throw new Exception("Error connecting to SCDVR database, " + ex.ToString(), ex);
        }
      }
      else
      {
        try
        {
          using (sqlCommand = new SqlCommand())
          {
            sqlCommand.Connection = sqlConn;
            sqlCommand.CommandType = CommandType.Text;
            sqlCommand.CommandText = "Select DriveLetter From DataLocations where Active=1 AND Enabled=1";

            SqlDataReader dataReader = sqlCommand.ExecuteReader(CommandBehavior.Default);

            try
            {
              if (dataReader != null)
              {
                while (dataReader.Read())
                {
                  // Unlike the per-query path, a NULL value fails this cast. The catch below then
                  // ends reading, keeping only the letters read before that row.
                  lstDriveLetters.Add((string)dataReader["DriveLetter"]);
                }
              }
            }
            catch (Exception)
            {
            }

            dataReader.Close();
          }
        }
        catch (Exception)
        {
        }
      }

      return lstDriveLetters;
    }
    private static void addDriveLetterParameters(SqlCommand cmd, List<string> driveLetters)
    {
      if (driveLetters == null)
      {
        return;
      }
      for (int index = 0; index < driveLetters.Count; index++)
      {
        cmd.Parameters.Add("@DriveLetter" + index, SqlDbType.NVarChar).Value = driveLetters[index].Trim();
      }
    }
    /// <summary>
    /// Finds archived file rows, those with ArchiveDeleteDate set, that start on the given calendar
    /// day on any of the given drives. A null list throws at Count, and an empty list returns null
    /// without querying.
    /// </summary>
    public IDataReader getFileDataRecords(DateTime dte, List<string> driveLetters)
    {
      DateTime dtStart = new DateTime(dte.Year, dte.Month, dte.Day, 0, 0, 0);
      // The day's end is 23:59:59.950, so BETWEEN covers the whole day up to that instant while
      // the time part of dte is ignored.
      DateTime dtEnd = new DateTime(dte.Year, dte.Month, dte.Day, 23, 59, 59, 950);

      string sqlStatement = "";
      if (driveLetters.Count > 0)
      {
        sqlStatement = "Select FileID,Filename,StartDate,FrameCount,CameraID,ArchiveDeleteDate From FileData Where DriveLetter in (";
        string comma = "";
        int index = 0;
        foreach (string driveLetter in driveLetters)
        {
          sqlStatement += comma + "@DriveLetter" + index;
          index++;
          comma = ",";
        }

        sqlStatement += ") ";

        sqlStatement += " AND StartDate between @dtStart and @dtEnd ";
        sqlStatement += " AND ArchiveDeleteDate IS NOT NULL ";
      }

      if (sqlStatement != "")
      {
        if (_useConnectionPerQuery)
        {
          try
          {
            using (SqlConnection sqlConn = new SqlConnection(getMyConnectionString()))
            {
              sqlConn.Open();

              #region Database open, get data locations
              try
              {
                SqlCommand sqlCommand = new SqlCommand(sqlStatement, sqlConn);
                sqlCommand.CommandType = CommandType.Text;

                sqlCommand.Parameters.Add("@dtStart", SqlDbType.DateTime).Value = dtStart;
                sqlCommand.Parameters.Add("@dtEnd", SqlDbType.DateTime).Value = dtEnd;
                addDriveLetterParameters(sqlCommand, driveLetters);

                DataTable dataTable = new DataTable();

                SqlDataAdapter da = new SqlDataAdapter(sqlCommand);
                da.Fill(dataTable);

                // Because the rows are already in memory, this reader stays usable after the using
                // block closes the connection. Any error in this path is swallowed and the method
                // falls through to return null.
                DataTableReader dataTableReader = new DataTableReader(dataTable);

                return dataTableReader;
              }
              catch (Exception)
              {
              }
              #endregion
            }
          }
          catch (Exception)
          {
          }
        }
        else
        {
          using (sqlCommand = new SqlCommand())
          {
            sqlCommand.Connection = sqlConn;
            sqlCommand.CommandType = CommandType.Text;
            sqlCommand.CommandText = sqlStatement;

            sqlCommand.Parameters.Add("@dtStart", SqlDbType.DateTime).Value = dtStart;
            sqlCommand.Parameters.Add("@dtEnd", SqlDbType.DateTime).Value = dtEnd;
            addDriveLetterParameters(sqlCommand, driveLetters);

            SqlDataReader dataReader = sqlCommand.ExecuteReader(CommandBehavior.Default);
            // In shared mode the reader is live on sqlConn and must be closed before other
            // commands are run on this instance.
            return dataReader;
          }
        }
      }
      return null;
    }
    /// <summary>
    /// Deletes the non-archived file rows (ArchiveDeleteDate NULL) on the given drives that start
    /// within the given day. It always opens its own connection, whatever the per-query setting,
    /// and does nothing for an empty list.
    /// </summary>
    public void DeleteFileDataRecords(DateTime dte, List<string> driveLetters)
    {
      DateTime dtStart = new DateTime(dte.Year, dte.Month, dte.Day, 0, 0, 0);
      DateTime dtEnd = new DateTime(dte.Year, dte.Month, dte.Day, 23, 59, 59, 950);

      string sqlStatement = "";
      if (driveLetters.Count > 0)
      {
        sqlStatement = "Delete from FileData ";
        sqlStatement += " Where DriveLetter in (";
        string comma = "";
        int index = 0;
        foreach (string driveLetter in driveLetters)
        {
          sqlStatement += comma + "@DriveLetter" + index;
          index++;
          comma = ",";
        }

        sqlStatement += ") ";

        sqlStatement += " AND StartDate between @dtStart and @dtEnd ";
        sqlStatement += " AND ArchiveDeleteDate IS NULL ";
      }

      if (sqlStatement != "")
      {
        try
        {
          using (SqlConnection sqlConn = new SqlConnection(getMyConnectionString()))
          {
            sqlConn.Open();

            #region Database open, get data locations
            try
            {
              SqlCommand sqlCommand = new SqlCommand(sqlStatement, sqlConn);
              sqlCommand.CommandType = CommandType.Text;

              sqlCommand.Parameters.Add("@dtStart", SqlDbType.DateTime).Value = dtStart;
              sqlCommand.Parameters.Add("@dtEnd", SqlDbType.DateTime).Value = dtEnd;
              addDriveLetterParameters(sqlCommand, driveLetters);

              sqlCommand.ExecuteNonQuery();
            }
            catch (Exception ex1)
            {
              throw new Exception("Error executing delete on FileData, " + ex1.ToString(), ex1);
            }
            #endregion
          }
        }
        catch (Exception ex)
        {
          // This also wraps the inner delete error, so both failure kinds arrive as a connection
          // error with the real cause as inner exception.
          throw new Exception("Error connecting to the SCDVR database, " + ex.ToString(), ex);
        }
      }
    }
    /// <summary>
    /// With bArchivedFiles it returns the earliest ArchiveDeleteDate among archived rows; otherwise
    /// the earliest StartDate among rows not archived. The drive filter is added only for a
    /// non-empty list, so null or empty means all drives. The result is marked as UTC.
    /// </summary>
    public DateTime getMinDateFromFileData(bool bArchivedFiles, List<string> driveLetters)
    {
      string sql = string.Empty;
      if (bArchivedFiles)
      {
        sql = "select min(ArchiveDeleteDate) from FileData with(Nolock) where ArchiveDeleteDate is not NULL";
      }
      else
      {
        sql = "select min(StartDate) from FileData with(Nolock) where ArchiveDeleteDate is NULL";
      }

      if ((driveLetters != null) && (driveLetters.Count > 0))
      {
        string sqlDrive = " AND DriveLetter in (";
        string comma = "";
        int index = 0;
        foreach (string driveLetter in driveLetters)
        {
          sqlDrive += comma + "@DriveLetter" + index;
          index++;
          comma = ",";
        }
        sqlDrive += ") ";
        sql += sqlDrive;
      }

      DateTime dteMinData = DateTime.MinValue;
      if (_useConnectionPerQuery)
      {
        try
        {
          using (SqlConnection sqlConn = new SqlConnection(getMyConnectionString()))
          {
            sqlConn.Open();

            #region Database open, get values
            try
            {
              SqlCommand oCmd = new SqlCommand(sql, sqlConn);
              oCmd.CommandType = CommandType.Text;
              addDriveLetterParameters(oCmd, driveLetters);

              DataTable dataTable = new DataTable();

              SqlDataAdapter sqlAdapter = new SqlDataAdapter(oCmd);
              sqlAdapter.Fill(dataTable);

              foreach (DataRow row in dataTable.Rows)
              {
                try
                {
                  DateTime retDate = DateTime.MinValue;

                  // When no row matches, MIN returns NULL, ToString gives "", TryParse fails and
                  // DateTime.MinValue is returned. The round trip through the default string
                  // format also drops the sub-second part.
                  if (DateTime.TryParse(row[0].ToString(), out retDate))
                  {
                    //ensure the minimum date is returned as UTC time
                    dteMinData = new DateTime(retDate.Ticks, DateTimeKind.Utc);
                  }
                }
                catch (Exception exp1)
                {
                  throw new Exception("Error reading DateTime column from query, " + exp1.Message, exp1);
                }
              }
            }
            catch (Exception exp2)
            {
              throw new Exception("Error executing query to get the oldest video DateTime, " + exp2.Message, exp2);
            }
            #endregion
          }
        }
        catch (Exception exp3)
        {
          throw new Exception("Error connecting to the SCDVR database, " + exp3.Message, exp3);
        }
      }
      else
      {
        using (sqlCommand = new SqlCommand(sql, sqlConn))
        {
          addDriveLetterParameters(sqlCommand, driveLetters);
          // Here a NULL result arrives as DBNull and the cast throws, so with no matching rows
          // this path throws where the per-query path returns DateTime.MinValue.
          dteMinData = DateTime.SpecifyKind((DateTime)sqlCommand.ExecuteScalar(), DateTimeKind.Utc);
        }
      }

      return dteMinData;
    }
    /// <summary>
    /// Passes an empty list, so the query covers every drive.
    /// </summary>
    public DateTime getMinDateFromFileData(bool bArchivedFiles)
    {
      List<string> driveLetters = new List<string>();
      return getMinDateFromFileData(bArchivedFiles, driveLetters);
    }
    /// <summary>
    /// Returns an SQL statement using the passed parameters
    /// </summary>
    /// <param name="fromDate"></param>
    /// <param name="fromTime"></param>
    /// <param name="toDate"></param>
    /// <param name="toTime"></param>
    /// <param name="listCameraID"></param>
    /// <param name="ArchivedOnly"></param>
    /// <returns></returns>
    public string SelectSearchFileData(DateTime fromDate, DateTime fromTime, DateTime toDate, DateTime toTime, List<int> listCameraID, bool ArchivedOnly,bool SingleCamera)
    {
      // The date part comes from fromDate and the time part from fromTime, each written with
      // quoted literal separators so the culture cannot change them. The result is, for example,
      // StartDate BETWEEN 'MM/dd/yyyy HH:mm:ss' AND the same shape for the end. The method only
      // builds text; the caller runs it.
      string sql = string.Format("SELECT f.* " +
                                    "FROM vVideoFileData f With(NoLock) " +
                                    "LEFT OUTER JOIN Cameras c With(NoLock) on f.cameraid=c.cameraid " +
                                    "WHERE StartDate BETWEEN '{0} {1}' " +
                                    "AND '{2} {3}'", fromDate.ToString("MM'/'dd'/'yyyy"), fromTime.ToString("HH':'mm':'ss"), toDate.ToString("MM'/'dd'/'yyyy"), toTime.ToString("HH':'mm':'ss"));
      // The current UTC time is written with the current culture's default DateTime format.
      if (ArchivedOnly)
        sql += string.Format(" AND ArchiveDeleteDate >= '{0}'", DateTime.UtcNow.ToString());

      // Each ID is appended followed by a comma, and the last comma is trimmed. For example, [3,
      // 7] gives " AND f.CameraID IN (3,7)".
      if (listCameraID != null && listCameraID.Count > 0)
      {
        sql += " AND f.CameraID IN (";
        foreach (int cameraID in listCameraID)
        {
          sql += cameraID + ",";
        }
        sql = sql.TrimEnd(new char[] { ',' });
        sql += ")";
      }
      // SingleCamera groups the rows by camera before time; otherwise rows from all cameras are
      // interleaved by start time.
      if(SingleCamera)
        sql += " ORDER BY f.CameraID, f.StartDate, c.Enabled DESC";
      else
        sql += " ORDER BY f.StartDate, f.cameraid";

      return sql;
    }
    /// <summary>
    /// The following Select methods only return SQL text. The data-location queries combine
    /// DriveLetter and Directory into a path, so 'D' and 'Video' give D:\Video. They differ in
    /// filtering: active and enabled, enabled only, or no filter.
    /// </summary>
    public string SelectDataLocations()
    {
      return "SELECT DriveLetter + ':\\' + Directory AS Directory, MaxUsage FROM DataLocations WHERE Enabled = 1 AND Active = 1" +
             "ORDER BY Sequence";
    }
    public string SelectEnabledDataLocations()
    {
      return "SELECT DriveLetter + ':\\' + Directory AS Directory, MaxUsage FROM DataLocations WHERE Enabled = 1" +
             "ORDER BY Sequence";
    }
    public string SelectAllDataLocations()
    {
      return "SELECT DriveLetter + ':\\' + Directory AS Directory, MaxUsage FROM DataLocations ORDER BY Sequence";
    }
    public string SelectOptionPassword()
    {
      return "Select OptionValue From Options Where OptionName='Password' And OptionCatagory='Security'";
    }
    public string SelectArchiveFolder()
    {
      return "Select OptionValue From Options Where OptionName='ArchiveDirectory' And OptionCatagory='Archive'";
    }
    public string SelectOptionVMR9()
    {
      return "Select OptionValue From Options Where OptionName='UseVMR9'";
    }
    public string SelectProtectRecorderSettings()
    {
      return "Select OptionValue From Options Where OptionName='ProtectRecorderSettings'";
    }
    public string SelectOptionTakeOverPC()
    {
      return "Select OptionValue From Options Where OptionName='OperationMode'";
    }
    public string SelectCameraSchedule()
    {
      return SelectCameraSchedule(DateTime.Now);
    }
    /// <summary>
    /// Picks the default weekend or weekday schedule from the day of week of date converted to
    /// local time. A Local date is left as is, while an Unspecified date is treated as UTC before
    /// conversion. The inner join keeps only schedules whose camera still exists.
    /// </summary>
    public string SelectCameraSchedule(DateTime date)
    {
      string sql = "Select c.CameraID, c.DateTypeName, c.Schedule \n" +
                   "From CameraSched c \n" +
                   " Inner Join Cameras i on c.CameraID=i.CameraID ";

      DateTime dte = date.ToLocalTime();

      DayOfWeek dayOfWeek = dte.DayOfWeek;

      if (dayOfWeek == DayOfWeek.Sunday || dayOfWeek == DayOfWeek.Saturday)
      {
        sql += "Where DateTypeName='WEEKEND DEFAULT'";
      }
      else
      {
        sql += "Where DateTypeName='WEEKDAY DEFAULT'";
      }
      return sql;
    }
    public string SelectCameraSchedOther()
    {
      return "Select c.CameraID,c.SchedDate,c.Schedule \n" +
             "From SchedOther c \n" +
             "inner join Cameras i on c.cameraid=i.cameraid";
    }
    /// <summary>
    /// Saturday and Sunday select DateType 0 and other days DateType 1, after the same conversion
    /// to local time as SelectCameraSchedule.
    /// </summary>
    public string SelectMotionSchedule(DateTime date)
    {
      string sql = "Select CameraID, DateType, Width, Height, Motion From CameraMotion ";

      DateTime dte = date.ToLocalTime();

      DayOfWeek dayOfWeek = dte.DayOfWeek;

      if (dayOfWeek == DayOfWeek.Sunday || dayOfWeek == DayOfWeek.Saturday)
      {
        sql += "Where DateType=0";
      }
      else
      {
        sql += "Where DateType=1";
      }

      return sql;
    }
    /// <summary>
    /// Returns an empty string for null or whitespace-only input. Otherwise it doubles each single
    /// quote so the value can sit inside a quoted SQL literal; for example, it's becomes it''s.
    /// Surrounding spaces of non-blank values are kept.
    /// </summary>
    public static string getSqlSafeValue(string value)
    {
      if (value == null || value.Trim().Length == 0)
      {
        return "";
      }
      else
      {
        return value.Replace("'", "''");
      }
    }
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    /// <summary>
    /// With disposing false nothing is released. The connection is disposed only when its State is
    /// Open, so a closed or broken connection keeps its reference.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (sqlCommand != null) 
        {
          sqlCommand.Dispose();
          sqlCommand = null;
        }
        if (da != null)
        {
          da.Dispose();
          da = null;
        }
        if (ds != null)
        {
          ds.Dispose();
          ds = null;
        }
        if (dt != null)
        {
          dt.Dispose();
          dt = null;
        }

        if (sqlConn != null)
        {
          if (sqlConn.State == ConnectionState.Open)
          {
            sqlConn.Dispose();
            sqlConn = null;
          }
        }
      }
    }

    #region Alarm Trigger
    /// <summary>
    /// Plain data holder for one alarm input row.
    /// </summary>
    public class Trigger
    {
      public int m_ID = 0;
      public short m_Camera1 = 0;
      public short m_Camera2 = 0;
      public short m_Camera3 = 0;
      public short m_Camera4 = 0;
      public bool m_NormallyClosed = false;
      public int m_MaxAlarmTime = 0;
      public string m_AlarmName;
      public DateTime m_EmailStart;
      public DateTime m_EmailEnd;
      // this is a comma separated list of email addresses to send alerts to
      public string m_ToAddress;
      public short m_Frequency = 0;
      public short m_MaxTime = 0;
      public Trigger()
      {
      }
      /// <summary>
      /// Copies through the source's properties but writes the target's fields directly, so
      /// AlarmName is copied without the trim that its setter applies.
      /// </summary>
      public Trigger(Trigger obj)
      {
        this.m_ID = obj.ID;
        this.m_Camera1 = obj.Camera1;
        this.m_Camera2 = obj.Camera2;
        this.m_Camera3 = obj.Camera3;
        this.m_Camera4 = obj.Camera4;
        this.m_NormallyClosed = obj.NormallyClosed;
        this.m_MaxAlarmTime = obj.MaxAlarmTime;
        this.m_AlarmName = obj.AlarmName;
        this.m_EmailStart = obj.EmailStart;
        this.m_EmailEnd = obj.EmailEnd;
        this.m_ToAddress = obj.ToAddress;
        this.m_Frequency = obj.Frequency;
        this.m_MaxTime = obj.MaxTime;
      }
      public int ID
      {
        get { return m_ID; }
        set { m_ID = value; }
      }
      public short Camera1
      {
        get { return m_Camera1; }
        set { m_Camera1 = value; }
      }
      public short Camera2
      {
        get { return m_Camera2; }
        set { m_Camera2 = value; }
      }
      public short Camera3
      {
        get { return m_Camera3; }
        set { m_Camera3 = value; }
      }
      public short Camera4
      {
        get { return m_Camera4; }
        set { m_Camera4 = value; }
      }
      public bool NormallyClosed
      {
        get { return m_NormallyClosed; }
        set { m_NormallyClosed = value; }
      }
      public int MaxAlarmTime
      {
        get { return m_MaxAlarmTime; }
        set { m_MaxAlarmTime = value; }
      }
      public string AlarmName
      {
        get { return m_AlarmName; }
        // Trims on assignment, so a null value throws NullReferenceException.
        set { m_AlarmName = value.Trim(); }
      }
      public DateTime EmailStart
      {
        get { return m_EmailStart; }
        set { m_EmailStart = value; }
      }
      public DateTime EmailEnd
      {
        get { return m_EmailEnd; }
        set { m_EmailEnd = value; }
      }
      public string ToAddress
      {
        get { return m_ToAddress; }
        set { m_ToAddress = value; }
      }
      public short Frequency
      {
        get { return m_Frequency; }
        set { m_Frequency = value; }
      }
      public short MaxTime
      {
        get { return m_MaxTime; }
        set { m_MaxTime = value; }
      }
    }
    /// <summary>
    /// Updates one camera's playback speed. The value is sent as NVarChar(3), so for example "1.5x"
    /// would be stored as "1.5"; an unknown camera ID updates no rows.
    /// </summary>
    public void SaveRecorderPlaybackSpeed(int iCameraID, string cmbSpeed)
    {
      string sql = "Update Cameras \n" +
                    "Set PlaybackSpeed=@cmbSpeed \n" +
                    "Where CameraID=@CameraID";
      using (sqlCommand = new SqlCommand(sql, sqlConn))
      {
        sqlCommand.Parameters.Add(getSqlParameter("@CameraID", SqlDbType.Int, 4, iCameraID));
        sqlCommand.Parameters.Add(getSqlParameter("@cmbSpeed", SqlDbType.NVarChar, 3, cmbSpeed));
        sqlCommand.ExecuteNonQuery();
      }
    }
    /// <summary>
    /// Returns the trimmed stored speed, or "4x" when the camera has no row or the value is NULL or
    /// blank, since DBNull.ToString gives "".
    /// </summary>
    public string GetPlaybackSpeed(int iCameraID)
    {
      string sPlaybackSpeed="4x";
      string sql = string.Format("Select playbackspeed From Cameras Where CameraID={0}", iCameraID);
      using (IDataReader reader = getDataReader(sql))
      {
        if (reader.Read())
        {
          if (reader["playbackspeed"].ToString().Trim().Length > 0)
            sPlaybackSpeed = reader["playbackspeed"].ToString().Trim();
        }
      }
      return sPlaybackSpeed;
    }
    /// <summary>
    /// Reads every Triggers row ordered by ID into new objects. The typed getters throw on a NULL
    /// in any selected column, and the finally block closes the reader on both success and failure.
    /// </summary>
    public List<Trigger> SelectTriggerSettings()
    {
      using (SqlCommand sqlCommand =
        new SqlCommand("Select ID,Camera1,Camera2,Camera3,Camera4,NormallyClosed,MaxAlarmTime, " +
                       "AlarmName,EmailStart,EmailEnd,Frequency,MaxTime,ToAddress, AlarmName " +
                       "From Triggers order by ID",sqlConn))
      {
        using(SqlDataReader reader = sqlCommand.ExecuteReader())
        {
          try
          {
            List<Trigger> list = new List<Trigger>();
            while (reader.Read())
            {
              Trigger trigger = new Trigger();
              trigger.ID = reader.GetInt32(0);
              trigger.Camera1 = reader.GetInt16(1);
              trigger.Camera2 = reader.GetInt16(2);
              trigger.Camera3 = reader.GetInt16(3);
              trigger.Camera4 = reader.GetInt16(4);
              trigger.NormallyClosed = reader.GetBoolean(5);
              trigger.MaxAlarmTime = reader.GetInt32(6);
              // The setter trims this value, so stored trailing spaces do not reach callers.
              trigger.AlarmName = reader.GetString(7);
              trigger.EmailStart = reader.GetDateTime(8);
              trigger.EmailEnd = reader.GetDateTime(9);
              trigger.Frequency = reader.GetInt16(10);
              trigger.MaxTime = reader.GetInt16(11);
              trigger.ToAddress = reader.GetString(12);
              trigger.AlarmName = reader.GetString(13);

              // Each row goes into the list as a copy made by the copy constructor.
              list.Add(new Trigger(trigger));
            }
            return list;
          }
          catch
          {
            throw;
          }
          finally
          {
            reader.Close();
          }
        }
      }
    }
    /// <summary>
    /// Inserts or updates each trigger by ID inside one transaction and returns the total rows
    /// affected. That total is normally one per trigger, so three triggers give 3, and an empty
    /// list commits and returns 0. Only ID, name, cameras, NormallyClosed and MaxAlarmTime are
    /// written; the email, address, frequency and MaxTime fields are left unchanged.
    /// </summary>
    public int SaveTriggerSettings(List<Trigger> list)
    {
      string sql =
        "IF EXISTS(Select ID From Triggers Where ID=@ID) " +
        "  Update Triggers Set " +
        "   AlarmName=@AlarmName,Camera1=@Camera1,Camera2=@Camera2,Camera3=@Camera3, " +
        "   Camera4=@Camera4,NormallyClosed=@NormallyClosed,MaxAlarmTime=@MaxAlarmTime " +
        "   Where ID=@ID " +
        "ELSE " +
        "   Insert Into Triggers " +
        "  (ID,AlarmName,Camera1,Camera2,Camera3,Camera4,NormallyClosed,MaxAlarmTime) " +
        "  Values " +
        "  (@ID,@AlarmName,@Camera1,@Camera2,@Camera3,@Camera4,@NormallyClosed,@MaxAlarmTime)";

      int iRowsAffected = 0;
      SqlCommand cmd = new SqlCommand();
      try
      {
        // set the command's connection
        cmd.Connection = this.sqlConn;

        // create SqlParameter objects for the command parameters
        SqlTransaction sqlTran = sqlConn.BeginTransaction();
        cmd.Transaction = sqlTran;

        cmd.CommandText = sql;

        // The parameters are created once with placeholder values and then overwritten for each
        // trigger, so every iteration reuses the same command.
        cmd.Parameters.Add(getSqlParameter("@ID", SqlDbType.Int, 8, 0));
        // Names longer than 25 characters are cut to 25 when sent.
        cmd.Parameters.Add(getSqlParameter("@AlarmName", SqlDbType.NVarChar, 25, string.Empty));
        cmd.Parameters.Add(getSqlParameter("@Camera1", SqlDbType.SmallInt, 4, 0));
        cmd.Parameters.Add(getSqlParameter("@Camera2", SqlDbType.SmallInt, 4, 0));
        cmd.Parameters.Add(getSqlParameter("@Camera3", SqlDbType.SmallInt, 4, 0));
        cmd.Parameters.Add(getSqlParameter("@Camera4", SqlDbType.SmallInt, 4, 0));
        cmd.Parameters.Add(getSqlParameter("@NormallyClosed", SqlDbType.Bit, 1, 0));
        cmd.Parameters.Add(getSqlParameter("@MaxAlarmTime", SqlDbType.Int, 8, 0));

        for (int index = 0; index < list.Count; index++)
        {
          cmd.Parameters["@ID"].Value = list[index].ID;
          cmd.Parameters["@AlarmName"].Value = list[index].AlarmName;
          cmd.Parameters["@Camera1"].Value = list[index].Camera1;
          cmd.Parameters["@Camera2"].Value = list[index].Camera2;
          cmd.Parameters["@Camera3"].Value = list[index].Camera3;
          cmd.Parameters["@Camera4"].Value = list[index].Camera4;
          // Stored as a bit parameter: true is sent as 1 and false as 0.
          cmd.Parameters["@NormallyClosed"].Value = (list[index].NormallyClosed == true) ? 1 : 0;
          cmd.Parameters["@MaxAlarmTime"].Value = list[index].MaxAlarmTime;

          iRowsAffected += cmd.ExecuteNonQuery();
        }
        sqlTran.Commit();
        return iRowsAffected;
      }
      catch
      {
        try
        {
          // If BeginTransaction itself failed, cmd.Transaction is null and this throws, which the
          // inner catch ignores before the original exception is rethrown.
          cmd.Transaction.Rollback();
        }
        catch
        {
        }
        throw;
      }
    }
    #endregion
  }
}
