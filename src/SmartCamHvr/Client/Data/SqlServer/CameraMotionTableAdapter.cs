using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    /// <summary>
    /// This class is used to retrieve and persist <see cref="CameraMotion"/> instances.
    /// </summary>
    internal class CameraMotionTableAdapter : SqlTableAdapter
    {

        #region Static methods
        /// <summary>
        /// Saves the <see cref="CameraMotion"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="connection">The connection used by the adapter.</param>
        /// <returns>The record saved</returns>
        /// <remarks>
        /// The <see cref="CameraMotion"/> can be an insert, update or delete depending on the state of the object.
        /// </remarks>
        /// <exception cref="System.InvalidOperationException">When the state of the object is unreconized.</exception>
        public static int Save(CameraMotion value, SqlConnection connection)
        {
            // If the connection already has a local transaction pending, use the overload that
            // takes it. A command without that transaction fails on such a connection.
            return Save(value, connection, null);
        }
        /// <summary>
        /// Saves the <see cref="CameraMotion"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="connection">The connection used by the adapter.</param>
        /// <param name="transaction">The transaction used by the adapter.</param>
        /// <returns>The record saved</returns>
        /// <remarks>
        /// The <see cref="CameraMotion"/> can be an insert, update or delete based on the state of the object.
        /// </remarks>
        /// <exception cref="System.InvalidOperationException">When the state of the object is unreconized.</exception>
        public static int Save(CameraMotion value, SqlConnection connection, SqlTransaction transaction)
        {
            // Each static helper builds a throwaway adapter around the given connection and
            // transaction and disposes it after the one call.
            using (CameraMotionTableAdapter adapter = new CameraMotionTableAdapter(connection, transaction))
            {
                return adapter.Save(value);
            }
        }
        /// <summary>
        /// Inserts the <see cref="CameraMotion"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="connection">The connection used by the adapter.</param>
        /// <returns>The record inserted.</returns>
        public static int Insert(CameraMotion value, SqlConnection connection)
        {
            return Insert(value, connection, null);
        }
        /// <summary>
        /// Inserts the <see cref="CameraMotion"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="connection">The connection used by the adapter.</param>
        /// <param name="transaction">The transaction used by the adapter.</param>
        /// <returns>The record inserted.</returns>
        public static int Insert(CameraMotion value, SqlConnection connection, SqlTransaction transaction)
        {
            using (CameraMotionTableAdapter adapter = new CameraMotionTableAdapter(connection, transaction))
            {
                return adapter.Insert(value);
            }
        }
        /// <summary>
        /// Updates the <see cref="CameraMotion"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="connection">The connection used by the adapter.</param>
        /// <returns>The record updated.</returns>
        public static int Update(CameraMotion value, SqlConnection connection)
        {
            return Update(value, connection, null);
        }
        /// <summary>
        /// Updates the <see cref="CameraMotion"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="connection">The connection used by the adapter.</param>
        /// <param name="transaction">The transaction used by the adapter.</param>
        /// <returns>The record updated.</returns>
        public static int Update(CameraMotion value, SqlConnection connection, SqlTransaction transaction)
        {
            using (CameraMotionTableAdapter adapter = new CameraMotionTableAdapter(connection, transaction))
            {
                return adapter.Update(value);
            }
        }
        /// <summary>
        /// Deletes the <see cref="CameraMotion"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="connection">The connection.</param>
        /// <returns>The record deleted.</returns>
        public static int Delete(CameraMotion value, SqlConnection connection)
        {
            return Delete(value, connection, null);
        }
        /// <summary>
        /// Deletes the <see cref="CameraMotion"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="transaction">The transaction.</param>
        /// <returns>The record deleted.</returns>
        public static int Delete(CameraMotion value, SqlConnection connection, SqlTransaction transaction)
        {
            using (CameraMotionTableAdapter adapter = new CameraMotionTableAdapter(connection, transaction))
            {
                return adapter.Delete(value);
            }
        }

        /// <summary>
        /// Deletes the <see cref="CameraMotion"/>.
        /// </summary>
        /// <param name="cameraID">The cameraID key.</param>
        /// <param name="connection">The connection.</param>
        /// <returns>The record deleted.</returns>
        public static int Delete(int cameraID, SqlConnection connection)
        {
            return Delete(cameraID, connection, null);
        }
        /// <summary>
        /// Deletes the <see cref="CameraMotion"/>.
        /// </summary>
        /// <param name="cameraID">The cameraID key.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="transaction">The transaction.</param>
        /// <returns>The record deleted.</returns>
        public static int Delete(int cameraID, SqlConnection connection, SqlTransaction transaction)
        {
            using (CameraMotionTableAdapter adapter = new CameraMotionTableAdapter(connection, transaction))
            {
                return adapter.Delete(cameraID);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CameraMotionTableAdapter"/> class.
        /// </summary>
        public CameraMotionTableAdapter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CameraMotionTableAdapter"/> class.
        /// </summary>
        public CameraMotionTableAdapter(SqlConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CameraMotionTableAdapter"/> class.
        /// </summary>
        public CameraMotionTableAdapter(SqlConnection connection, SqlTransaction transaction)
            : base(connection, transaction)
        {
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Reads columns by position, so every SELECT in this class must keep this order: CameraID,
        /// Width, Height, Motion, UsePerCellSettings, PerCellSettings, GlobalSensitivity,
        /// GlobalThreshold. Width and Height are read as int and narrowed to short, so in the
        /// default unchecked context 40000 becomes -25536. No column may be NULL. GetInt32,
        /// GetInt16, GetBoolean and SqlBinary.Value all throw on NULL. GetInt16 needs a smallint
        /// column and GetInt32 needs an int column, or an InvalidCastException is thrown.
        /// </summary>
        private CameraMotion NewCameraMotion(SqlDataReader reader)
        {
            int index = 0;
            return new CameraMotion(
            reader.GetInt32(index++)
            , (short)reader.GetInt32(index++)
            , (short)reader.GetInt32(index++)
            , reader.GetSqlBinary(index++).Value
            , reader.GetBoolean(index++)
            , reader.GetSqlBinary(index++).Value
            , reader.GetInt16(index++)
            , reader.GetInt16(index++)
            );
        }

        /// <summary>
        /// Returns null when no row matches. If more than one row matches, only the first is
        /// mapped.
        /// </summary>
        private CameraMotion ExecuteReaderSingleRow(SqlCommand command)
        {
            bool opened = this.EnsureOpen();

            try
            {
                using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.SingleRow))
                {
                    try
                    {
                        // An empty result returns null without reading, so callers must check for
                        // null instead of catching an exception.
                        Boolean reading = reader.HasRows;
                        if (reading == true)
                        {
                            reading = reader.Read();
                        }

                        if (reading == false)
                        {
                            return null;
                        }
                        else
                        {
                            return this.NewCameraMotion(reader);
                        }
                    }
                    finally
                    {
                        reader.Close();
                    }
                }
            }
            finally
            {
                if (false == opened)
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Returns an empty list, never null, when nothing matches.
        /// </summary>
        private List<CameraMotion> ExecuteReader(SqlCommand command)
        {
            bool opened = this.EnsureOpen();

            try
            {
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    try
                    {
                        List<CameraMotion> collection = new List<CameraMotion>();

                        while (reader.Read() == true)
                        {
                            collection.Add(this.NewCameraMotion(reader));
                        }
                        return collection;
                    }
                    finally
                    {
                        reader.Close();
                    }
                }
            }
            finally
            {
                if (false == opened)
                {
                    this.Close();
                }
            }
        }

        #endregion

        #region SelectAll

        /// <summary>
        /// Selects all of the <see cref="CameraMotion"/>.
        /// </summary>
        /// <returns>
        /// A list.
        /// </returns>
        public List<CameraMotion> SelectAll()
        {
            // Column order must match the ordinals in NewCameraMotion. DateType is not selected.
            const string commandText = @"SELECT 
   CameraID 
, Width 
, Height 
, Motion 
, UsePerCellSettings 
, PerCellSettings 
, GlobalSensitivity 
, GlobalThreshold 
FROM [dbo].[CameraMotion]";

            using (SqlCommand command = new SqlCommand(commandText, m_connection, m_transaction))
            {
                return this.ExecuteReader(command);
            }
        }

        /// <summary>
        /// Selects the <see cref="CameraMotion"/>s for the
        /// specified IDs.
        /// </summary>
        /// <param name="cameraIds">The camera IDs.</param>
        public List<CameraMotion> SelectAll(IList<int> cameraIds)
        {
            // An empty IN() list is a SQL syntax error, so no query is sent for zero IDs.
            if (cameraIds.Count == 0)
            {
                return new List<CameraMotion>();
            }
            if (cameraIds.Count == 1)
            {
                CameraMotion single = this.Select(cameraIds[0]);
                if (single == null)
                {
                    return new List<CameraMotion>();
                }
                return new List<CameraMotion>(
                    new CameraMotion[]
                    {
                        single
                    }
                    );
            }

            // Each ID gets its own numbered parameter, so the values never enter the SQL text.
            // Three IDs produce "@CameraID0, @CameraID1, @CameraID2". SQL Server accepts at most
            // 2100 parameters per request, which limits how many IDs one call can take. Duplicate
            // IDs match a row only once, so the result can be shorter than the input.
            using (SqlCommand command = this.m_connection.CreateCommand())
            {
                command.Transaction = m_transaction;
                StringBuilder cameras = new StringBuilder();
                for (int i = 0; i < cameraIds.Count; i++)
                {
                    // The prefix already starts with @, so appending the index gives a valid
                    // parameter name.
                    const string CameraIDParameterPreFix = CameraMotionParameter.DefaultName.CameraID;
                    const string separator = ", ";
                    SqlParameter parameter = 
                        CameraMotionParameter.CameraID(
                        CameraIDParameterPreFix + i.ToString()
                        );

                    parameter.Value = cameraIds[i];
                    command.Parameters.Add(parameter);

                    if (i > 0)
                    {
                        cameras.Append(separator);
                    }
                    cameras.Append(parameter.ParameterName);
                }
                command.CommandType = CommandType.Text;
                command.CommandText = string.Format(
                    @"SELECT 
   CameraID 
, Width 
, Height 
, Motion 
, UsePerCellSettings 
, PerCellSettings 
, GlobalSensitivity 
, GlobalThreshold 
FROM [dbo].[CameraMotion] 
WHERE CameraID IN({0})"
                    , cameras.ToString()
                    );
                cameras = null;

                return this.ExecuteReader(command);
            }
        }
        #endregion

        #region Select

        /// <summary>
        /// Selects a single record from the <see cref="CameraMotion"/> using
        /// the primary key.
        /// </summary>
        /// <param name="cameraID">The cameraID key.</param>
        /// <returns>
        /// An instance.
        /// </returns>
        public CameraMotion Select(int cameraID)
        {
            const string commandText = @"SELECT 
   CameraID 
, Width 
, Height 
, Motion 
, UsePerCellSettings 
, PerCellSettings 
, GlobalSensitivity 
, GlobalThreshold 
FROM [dbo].[CameraMotion] 
WHERE CameraID = @CameraID";

            using (SqlCommand command = new SqlCommand(commandText, m_connection, m_transaction))
            {
                SqlParameter param0 = CameraMotionParameter.CameraID();
                command.Parameters.Add(param0);
                param0.Value = cameraID;
                return this.ExecuteReaderSingleRow(command);
            }
        }
        #endregion

        #region Insert

        /// <summary>
        /// Saves the <see cref="CameraMotion"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The number of records affected.</returns>
        public int Save(CameraMotion value)
        {
            return this.Save<CameraMotion>(value, this.Insert, this.Update);
        }

        /// <summary>
        /// Inserts the <see cref="CameraMotion"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The number of records affected.</returns>
        public int Insert(CameraMotion value)
        {
            // DateType is always written as 0 here, and Update never changes it.
            const string commandText = @"INSERT INTO [dbo].[CameraMotion] 
( CameraID, DateType 
, Width, Height, Motion 
, UsePerCellSettings 
, PerCellSettings 
, GlobalSensitivity 
, GlobalThreshold 
) 
VALUES 
( @CameraID, 0 
, @Width, @Height, @Motion 
, @UsePerCellSettings 
, @PerCellSettings 
, @GlobalSensitivity 
, @GlobalThreshold 
)";

            // The command carries m_transaction so that it joins the adapter's transaction when
            // one was given.
            SqlCommand command = new SqlCommand(commandText, m_connection, m_transaction);
            command.Parameters.AddRange(new SqlParameter[] {
                CameraMotionParameter.CameraID()
                , CameraMotionParameter.Width()
                , CameraMotionParameter.Height()
                , CameraMotionParameter.Motion()
                , CameraMotionParameter.UsePerCellSettings()
                , CameraMotionParameter.PerCellSettings()
                , CameraMotionParameter.GlobalSensitivity()
                , CameraMotionParameter.GlobalThreshold()
                });

            // Values are set by name, so the order of the AddRange list does not matter. Update
            // adds CameraID last but sets it first.
            command.Parameters[CameraMotionParameter.DefaultName.CameraID].Value = value.CameraID;
            command.Parameters[CameraMotionParameter.DefaultName.Width].Value = value.Width;
            command.Parameters[CameraMotionParameter.DefaultName.Height].Value = value.Height;
            // A null Motion or CellSettings array makes the command fail with a missing-parameter
            // error. Only DBNull.Value stores NULL.
            command.Parameters[CameraMotionParameter.DefaultName.Motion].Value = value.Motion;
            // The property names UseCellSettings and CellSettings differ from the column names
            // UsePerCellSettings and PerCellSettings.
            command.Parameters[CameraMotionParameter.DefaultName.UsePerCellSettings].Value = value.UseCellSettings;
            command.Parameters[CameraMotionParameter.DefaultName.PerCellSettings].Value = value.CellSettings;
            command.Parameters[CameraMotionParameter.DefaultName.GlobalSensitivity].Value = value.GlobalSensitivity;
            command.Parameters[CameraMotionParameter.DefaultName.GlobalThreshold].Value = value.GlobalThreshold;

            return this.ExecuteNonQuery(command);
        }
        #endregion

        #region Update

        /// <summary>
        /// Updates the <see cref="CameraMotion"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The number of records affected.</returns>
        public int Update(CameraMotion value)
        {
            // Affects 0 rows, without an error, when no row has this CameraID.
            const string commandText = @"UPDATE [dbo].[CameraMotion] SET 
-- The DateType column is not used. 
  Width = @Width 
, Height = @Height 
, Motion = @Motion 
, UsePerCellSettings = @UsePerCellSettings 
, PerCellSettings = @PerCellSettings 
, GlobalSensitivity = @GlobalSensitivity 
, GlobalThreshold = @GlobalThreshold 
WHERE CameraID = @CameraID";

            SqlCommand command = new SqlCommand(commandText, m_connection, m_transaction);
            command.Parameters.AddRange(new SqlParameter[] {
                CameraMotionParameter.Width()
                , CameraMotionParameter.Height()
                , CameraMotionParameter.Motion()
                , CameraMotionParameter.UsePerCellSettings()
                , CameraMotionParameter.PerCellSettings()
                , CameraMotionParameter.GlobalSensitivity()
                , CameraMotionParameter.GlobalThreshold()
                , CameraMotionParameter.CameraID()
                });

            command.Parameters[CameraMotionParameter.DefaultName.CameraID].Value = value.CameraID;
            command.Parameters[CameraMotionParameter.DefaultName.Width].Value = value.Width;
            command.Parameters[CameraMotionParameter.DefaultName.Height].Value = value.Height;
            command.Parameters[CameraMotionParameter.DefaultName.Motion].Value = value.Motion;
            command.Parameters[CameraMotionParameter.DefaultName.UsePerCellSettings].Value = value.UseCellSettings;
            command.Parameters[CameraMotionParameter.DefaultName.PerCellSettings].Value = value.CellSettings;
            command.Parameters[CameraMotionParameter.DefaultName.GlobalSensitivity].Value = value.GlobalSensitivity;
            command.Parameters[CameraMotionParameter.DefaultName.GlobalThreshold].Value = value.GlobalThreshold;

            return this.ExecuteNonQuery(command);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes the <see cref="CameraMotion"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The number of records affected.</returns>
        public int Delete(CameraMotion value)
        {
            // Only CameraID is used, so the other fields of value do not matter.
            return this.Delete(value.CameraID);
        }
        /// <summary>
        /// Deletes the <see cref="CameraMotion"/>.
        /// </summary>
        /// <param name="cameraID">The cameraID key.</param>
        /// <returns>The number of records affected.</returns>
        public int Delete(int cameraID)
        {
            // Returns 0 when no row matches, so deleting the same camera twice does not throw.
            const string commandText = @"DELETE FROM CameraMotion 
WHERE CameraID = @CameraID";

            SqlCommand command = new SqlCommand(commandText, m_connection, m_transaction);
            command.CommandType = CommandType.Text;
            command.Parameters.Add(CameraMotionParameter.CameraID());

            command.Parameters[CameraMotionParameter.DefaultName.CameraID].Value = cameraID;

            return this.ExecuteNonQuery(command);
        }
        #endregion
    }
}
