/*
 * Reads and writes event rows in a SQL Server database through ADO.NET commands built on the
 * connection and transaction inherited from SqlTableAdapter. Static helpers wrap one call in a
 * short-lived adapter. Select methods build parameterised text queries, run them through
 * ExecuteReader or ExecuteReaderSingleRow, and map each row to an Event in NewEvent, which reads
 * columns by position, so each query's column order must match it. The range queries then replace
 * each event's camera list with a second lookup against EventCameras. Reader-based methods close
 * the connection afterward only when EnsureOpen returned false.
 */
namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows.Forms;

    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// The write commands pass both m_connection and m_transaction, while the select commands use
    /// m_connection alone. SqlClient rejects a command without its Transaction set while the
    /// connection has a pending local transaction.
    /// </summary>
    internal sealed class EventsTableAdapter : SqlTableAdapter
    {
        #region Static Methods
        /// <summary>
        /// Each static helper builds a throwaway adapter over the caller's connection, with or
        /// without a transaction, runs one instance operation and disposes the adapter when the
        /// using block ends. The int returned is whatever the instance method returns.
        /// </summary>
        public static int Save(Event value, SqlConnection connection)
        {
            using (EventsTableAdapter a = new EventsTableAdapter(connection))
                return a.Save(value);
        }
        public static int Save(Event value, SqlConnection connection, SqlTransaction transaction)
        {
            using (EventsTableAdapter a = new EventsTableAdapter(connection, transaction))
                return a.Save(value);
        }

        public static int Insert(Event value, SqlConnection connection)
        {
            using (EventsTableAdapter a = new EventsTableAdapter(connection))
                return a.Insert(value);
        }
        public static int Insert(Event value, SqlConnection connection, SqlTransaction transaction)
        {
            using (EventsTableAdapter a = new EventsTableAdapter(connection, transaction))
                return a.Insert(value);
        }

        public static int Update(Event value, SqlConnection connection)
        {
            using (EventsTableAdapter a = new EventsTableAdapter(connection))
                return a.Update(value);
        }
        public static int Update(Event value, SqlConnection connection, SqlTransaction transaction)
        {
            using (EventsTableAdapter a = new EventsTableAdapter(connection, transaction))
                return a.Update(value);
        }

        public static int Delete(Event value, SqlConnection connection)
        {
            using (EventsTableAdapter a = new EventsTableAdapter(connection))
                return a.Delete(value);
        }
        public static int Delete(Event value, SqlConnection connection, SqlTransaction transaction)
        {
            using (EventsTableAdapter a = new EventsTableAdapter(connection, transaction))
                return a.Delete(value);
        }

        /// <summary>
        /// The StartRecord string is handed to the instance Delete(string), which matches it
        /// against the EventTime column, not StartRecord.
        /// </summary>
        public static int Delete(string StartRecord, SqlConnection connection)
        {
            using (EventsTableAdapter a = new EventsTableAdapter(connection))
                return a.Delete(StartRecord);
        }
        public static int Delete(string StartRecord, SqlConnection connection, SqlTransaction transaction)
        {
            using (EventsTableAdapter a = new EventsTableAdapter(connection, transaction))
                return a.Delete(StartRecord);
        }
        #endregion

        #region Constructor

        public EventsTableAdapter():
        base()
        {
        }

        #region EventsTableAdapter(SqlConnection connection)
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">The connection to use</param>
        public EventsTableAdapter(SqlConnection connection)
        : base(connection)
        {
        }
        #endregion

        #region EventsTableAdapter(SqlConnection connection, SqlTransaction transaction)
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">The connection to use</param>
        /// <param name="transaction">The transaction to use</param>
        public EventsTableAdapter(SqlConnection connection, SqlTransaction transaction)
        : base(connection, transaction)
        {
        }
        #endregion
        #endregion

        #region Helper Methods

        #region private static void AddParameter(SqlCommand command, string name, string value)
        /// <summary>
        /// AddWithValue infers an NVarChar parameter from the string. Null becomes an empty string,
        /// so parameters bound here never carry DBNull. A null EventTypeID therefore becomes '',
        /// which SQL Server converts to 0 when comparing it with the numeric column.
        /// </summary>
        private static void AddParameter(SqlCommand command, string name, string value)
        {
            command.Parameters.AddWithValue(name, value ?? string.Empty);
        }
        #endregion

        #region private Event NewEvent(SqlDataReader reader)
        /// <summary>
        /// Maps the current row by position. Columns 0-2 are DateTimes turned into strings with
        /// ToString in the current culture. Column 3 is an Int16 cast to EventTypes, column 4 an
        /// optional description and column 5 an optional Int32 placed in the camera list. Column 6
        /// is read only for analytics events whose description came back empty.
        /// </summary>
        private Event NewEvent(SqlDataReader reader)
        {
            int index = 0;

            List<string> listCameraID = new List<string>();
            
            // GetDateTime throws on NULL or on a non-datetime column, and nothing here catches it,
            // so the first three columns must be non-null dates.
            string startRecord = reader.GetDateTime(index++).ToString();
            string endRecord =  reader.GetDateTime( index++).ToString();
            string eventTime = reader.GetDateTime( index++).ToString();

            // Column 3 must be smallint: GetInt16 does not widen or narrow other integer types.
            EventTypes eventTypeID = (EventTypes)reader.GetInt16(index++);
            string eventDescription = string.Empty;
            // index++ is evaluated before GetString runs, so the index advances even when the read
            // throws. A NULL description raises SqlNullValueException, leaves eventDescription
            // empty, and the next read still targets column 5.
            try
            {
                eventDescription = reader.GetString(index++).Trim();
            }
            catch
            { 
            }
            // Column 5 is stored as its decimal string. In SelectAll and Select it is m.CameraID.
            // In the SelectRange queries it is c.EventID, so CameraID[0] holds the event id until
            // the caller replaces the list. A failed read leaves the list empty.
            try
            {
                listCameraID.Add(reader.GetInt32(index++).ToString());
            }
            catch
            {
            }
            // Only an Analytics event with an empty or NULL description reads column 6, ZoneName
            // in the queries that join AnalyticsZone. For example, description NULL with zone
            // "Door" gives description "Door". Where no column 6 exists, the read throws, is
            // caught and the description stays empty.
            if ((eventDescription == string.Empty) && (eventTypeID == EventTypes.Analytics))
            {
                try
                {
                    eventDescription = reader.GetString(index++).Trim();
                }
                catch
                {
                }
            }

            return new Event(startRecord, endRecord, eventTime, eventTypeID, eventDescription, listCameraID);
        }
        #endregion
        
        #region private Event ExecuteReaderSingleRow(SqlCommand command)
        /// <summary>
        /// CommandBehavior.SingleRow lets the provider stop after the first row, and only that row
        /// is mapped. An empty result returns null instead of an Event.
        /// </summary>
        private Event ExecuteReaderSingleRow(SqlCommand command)
        {
            // EnsureOpen's result decides the cleanup in the outer finally: when it is false, the
            // connection is closed after the read, even if the read throws.
            bool bOpenConnection = EnsureOpen();
            try
            {
           
                using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.SingleRow))
                {
                    try
                    {
                        // HasRows guards the empty result, so NewEvent is never called on a reader
                        // that has no current row.
                        return ((reader.HasRows && reader.Read()) ? NewEvent(reader) : null);
                    }
                    finally
                    {
                        reader.Close();
                    }
                }
            }
            finally
            {
                if (bOpenConnection == false)
                    Close();
            }
        }
        #endregion

        #region private List<Event> ExecuteReader(SqlCommand command)
        /// <summary>
        /// Maps every row in result order, and an empty result gives an empty list, never null. The
        /// inner finally and using close the reader before the outer finally may close the
        /// connection.
        /// </summary>
        private List<Event> ExecuteReader(SqlCommand command)
        {
            bool bOpenConnection = EnsureOpen();
            try
            {
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    try
                    {
                        List<Event> list = new List<Event>();
                        while (reader.Read())
                            list.Add(NewEvent(reader));

                        return list;
                    }
                    finally
                    {
                        reader.Close();
                    }
                }
            }
            finally
            {
                if (bOpenConnection == false)
                    Close();
            }
        }
        #endregion
        #endregion

        #region Select Methods
        #region public List<Event> SelectAll()
        /// <summary>
        /// Returns one Event per Events/EventCameras pair, so an event with three cameras appears
        /// three times, each with one camera id. WITH (NOLOCK) reads without shared locks, so rows
        /// from uncommitted transactions can appear. The query has six columns, so analytics events
        /// with an empty description keep it empty.
        /// </summary>
        public List<Event> SelectAll()
        {
            
            string sQry = "SELECT c.StartRecord, c.EndRecord, c.EventTime, c.EventTypeID, c.EventDescription, ";
            sQry = sQry + "m.CameraID \n";
            sQry = sQry + "FROM Events c with(Nolock)";
            sQry = sQry + "INNER JOIN EventCameras m with(Nolock) ON c.EventID = m.EventID";

            using (SqlCommand command = new SqlCommand(sQry, m_connection))
                return ExecuteReader(command);
        }
        #endregion

        #region public List<Event> SelectAll(IList<string> EventTimes)
        /// <summary>
        /// An empty list returns at once without a query, a single time delegates to Select, and
        /// more times build one IN query.
        /// </summary>
        public List<Event> SelectAll(IList<string> EventTimes)
        {
            if (EventTimes.Count == 0)
                return new List<Event>();

            // Select maps only the first row. If nothing matches, the returned list holds one null
            // element.
            if (EventTimes.Count == 1)
                return new List<Event>() { Select(EventTimes[0]) };

            using (SqlCommand command = m_connection.CreateCommand())
            {
                StringBuilder whereEventTime = new StringBuilder();
                // Each time gets its own parameter named from the loop index. For three times this
                // builds @EventTime0, @EventTime1 and @EventTime2 and the clause IN(@EventTime0,
                // @EventTime1, @EventTime2), so only parameter names enter the SQL text. SQL
                // Server caps a command at 2100 parameters.
                for (int iIndex = 0; iIndex < EventTimes.Count; iIndex++)
                {
                    SqlParameter parameter = EventParameter.EventTime(string.Format("{0}{1}", "@EventTime", iIndex.ToString()));
                    parameter.Value = EventTimes[iIndex];
                    command.Parameters.Add(parameter);

                    if (iIndex > 0)
                        whereEventTime.Append(", ");
                    whereEventTime.Append(parameter.ParameterName);
                }
                command.CommandType = System.Data.CommandType.Text;
                // Column 6 is ZoneName from the LEFT JOIN, NULL when the event has no zone.
                // NewEvent uses it for analytics rows that have no description. Each matching
                // event yields one row per camera.
                command.CommandText = string.Format("SELECT c.StartRecord, c.EndRecord, c.EventTime, c.EventTypeID, c.EventDescription, m.CameraID, AnalyticsZone.ZoneName \n" +
                         "FROM Events AS c WITH (Nolock) \n" +
                         "INNER JOIN EventCameras AS m WITH (Nolock) ON c.EventID = m.EventID \n" +
                         "LEFT OUTER JOIN AnalyticsZone ON c.AnalyticsZoneID = AnalyticsZone.AnalyticsZoneId \n" +
                         "WHERE EventTime IN({0})", whereEventTime.ToString());
             whereEventTime = null;

             return ExecuteReader(command);
            }

        }
        #endregion
        #region public List<Event> SelectRange(string EventTimeFrom, string EventTimeTo)
        /// <summary>
        /// Returns events whose EventTime lies between the two bounds, both ends included, then
        /// fills each event's cameras with a separate query. The bounds are strings that SQL Server
        /// converts to datetime, so their format must parse under the server's date settings.
        /// </summary>
        public List<Event> SelectRange(string EventTimeFrom, string EventTimeTo)
        {
            using (SqlCommand command = m_connection.CreateCommand())
            {
                string eventDateTimeRange = "@EventTimeFrom AND @EventTimeTo";
                AddParameter(command, "@EventTimeFrom", EventTimeFrom);
                AddParameter(command, "@EventTimeTo", EventTimeTo);

                command.CommandType = System.Data.CommandType.Text;
                // Column 5 is c.EventID, not a camera id. NewEvent stores it in CameraID[0], and
                // the loop below uses it as the key for the camera lookup.
                command.CommandText = string.Format("SELECT\tc.StartRecord, c.EndRecord, c.EventTime, c.EventTypeID, c.EventDescription, c.EventID, a.ZoneName \n" +
                    "FROM\tEvents AS c WITH (Nolock) \n" +
                    "LEFT OUTER JOIN AnalyticsZone AS a ON c.AnalyticsZoneID = a.AnalyticsZoneId \n" +
                         "WHERE c.EventTime BETWEEN {0}", eventDateTimeRange);
                
                List<Event> listEvents = ExecuteReader(command);
                
                // Issues one extra query per event, so 50 events cost 50 lookups. Each lookup
                // replaces the placeholder list with that event's camera ids as strings; an event
                // with no cameras gets an empty list.
                for (int iIndex = 0; iIndex < listEvents.Count; iIndex++)
                {
                   List<string> _cameraId =  SelectCamerasFromEventByEventID(listEvents[iIndex].CameraID[0]);
                    listEvents[iIndex].CameraID = _cameraId;
                }

                return listEvents;
            }
        }
        #endregion

        #region public List<Event> SelectRange(string EventDescription, string EventTimeFrom, string EventTimeTo)
        /// <summary>
        /// Same shape as the time-only range, plus a LIKE filter on EventDescription. The pattern
        /// is bound as given, so wildcards such as % must come from the caller. This query has no
        /// ZoneName column.
        /// </summary>
        public List<Event> SelectRange(string EventDescription, string EventTimeFrom, string EventTimeTo)
        {
            using (SqlCommand command = m_connection.CreateCommand())
            {
                string eventDateTimeRange = "@EventTimeFrom AND @EventTimeTo";
                AddParameter(command, "@EventTimeFrom", EventTimeFrom);
                AddParameter(command, "@EventTimeTo", EventTimeTo);
                AddParameter(command, "@EventDescription", EventDescription);

                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = string.Format("SELECT c.StartRecord, c.EndRecord, c.EventTime, c.EventTypeID, c.EventDescription, c.EventID \n" +
                         "FROM Events c with(Nolock) \n" +
                         "WHERE c.EventTime BETWEEN {0} AND c.EventDescription LIKE @EventDescription", eventDateTimeRange);

                List<Event> listEvents = ExecuteReader(command);
              
                for (int iIndex = 0; iIndex < listEvents.Count; iIndex++)
                {
                    List<string> _cameraId = SelectCamerasFromEventByEventID(listEvents[iIndex].CameraID[0]);
                    listEvents[iIndex].CameraID = _cameraId;
                }
                return listEvents;
            }
        }
        #endregion 
        #region public List<Event> SelectRangeByTypeID(string EventTypeID, string EventTimeFrom, string EventTimeTo)
        /// <summary>
        /// Adds an EventTypeID filter to the time range. The id is bound as a string and converted
        /// by SQL Server to the column's numeric type, so a non-numeric string raises a conversion
        /// error.
        /// </summary>
        public List<Event> SelectRangeByTypeID(string EventTypeID, string EventTimeFrom, string EventTimeTo)
        {
            using (SqlCommand command = m_connection.CreateCommand())
            {
                string eventDateTimeRange = "@EventTimeFrom AND @EventTimeTo";
                AddParameter(command, "@EventTimeFrom", EventTimeFrom);
                AddParameter(command, "@EventTimeTo", EventTimeTo);
                AddParameter(command, "@EventTypeID", EventTypeID);

                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = string.Format("SELECT c.StartRecord, c.EndRecord, c.EventTime, c.EventTypeID, c.EventDescription, c.EventID \n" +
                            "FROM Events c with(Nolock) \n" +
                         "WHERE c.EventTime BETWEEN {0} AND c.EventTypeID = @EventTypeID", eventDateTimeRange);


                List<Event> listEvents = ExecuteReader(command);
                
                for (int iIndex = 0; iIndex < listEvents.Count; iIndex++)
                {
                    List<string> _cameraId = SelectCamerasFromEventByEventID(listEvents[iIndex].CameraID[0]);
                    listEvents[iIndex].CameraID = _cameraId;
                }
                return listEvents;
                
            }
        }
        #endregion

        #region  public List<Event> SelectRange(string EventtypeID, string EventDescription, string EventTimeFrom, string EventTimeTo)
        /// <summary>
        /// Time range, exact description equality (not LIKE) and type id must all hold for a row to
        /// be returned.
        /// </summary>
        public List<Event> SelectRange(string EventtypeID, string EventDescription, string EventTimeFrom, string EventTimeTo)
        {
              using (SqlCommand command = m_connection.CreateCommand())
            {
                string eventDateTimeRange = "@EventTimeFrom AND @EventTimeTo";
                AddParameter(command, "@EventTimeFrom", EventTimeFrom);
                AddParameter(command, "@EventTimeTo", EventTimeTo);
                AddParameter(command, "@EventDescription", EventDescription);
                AddParameter(command, "@EventTypeID", EventtypeID);

                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = string.Format("SELECT c.StartRecord, c.EndRecord, c.EventTime, c.EventTypeID, c.EventDescription,c.EventID \n" +
                                  "FROM Events c with(Nolock) \n" +
                         "WHERE c.EventTime BETWEEN {0} AND c.EventDescription = @EventDescription AND c.EventTypeID = @EventTypeID", eventDateTimeRange);


                List<Event> listEvents = ExecuteReader(command);
                
                for (int iIndex = 0; iIndex < listEvents.Count; iIndex++)
                {
                    List<string> _cameraId = SelectCamerasFromEventByEventID(listEvents[iIndex].CameraID[0]);
                    listEvents[iIndex].CameraID = _cameraId;
                }
                return listEvents;
            }
        }
        #endregion

        #region public List<Event> SelectRange(string EventtypeID, string EventZoneNameDescription, string AnalyticsEventFeatureDescription, string EventTimeFrom, string EventTimeTo)
        public List<Event> SelectRange(string EventtypeID, string EventZoneNameDescription, string AnalyticsEventFeatureDescription, string EventTimeFrom, string EventTimeTo)
        {
            // Column 4 is ZoneName, so NewEvent takes the zone name as the description. Column 5,
            // EventID, feeds the camera lookup below.
            string queryString = "SELECT " +
            " c.StartRecord, c.EndRecord, c.EventTime, c.EventTypeID, e.ZoneName, c.EventID " +

            "FROM dbo.Events c " +
            "INNER JOIN dbo.AnalyticsEventType d ON c.AnalyticsEventTypeId = d.AnalyticsEventTypeId " +
            "INNER JOIN dbo.AnalyticsZone e ON c.AnalyticsZoneID = e.AnalyticsZoneId " +
            "WHERE (c.EventTime BETWEEN {0} "+ 
                (EventZoneNameDescription == "" ? 
                "AND (e.ZoneName LIKE @ZoneName + '%')"
                : "AND ((e.ZoneName = @ZoneName) OR (c.EventDescription = @ZoneName))"
                ) +
            "AND c.EventTypeID = @EventTypeID AND d.Description LIKE @FeatureDescription + '%')"; 
            


            using (SqlCommand command = m_connection.CreateCommand())
            {
                string eventDateTimeRange = "@EventTimeFrom AND @EventTimeTo";
                AddParameter(command, "@EventTimeFrom", EventTimeFrom);
                AddParameter(command, "@EventTimeTo", EventTimeTo);
                AddParameter(command, "@ZoneName", EventZoneNameDescription);
                AddParameter(command, "@EventTypeID", EventtypeID);
                AddParameter(command, "@FeatureDescription", AnalyticsEventFeatureDescription);
                command.CommandType = System.Data.CommandType.Text;
                // string.Format substitutes only {0} here, so the query text must contain no other
                // braces.
                command.CommandText = string.Format(queryString, eventDateTimeRange);

                List<Event> listEvents = ExecuteReader(command);
                
                for (int iIndex = 0; iIndex < listEvents.Count; iIndex++)
                {
                    List<string> _cameraId = SelectCamerasFromEventByEventID(listEvents[iIndex].CameraID[0]);
                    listEvents[iIndex].CameraID = _cameraId;
                }
                return listEvents;
            }
        }
        #endregion 

        #region public Event Select(string EventTime)
        /// <summary>
        /// The camera join gives an event with several cameras several rows, and SingleRow maps
        /// only the first, so the returned Event lists one camera. Returns null when no row has
        /// exactly this EventTime.
        /// </summary>
        public Event Select(string EventTime)
        {
            string sQry = "SELECT c.StartRecord, c.EndRecord, c.EventTime, c.EventTypeID, c.EventDescription, m.CameraID, AnalyticsZone.ZoneName \n" +
                         "FROM Events AS c WITH (Nolock) \n" +
                         "INNER JOIN EventCameras AS m WITH (Nolock) ON c.EventID = m.EventID \n" +
                         "LEFT OUTER JOIN AnalyticsZone ON c.AnalyticsZoneID = AnalyticsZone.AnalyticsZoneId \n" +
                         "WHERE c.EventTime = @EventTime";
            using (SqlCommand command = new SqlCommand(sQry, m_connection))
            {
                command.CommandType = System.Data.CommandType.Text;
                command.Parameters.Add(EventParameter.EventTime()).Value = EventTime;

                return ExecuteReaderSingleRow(command);

            }
        }
        #endregion
        #region public List<string> SelectEventDescriptions()
        /// <summary>
        /// DISTINCT keeps one NULL entry, which DBNull.ToString turns into an empty string. The
        /// FieldCount loop appends one string per column, and this query has one column, so there
        /// is one string per row. The catch only rethrows, so errors still propagate after the
        /// reader and connection are closed.
        /// </summary>
        public List<string> SelectEventDescriptions()
        {
            string sQry = "SELECT DISTINCT EventDescription FROM Events";
            List<string> list = new List<string>();
            using (SqlCommand command = new SqlCommand(sQry, m_connection))
            {
                bool bOpenConnection = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                for (int i = 0; i < reader.FieldCount; i++)
                                {
                                    list.Add(reader[i].ToString());

                                }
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
                finally
                {
                    if (bOpenConnection == false)
                        Close();
                }
            }
        }
        #endregion
        #region public List<string> SelectEventDescriptions(string EventTypeID)
        public List<string> SelectEventDescriptions(string EventTypeID)
        {

              

             // A null type id falls back to the unfiltered overload. Otherwise the id is bound as
             // a string and converted server-side.
             if (EventTypeID == null) { return SelectEventDescriptions(); }

            string sQry = "SELECT DISTINCT EventDescription FROM Events WHERE EventTypeID = @EventTypeID";
            List<string> list = new List<string>();
            using (SqlCommand command = new SqlCommand(sQry, m_connection))
            {
                AddParameter(command, "@EventTypeID", EventTypeID);
                bool bOpenConnection = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                for (int i = 0; i < reader.FieldCount; i++)
                                {
                                    list.Add(reader[i].ToString());
                                }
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
                finally
                {
                    if (bOpenConnection == false)
                        Close();
                }
            }
        }
        #endregion
        #region public List<string> SelectCamerasFromEventByEventID(string EventID)
        /// <summary>
        /// Returns every CameraID of one event as strings. There is no ORDER BY, so the order is
        /// whatever the server returns, and an unknown id gives an empty list. The range selects
        /// call this once per event, and each call may open and close the connection.
        /// </summary>
        public List<string> SelectCamerasFromEventByEventID(string EventID)
        {

            string sQry = "SELECT CameraID FROM EventCameras WHERE EventID = @EventID"; 
            List<string> list = new List<string>();
            using (SqlCommand command = new SqlCommand(sQry, m_connection))
            {
                AddParameter(command, "@EventID", EventID);
                bool bOpenConnection = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                for (int i = 0; i < reader.FieldCount; i++)
                                {
                                    list.Add(reader[i].ToString());
                                    
                                }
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
                finally
                {
                    if (bOpenConnection == false)
                        Close();
                }
            }
        }
        #endregion
     
        #region public List<string> SelectAnalyticsEventDescriptions()
        /// <summary>
        /// Returns the distinct zone names used by any event. The inner join skips events whose
        /// AnalyticsZoneID is NULL or has no zone row.
        /// </summary>
        public List<string> SelectAnalyticsEventDescriptions()
        {
            string sQry = "SELECT DISTINCT dbo.AnalyticsZone.ZoneName FROM dbo.Events INNER JOIN dbo.AnalyticsZone ON dbo.Events.AnalyticsZoneID = dbo.AnalyticsZone.AnalyticsZoneId";
            List<string> list = new List<string>();
            using (SqlCommand command = new SqlCommand(sQry, m_connection))
            {
                bool bOpenConnection = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                for (int i = 0; i < reader.FieldCount; i++)
                                {
                                    list.Add(reader[i].ToString());

                                }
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
                finally
                {
                    if (bOpenConnection == false)
                        Close();
                }
            }
        }
        #endregion

        #region public List<string> SelectAnalyticsEventDescriptions(string EventTypeID)
        public List<string> SelectAnalyticsEventDescriptions(string EventTypeID)
        {



            // A null type id means no filter, and all referenced zone names are returned.
            if (EventTypeID == null) { return SelectAnalyticsEventDescriptions(); }

            // Same join as the unfiltered overload, limited to events whose type matches the bound
            // id.
            string sQry = "SELECT DISTINCT dbo.AnalyticsZone.ZoneName FROM dbo.Events INNER JOIN dbo.AnalyticsZone ON dbo.Events.AnalyticsZoneID = dbo.AnalyticsZone.AnalyticsZoneId WHERE EventTypeID = @EventTypeID";
            List<string> list = new List<string>();
            using (SqlCommand command = new SqlCommand(sQry, m_connection))
            {
                AddParameter(command, "@EventTypeID", EventTypeID);
                bool bOpenConnection = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                for (int i = 0; i < reader.FieldCount; i++)
                                {
                                    list.Add(reader[i].ToString());
                                }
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
                finally
                {
                    if (bOpenConnection == false)
                        Close();
                }
            }
        }
        #endregion


        #endregion

        #region Insert/Update/Delete Methods

        #region public int Save(Event value)
        /// <summary>
        /// Passes Insert and Update as delegates to the inherited three-argument Save and returns
        /// its result.
        /// </summary>
        public int Save(Event value)
        {
            return this.Save(value, this.Insert, this.Update);
        }
        #endregion

        #region public int Insert(Event value)
        /// <summary>
        /// Computes a recording window for the event's trigger. spGetTriggerCameras lists the
        /// trigger's cameras with pre- and post-alarm seconds, and the window runs from now minus
        /// the largest pre-alarm to now plus the largest post-alarm. Cameras with (pre 10, post 30)
        /// and (pre 5, post 60) give [now-10s, now+60s] as ToString strings. Rows whose fields do
        /// not parse are skipped, and with no usable row both strings stay empty.
        /// </summary>
        public string[] GetEventRecordingRange(Event value)
        {
            string[] minMaxTimes = { String.Empty, String.Empty };
            
            string sQry =  "spGetTriggerCameras";
            DateTime minStartTime = DateTime.MaxValue;
            DateTime maxEndTime = DateTime.MinValue;
            // Reading the clock once measures every camera from the same instant.
            DateTime curtime = DateTime.Now;
            SqlCommand command = new SqlCommand(sQry, m_connection, m_transaction);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@triggerID", SqlDbType.Int).Value = value.TriggerID;
            DataTable dtTriggerCameras = new DataTable();
            // SqlDataAdapter.Fill opens the connection itself when it is closed and closes it
            // again afterward, so this method does not call EnsureOpen.
            SqlDataAdapter DA = new SqlDataAdapter(command);
            DA.Fill(dtTriggerCameras);
            foreach (DataRow row in dtTriggerCameras.Rows)
            {
                int cameraId = -1;
                int iPre = -1;
                int iPost = -1;
                bool bValid = true;
                 // Parsing via ToString accepts any column whose text is an integer. DBNull
                 // becomes "", fails to parse and marks the row invalid.
                 if ((Int32.TryParse(row["CameraID"].ToString(), out cameraId)) == false) { bValid = false; };
                 if ((Int32.TryParse(row["PreAlarm"].ToString(), out iPre)) == false) { bValid = false; };
                 if ((Int32.TryParse(row["PostAlarm"].ToString(), out iPost)) == false) { bValid = false; };
               if (bValid)
               {
                    // Pre-alarm seconds are subtracted and post-alarm seconds added, so a negative
                    // value moves that bound the other way.
                    DateTime cameraStartTime = curtime.AddSeconds(iPre * -1);
                    DateTime cameraEndTime = curtime.AddSeconds(iPost);
                    if (cameraStartTime < minStartTime) { minStartTime = cameraStartTime; }
                    if (cameraEndTime > maxEndTime) { maxEndTime = cameraEndTime; }
                    // The strings are refreshed after each valid row, so they always hold the
                    // running minimum and maximum.
                    minMaxTimes[0] = minStartTime.ToString();
                    minMaxTimes[1] = maxEndTime.ToString();
                }
            }

            return minMaxTimes;
        }


        /// <summary>
        /// Records a triggered event through spTriggerEvent with the trigger id and the three
        /// times. Any exception is swallowed and reported as 0; otherwise the method returns 1,
        /// however many rows the procedure affected.
        /// </summary>
        public int Insert(Event value)
        {
            
            string sQry = "spTriggerEvent" ;
            bool bSucess = false;
            try
            {
                SqlCommand command = new SqlCommand(sQry, m_connection,m_transaction);
                command.CommandType = System.Data.CommandType.StoredProcedure;
                command.Parameters.Add("@triggerID", SqlDbType.Int).Value = value.TriggerID;
                // SqlClient converts the string times to DateTime when the command executes. A
                // string that does not parse throws, and the catch turns that into a 0 result.
                command.Parameters.Add("@startRecord", SqlDbType.DateTime).Value = value.StartRecord;
                command.Parameters.Add("@endRecord", SqlDbType.DateTime).Value = value.EndRecord;
                command.Parameters.Add("@eventTime", SqlDbType.DateTime).Value = value.EventTime;
                command.ExecuteNonQuery();
                bSucess = true;

            }
            catch 
            { 
            }
            if (bSucess == false)
            {
                return 0;
            }
            else
            {
                return 1;
            }
      }

        public int Insert(Event value, Boolean bIgnoreTriggersSetup)
        {
            string sQry = "INSERT INTO [dbo].[Events] \n" +
                            "( StartRecord, EndRecord, EventTime, EventTypeID, EventDescription ) \n" +
                            "VALUES \n" +
                            " ( @StartRecord \n" +
                            ", @EndRecord \n" +
                            ", @EventTime \n" +
                            ", @EventTypeID \n" +
                            ", @EventDescription \n" +
                            ") \n" +
                            "SELECT @@IDENTITY FROM Events";

            SqlCommand command = new SqlCommand(sQry, m_connection, m_transaction);

            command.Parameters.AddRange(new SqlParameter[] { EventParameter.StartRecord(), EventParameter.EndRecord(), EventParameter.EventTime(), EventParameter.EventTypeID(), EventParameter.EventDescription() });
            
            // The string indexers find parameters by name, so the EventParameter factories must
            // produce exactly these names or the lookup throws.
            command.Parameters["@StartRecord"].Value = value.StartRecord;
            command.Parameters["@EndRecord"].Value = value.EndRecord;
            command.Parameters["@EventTime"].Value = value.EventTime;
            command.Parameters["@EventTypeID"].Value = value.EventTypeID;
            command.Parameters["@EventDescription"].Value = value.EventDescription;

            var eventId = this.ExecuteScalar(command);
            
            int returnValue = (eventId == null) ? 0 : 1;

            return returnValue;
        }
        #endregion

        #region public int Update(Event value)
        /// <summary>
        /// Rows are located by EventTime and the same value is written back, so this method cannot
        /// change an event's time, and every row sharing that time is updated. Returns the
        /// inherited ExecuteNonQuery result.
        /// </summary>
        public int Update(Event value)
        {
            string sQry =  "UPDATE Events SET \n" +
                             "   EndRecord = @EndRecord \n" +
                            ", EventTime = @EventTime \n" +
                            ", EventTypeID = @EventTypeID \n" +
                            ", EventDescription = @EventDescription \n" +
                            "WHERE EventTime = @EventTime";

            SqlCommand command = new SqlCommand(sQry, m_connection,m_transaction);

            command.Parameters.AddRange(new SqlParameter[] { EventParameter.EndRecord(), EventParameter.EventTime(), EventParameter.StartRecord(), EventParameter.EventTypeID(), EventParameter.EventDescription() });

            command.Parameters["@StartRecord"].Value = value.StartRecord;
            command.Parameters["@EndRecord"].Value = value.EndRecord;
            command.Parameters["@EventTime"].Value = value.EventTime;
            command.Parameters["@EventTypeID"].Value = value.EventTypeID;
            command.Parameters["@EventDescription"].Value = value.EventDescription;
          
            return ExecuteNonQuery(command);
        }
        #endregion

        #region public int Delete(Event value)
        public int Delete(Event value)
        {
            // Deletes by the event's EventTime, so every row with that time is removed, not only
            // this event.
            return this.Delete(value.EventTime);
        }
        #endregion

        #region public int Delete(string EventTime)
        /// <summary>
        /// Exact-match delete on EventTime, returning the inherited ExecuteNonQuery result.
        /// </summary>
        public int Delete(string EventTime)
        {
            string sQry = "DELETE FROM Events \n" + 
                         " WHERE EventTime = @EventTime";

            SqlCommand command = new SqlCommand(sQry, m_connection, m_transaction);
            command.Parameters.Add(EventParameter.EventTime());
            command.Parameters["@EventTime"].Value = EventTime;
            return ExecuteNonQuery(command);
        }
        #endregion

        #region public int DeleteRange(string EventTimeFrom, string EventTimeTo)
        /// <summary>
        /// Deletes every event whose EventTime falls within the range, both ends included. Only the
        /// parameter names are formatted into the text.
        /// </summary>
        public int DeleteRange(string EventTimeFrom, string EventTimeTo)
        {
            string eventDateTimeRange = "@EventTimeFrom AND @EventTimeTo";

            string sQry = "DELETE FROM Events \n" + 
                         " WHERE EventTime BETWEEN {0}";
            SqlCommand command = new SqlCommand(sQry, m_connection, m_transaction);
            command.CommandType = System.Data.CommandType.Text;
            command.CommandText = string.Format("DELETE FROM Events \n" +
                         " WHERE EventTime BETWEEN {0}", eventDateTimeRange);
            // A null bound becomes '' through AddParameter. SQL Server converts '' to 1900-01-01
            // for datetime, so a null From covers every earlier stored date.
            AddParameter(command, "@EventTimeFrom", EventTimeFrom);
            AddParameter(command, "@EventTimeTo", EventTimeTo);
            return ExecuteNonQuery(command);
        }
        #endregion
       #endregion

        #region public List<object> GetEventTypes()
        /// <summary>
        /// Returns a flat list that alternates id and description objects per row, such as [id1,
        /// desc1, id2, desc2], so callers must read it in pairs. Values come back as the reader's
        /// objects, including DBNull for NULLs.
        /// </summary>
        public List<object> GetEventTypes()
        {
            string sQry = "SELECT EventTypeID, Description FROM EventType";

            List<object> list = new List<object>();
            using (SqlCommand command = new SqlCommand(sQry, m_connection))
            {
                bool bOpenConnection = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {


                                for (int i = 0; i < reader.FieldCount; i++)
                                {

                                    list.Add(reader[i]);
                                }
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
                finally
                {
                    if (bOpenConnection == false)
                        Close();
                }
            }
        }
        #endregion

        #region public List<AnalyticsEventType> GetAnalyticsEventTypes()
        /// <summary>
        /// The table is named by database, schema and table, so the query works whatever the
        /// connection's current database is. A row is kept only when its id is above zero and its
        /// description is not blank.
        /// </summary>
        public List<AnalyticsEventType> GetAnalyticsEventTypes()
        {
            string command = "SELECT [AnalyticsEventTypeId] "; 
            command += " ,[Description] "; 
            command += ",[UserDescription] "; 
            command += " FROM [SCDVREvent].[dbo].[AnalyticsEventType] ";
            List<AnalyticsEventType> list = new List<AnalyticsEventType>();
            using (SqlCommand commandEventType = new SqlCommand(command, m_connection))
            {
                bool bOpenConnection = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = commandEventType.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                short iAnalyticsEventTypeId = 0;
                                string sDescription = "";
                                string sUserDescription = "";
                                try
                                {
                                    // GetByte requires a tinyint column. A NULL or other type
                                    // throws and is treated as id 0, which the filter below drops.
                                    // The byte widens to short implicitly.
                                    iAnalyticsEventTypeId = reader.GetByte(0);
                                }
                                catch (Exception)
                                {
                                    iAnalyticsEventTypeId = 0;
                                }
                                try
                                {
                                    // A NULL description or user description throws and is
                                    // replaced by "". A blank description drops the row; a blank
                                    // user description does not.
                                    sDescription = reader.GetString(1);
                                }
                                catch (Exception)
                                {
                                    sDescription = "";
                                }
                                try
                                {
                                    sUserDescription = reader.GetString(2);
                                }
                                catch (Exception)
                                {
                                    sUserDescription = "";
                                }
                                if ((iAnalyticsEventTypeId > 0) && (sDescription.Trim() != ""))
                                {
                                    AnalyticsEventType analyticsEventType = new AnalyticsEventType(iAnalyticsEventTypeId,sDescription, sUserDescription);

                                    list.Add(analyticsEventType);
                                }
                                


                                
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
                finally
                {
                    if (bOpenConnection == false)
                        Close();
                }
            }
        }
        #endregion
        
        #region public List<AnalyticsEventType> GetAnalyticsEventTypes(eventTypeID)
        /// <summary>
        /// Returns only the analytics event types that occur on events of the given type, with
        /// DISTINCT removing repeats from the join. The same per-column fallbacks and filter as the
        /// unfiltered overload apply.
        /// </summary>
        public List<AnalyticsEventType> GetAnalyticsEventTypes(string EventTypeID)
        {
            string command = "SELECT DISTINCT\tdbo.AnalyticsEventType.AnalyticsEventTypeId "; 
            command += " , dbo.AnalyticsEventType.Description , dbo.AnalyticsEventType.UserDescription ";
            command += " FROM dbo.Events  ";
            command +=  " INNER JOIN dbo.AnalyticsEventType ON ";
            command  = command + " dbo.Events.AnalyticsEventTypeId = dbo.AnalyticsEventType.AnalyticsEventTypeId WHERE dbo.Events.EventTypeID = @EventTypeID"; 
            
            List<AnalyticsEventType> list = new List<AnalyticsEventType>();
            using (SqlCommand commandEventType = new SqlCommand(command, m_connection))
            {
                AddParameter(commandEventType, "@EventTypeID", EventTypeID);
                bool bOpenConnection = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = commandEventType.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                short iAnalyticsEventTypeId = 0;
                                string sDescription = "";
                                string sUserDescription = "";
                                try
                                {
                                    iAnalyticsEventTypeId = reader.GetByte(0);
                                }
                                catch (Exception)
                                {
                                    iAnalyticsEventTypeId = 0;
                                }
                                try
                                {
                                    sDescription = reader.GetString(1);
                                }
                                catch (Exception)
                                {
                                    sDescription = "";
                                }
                                try
                                {
                                    sUserDescription = reader.GetString(2);
                                }
                                catch (Exception)
                                {
                                    sUserDescription = "";
                                }
                                if ((iAnalyticsEventTypeId > 0) && (sDescription.Trim() != ""))
                                {
                                    AnalyticsEventType analyticsEventType = new AnalyticsEventType(iAnalyticsEventTypeId,sDescription, sUserDescription);

                                    list.Add(analyticsEventType);
                                }

                                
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
                finally
                {
                    if (bOpenConnection == false)
                        Close();
                }
            }
        }
        #endregion
    }
}
