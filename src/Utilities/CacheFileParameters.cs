/*
 * Describes one cached item (a video file name, a name, a file size and a list of 32-bit offsets)
 * and converts it to and from XML on its own. Serialize writes through an XmlSerializer for this
 * type, built on first use, into memory. The file methods layer writing and reading on top of
 * Serialize and the string Deserialize. The bool overloads of Deserialize, SaveToFile and
 * LoadFromFile catch every exception and pass it out instead of throwing.
 */
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System;

namespace BelriMex.Utilities {
	public class CacheFileParameters {

        public string VideoFileName { get; set; }
        public string Name { get; set; }
        public long FileSize { get; set; }
        /// <summary>
        /// The constructor creates this empty, so Offsets is non-null on new instances; the public
        /// setter can still replace it.
        /// </summary>
        private List<UInt32> offsetsField;

        #region Overridden Methods
        public CacheFileParameters() {
            offsetsField = new List<UInt32>();
        }

        public List<UInt32> Offsets
        {
			get {
				return this.offsetsField;
			}
			set {
				this.offsetsField = value;
			}
		}

        private static XmlSerializer serializer;
		/// <summary>
		/// Created once and shared by all instances. It treats this type as the XML root,
		/// separately from the serializer CacheFileEx uses for its list.
		/// </summary>
		private static XmlSerializer Serializer
        {
            get{
                if(serializer == null){
                    serializer = new XmlSerializer(typeof(CacheFileParameters));
                }
                return serializer;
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
				// After Serialize the stream sits at its end, so it must be rewound before
				// ReadToEnd can return the XML.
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
        /// Everything is caught here, so null or malformed xml gives false, with obj null and the
        /// exception in the out parameter.
        /// </summary>
        public static bool Deserialize(string xml, out CacheFileParameters obj, out Exception exception) {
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

        public static bool Deserialize(string xml, out CacheFileParameters obj) {
            Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        public static CacheFileParameters Deserialize(string xml) {
            StringReader stringReader = null;
            try {
                stringReader = new StringReader(xml);
                // Text whose root element does not describe this type makes the serializer throw
                // InvalidOperationException.
                return ((CacheFileParameters)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally {
                if (stringReader != null) stringReader.Dispose();
            }
        }

        /// <summary>
        /// The inner SaveToFile has no catch of its own, so IO failures also arrive here and return
        /// false.
        /// </summary>
        public virtual bool SaveToFile(string fileName, out Exception exception) {
            exception = null;
            try {
                SaveToFile(fileName);
                return true;
            }
            catch (Exception e) {
                exception = e;
                return false;
            }
        }

        public virtual void SaveToFile(string fileName) {
			StreamWriter streamWriter = null;
			try {
				// Serialize object to a text file.
				string settings = Serialize();

				FileInfo fileInfo = new FileInfo(fileName);
				// Creates the target file or truncates an existing one, then writes the XML
				// followed by a line break.
				streamWriter = fileInfo.CreateText();

				streamWriter.WriteLine(settings);
				streamWriter.Close();
			}
			finally {
				if (streamWriter != null) streamWriter.Dispose();
			}
        }

        public static bool LoadFromFile(string fileName, out CacheFileParameters obj, out Exception exception) {
            exception = null;
            obj = null;
            try {
                // Any failure in opening, reading or parsing becomes false, with obj left null.
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (Exception e) {
                exception = e;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out CacheFileParameters obj) {
            Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static CacheFileParameters LoadFromFile(string fileName) {
			FileStream fileStream = null;
			StreamReader streamReader = null;
			try {
                // Opens the file read-only; FileMode.Open requires that it already exists and
                // throws FileNotFoundException otherwise.
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                // A StreamReader object is created to read the file.
                streamReader = new StreamReader(fileStream);

                String buffer = streamReader.ReadToEnd();

                // Closing the StreamReader and FileStreams will release all system
                // resources being used.

                streamReader.Close();
                fileStream.Close();
                // The streams are closed before the text is deserialized, so the file is not held
                // open while parsing.
                return Deserialize(buffer);
			}
			finally {
				if (fileStream != null)fileStream.Dispose();
				if (streamReader != null) streamReader.Dispose();
			}
        }

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new cloned object that is a copy of this instance.</returns>
        public virtual CacheFileParameters Clone()
        {
			// This is a shallow copy that shares the Offsets list with the original, so offsets
			// changed through one object are seen through the other.
			return ((CacheFileParameters)(this.MemberwiseClone()));
        }
		
		#endregion
    }
}
