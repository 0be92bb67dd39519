using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BelriMex.Utility
{
    public static class ConnectManagerUtility
    {
        /// <summary>
        /// The scheme of the .NET Remoting URIs of the recorder's managers: tcp://host:port/Name.
        /// </summary>
        public const string TcpIdentifier = "tcp";

        private static string m_pathToMDB = null;

        private static string ENCRYPTION_KEY = "KEY_HERE";

        public static string PathToMDB
        {
            get
            {
                if (!String.IsNullOrEmpty(m_pathToMDB) && !m_pathToMDB.ToLower().EndsWith(".mdb"))
                    throw new ApplicationException(m_pathToMDB + " is not a valid .mdb file");

                if (!String.IsNullOrEmpty(m_pathToMDB))
                    return m_pathToMDB;

                return Path.Combine(DirectorySecurity.DirectoryPath, "scrccm.mdb");
            }
            set { m_pathToMDB = value; }
        }

        /// <summary>
        /// Updates LastConnectionAttempt date
        /// </summary>
        /// <param name="connectionID"></param>
        public static void UpdateConnectionDate(int connectionID)
        {
            //The Connections.LastConnectionAttempt property that this method
            //operates on does not exist in 1.7.x or earlier.  This method simply
            //does nothing in this case.
            try
            {
                // Create the connection string
                OleDbConnectionStringBuilder connString = new OleDbConnectionStringBuilder();
                connString.ConnectionString = "Data Source=" + ConnectManagerUtility.PathToMDB;
                connString.Provider = "Microsoft.Jet.Oledb.4.0";
                connString.Add("Jet OLEDB:Database Password", "DB_PASSWORD_PLACEHOLDER");

                //Open the connection
                OleDbConnection conn = new OleDbConnection(connString.ConnectionString);
                conn.Open();
                DateTime date = DateTime.Now;
                // text sql statement so that the connection date keeps its seconds
                string sql = String.Format(CultureInfo.InvariantCulture, "UPDATE Connections SET LastConnectionAttempt=#{0:MM/dd/yyyy HH:mm:ss}# WHERE ConnectionID = @ConnectionID", date);
                OleDbCommand update = new OleDbCommand(sql, conn);
                update.Parameters.Add(new OleDbParameter("@ConnectionID", OleDbType.Integer, 8));
                update.Parameters["@ConnectionID"].Value = connectionID;
                update.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                //trace is not significant, this will happen with 1.7.x clients
            }
        }

        public static List<HvrMdbAccess> GetDVRData()
        {
            try
            {
                if (!File.Exists(PathToMDB))
                    throw new ApplicationException("Connection Database Not Found: " + PathToMDB);

                //use a list here to handle multiple cameras per DVR
                List<HvrMdbAccess> data = new List<HvrMdbAccess>();

                // Create the connection string
                OleDbConnectionStringBuilder connString = new OleDbConnectionStringBuilder();
                connString.ConnectionString = "Data Source=" + PathToMDB;
                connString.Provider = "Microsoft.Jet.Oledb.4.0";
                connString.Add("Jet OLEDB:Database Password", "DB_PASSWORD_PLACEHOLDER");

                //Open the connection
                OleDbConnection conn = new OleDbConnection(connString.ConnectionString);
                conn.Open();
                string sql = "SELECT ConnectionName, \n RemoteServer, \n UserName, \n Password, \n ConnectionNumber, \n MultiSite, \n ConnectionID, \n UseCustomPort, \n RemotePort \n FROM Connections";
                using (OleDbCommand dvrList = new OleDbCommand(sql, conn))
                {
                    using (OleDbDataReader dvrnames = dvrList.ExecuteReader())
                    {
                        while (dvrnames.Read())
                        {
                            HvrMdbAccess DVRAccess = new HvrMdbAccess(dvrnames.GetString(0), dvrnames.GetString(1),
                                                                      dvrnames.IsDBNull(4) ? 0 : dvrnames.GetInt32(4),
                                                                      dvrnames.GetBoolean(5), dvrnames.IsDBNull(2) ? "" : dvrnames.GetString(2),
                                                                      dvrnames.IsDBNull(3) ? "" : DecryptIt(dvrnames.GetString(3)),
                                                                      dvrnames.GetInt32(6), dvrnames.GetBoolean(7),
                                                                      dvrnames.GetInt32(8)
                                    );
                            data.Add(DVRAccess);
                        }
                    }
                }
                return data;
            }
            catch
            {
                throw; //logging will have been done by called methods
            }
        }

        private static void setKeyAndIV(RC2CryptoServiceProvider obj)
        {
            obj.Key = ASCIIEncoding.ASCII.GetBytes(ENCRYPTION_KEY);
            obj.IV = ASCIIEncoding.ASCII.GetBytes(ENCRYPTION_KEY);
        }

        // Decrypt a string.
        public static string DecryptIt(string Text)
        {
            try
            {
                // Make an RC2CryptoServiceProvider object
                // to perform the decryption.
                RC2CryptoServiceProvider obj = new RC2CryptoServiceProvider();
                setKeyAndIV(obj);

                // Convert the base 64 string into an array of bytes.
                byte[] strBytes = Convert.FromBase64String(Text);
                // Get an array to hold the result.
                byte[] result = new byte[strBytes.Length];

                // Get an object to perform the decryption.
                ICryptoTransform decrypter = obj.CreateDecryptor(obj.Key, obj.IV);

                // Decrypt the result into the next spoke.
                MemoryStream inputStream = new MemoryStream(strBytes);
                CryptoStream cout = new CryptoStream(inputStream, decrypter, CryptoStreamMode.Read);
                int numBytes = cout.Read(result, 0, result.Length);

                // Convert the result into a string.
                return ASCIIEncoding.ASCII.GetString(result, 0, numBytes);
            }
            catch
            {
                return Text;
            }
        }
    }
}
