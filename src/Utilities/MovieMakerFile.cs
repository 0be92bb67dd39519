/*
 * Holds a named, timestamped list of video files with notes, and saves it as XML. XmlSerializer
 * writes only the public read/write properties and fields that carry no XmlIgnore.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

#endregion

namespace BelriMex.Utilities
{
	[Serializable]
	public class MovieMakerFile
	{
		#region Local Variables

		string m_name;
		DateTime m_time;
		string m_notes;
		List<VideoFile> m_listVideo = null;

		#endregion

		#region Public Properties

						public string Name { get { return m_name; } set { m_name = value; } }

				public DateTime Time { get { return m_time; } set { m_time = value; } }

				public string Notes { get { return m_notes; } set { m_notes = value; } }

				public List<VideoFile> VideoList { get { return m_listVideo; } set { m_listVideo = value; } }

		#endregion

		#region Public Methods

		public void Serialize(string name)
        {
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(MovieMakerFile), new Type[] { typeof(VideoFile) });
            // FileMode.Create replaces any existing file at the path, and FileShare.None keeps
            // other openers out until Close. The extra type list passed to XmlSerializer lets it
            // write the VideoFile entries in VideoList.
            FileStream f = new FileStream(name, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
            xmlSerializer.Serialize(f, this);
            f.Close();
        }

		#endregion
	}
}
