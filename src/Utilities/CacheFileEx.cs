/*
 * Stores a list of CacheFileParameters entries and converts the whole list to and from XML text
 * with one XmlSerializer for this type, created on first use. Serialize and the string Deserialize
 * work in memory. SaveToFile and LoadFromFile add file writing and reading around them, so a saved
 * file holds the text Serialize produced followed by a line break. Each throwing method also has
 * bool overloads that catch the exception and hand it back through an out parameter.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;

namespace BelriMex.Utilities {
	public class CacheFileEx {
        /// <summary>
        /// Backing list for Items. The constructor creates it empty, so a new instance serializes
        /// with no entries instead of a null list.
        /// </summary>
        private List<CacheFileParameters> itemsField;

		#region Overridden Methods

        private static XmlSerializer serializer;
        /// <summary>
        /// Built once and then shared by every call on every instance, so the type is examined for
        /// serialization only the first time.
        /// </summary>
        private static XmlSerializer Serializer {
            get {
                if (serializer == null) {
                    serializer = new XmlSerializer(typeof(CacheFileEx));
                }
                return serializer;
            }
        }

        public CacheFileEx() {
            itemsField = new List<CacheFileParameters>();
        }
        public List<CacheFileParameters> Items {
            get { 
                return itemsField; 
            }

            set {
                itemsField = value; 
            }
        }

		/// <summary>
		/// Serializes current object into an XML document
		/// </summary>
		/// <returns>string XML value</returns>
		public virtual string Serialize() {
			StreamReader streamReader = null;
			MemoryStream memoryStream = null;
			try {
				memoryStream = new MemoryStream();
				Serializer.Serialize(memoryStream, this);
				// Serializing leaves the stream positioned at its end; without this rewind
				// ReadToEnd would return an empty string.
				memoryStream.Seek(0, SeekOrigin.Begin);

				streamReader = new StreamReader(memoryStream);
				return streamReader.ReadToEnd();
			}
			finally {
				if (streamReader != null)
					streamReader.Dispose();
				if (memoryStream != null)
					memoryStream.Dispose();
			}
		}

        /// <summary>
        /// Does not throw: null, empty or malformed text leaves obj null, stores the exception and
        /// returns false.
        /// </summary>
        public static bool Deserialize(string xml, out CacheFileEx obj, out Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = Deserialize(xml);
                return true;
            }
            catch (Exception e) {
                exception = e;
                return false;
            }
        }

        public static bool Deserialize(string xml, out CacheFileEx obj) {
            Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        public static CacheFileEx Deserialize(string xml) {
            StringReader stringReader = null;
            try {
                stringReader = new StringReader(xml);
                // The XmlSerializer raises InvalidOperationException when the text is not XML for
                // this type; here it reaches the caller.
                return ((CacheFileEx)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally {
                if (stringReader != null) stringReader.Dispose();
            }
        }

        /// <summary>
        /// An IOException is caught and logged inside the inner SaveToFile, so it never reaches
        /// this catch and such a call returns true.
        /// </summary>
        public virtual bool SaveToFile(string fileName, out Exception exception)
        {
			exception = null;
            try {
                SaveToFile(fileName);
                return true;
            } catch (Exception e) {
                exception = e;
                return false;
            }
        }

        public virtual void SaveToFile(string fileName)
        {
			StreamWriter streamWriter = null;
			try {
                // Serialize object to a text file.
                string settings = Serialize();

                FileInfo fileInfo = new FileInfo(fileName);
                // CreateText creates the file or truncates an existing one, so every save replaces
                // the earlier contents.
                streamWriter = fileInfo.CreateText();

                streamWriter.WriteLine(settings);
                streamWriter.Close();
            }
            catch (System.IO.IOException ex)
            {
                // Only IOException is logged and absorbed here. Serialization errors and other
                // exceptions, such as UnauthorizedAccessException, still propagate.
                CLogFile.Log(ex);
            }
            finally {
				if (streamWriter != null) streamWriter.Dispose();
			}
        }

        /// <summary>
        /// A missing file, a read error or bad XML all end here as false, with obj null and the
        /// exception stored.
        /// </summary>
        public static bool LoadFromFile(string fileName,out CacheFileEx obj, out Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out CacheFileEx obj)
        {
            Exception exception = null;
            return LoadFromFile(fileName,out obj, out exception);
        }
        
        public static CacheFileEx LoadFromFile(string fileName)
        {
			FileStream fileStream = null;
			StreamReader streamReader = null;
			try {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                // A StreamReader object is created to read the file.
                streamReader = new StreamReader(fileStream);

                String buffer = streamReader.ReadToEnd();

                // Closing the StreamReader and FileStreams will release all system
                // resources being used.

                streamReader.Close();
                fileStream.Close();
                // Both streams are closed before parsing, so the file handle is released even when
                // the XML turns out to be invalid.
                return Deserialize(buffer);
			}
			finally {
				// Disposing after Close has no further effect; these calls matter when reading
				// throws before the Close calls run.
				if (fileStream != null)fileStream.Dispose();
				if (streamReader != null) streamReader.Dispose();
			}
        }

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new cloned object that is a copy of this instance.</returns>
        public virtual CacheFileEx Clone()
        {
			// This is a shallow copy: the clone shares the same Items list object, so entries
			// added or removed through either instance show up in both.
			return ((CacheFileEx)(this.MemberwiseClone()));
        }
		
		#endregion
	}
}
