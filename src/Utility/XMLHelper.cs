namespace BelriMex.Utility
{
	using System;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Text;
    using System.IO;
    using System.Xml.Schema;
    using System.Security;

    /// <summary>
    /// Static class to perform xml serializing and deserializing.
    /// </summary>
    public static class XMLHelper
    {
    public static T FromXML<T>(string xml)
    {
      // Deserialize throws InvalidOperationException if the text is not valid XML for T.
      XmlSerializer serializer = new XmlSerializer(typeof(T));

      // A StringReader is used because the XmlTextReader can shortcut parsing and return encoding errors with file streams
      using (StringReader stringReader = new StringReader(xml))
      {
        return (T)serializer.Deserialize(stringReader);
      }
    }
    public static string ConvertToXML(object item)
		{
			XmlSerializer xmlWriter = new XmlSerializer(item.GetType());
			using(MemoryStream stream = new MemoryStream())
			{
				// The serializer writes UTF-8 into the stream, so UTF-8 decoding turns the bytes
				// back into text.
				xmlWriter.Serialize(stream,item);
				UTF8Encoding encoding = new UTF8Encoding();
				return encoding.GetString(stream.ToArray());
			}
		}
      public  static void SerializeObjectToFile(string FileToSave,object item)
      {
          XmlSerializer ser = new XmlSerializer(item.GetType());

          // Creates the file, or overwrites an existing one, and writes UTF-8.
          TextWriter textWriter = new StreamWriter(FileToSave);
          ser.Serialize(textWriter, item);
          textWriter.Close();
      }
      /// <summary>
      /// Deserialize a file to an object.
      /// </summary>
      /// <typeparam name="T">The client expected class name.</typeparam>
      /// <param name="FileToGet">Full path to source file.</param>
      /// <returns>The deserialized object, or the default value if the file could not be read.</returns>
      public static T DeserializeFiletoObject<T>(string FileToGet)
      {
          // Any failure, such as a missing file or bad XML, yields default(T), which is null for
          // reference types, so callers must check the result.
          try
          {
              TextReader textReader = new StreamReader(FileToGet);
              XmlSerializer deserializer = new XmlSerializer(typeof(T));
              T result = (T)deserializer.Deserialize(textReader);
              textReader.Close();
              return result;
          }
          catch (Exception)
          {
          }
          return default(T);
      }
      /// <summary>
      /// Convert a normal string to a string suitable for xml.
      /// </summary>
      /// <param name="myString"></param>
      /// <returns></returns>
      public static string XMLFriendlyString(string myString)
      {
          if (myString == null)
          {
              return null;
          }
          // Replaces <, >, ", ' and & with entities; for example, a<b becomes a&lt;b.
          return SecurityElement.Escape(myString);
      }
      /// <summary>
      /// Since Sage IMPRO cannot handle lower-case subordinate/document xml elements
      /// we use this, very lame, method to convert them all to upper-case. Don't do this
      /// on standard xml input files/strings.
      /// </summary>
      /// <param name="xmlStringToConvert"></param>
      /// <returns></returns>
      public static string ConvertElementsToUpper(string xmlStringToConvert)
      {
          string xmlConvertedString = "";
          // Empty input is returned as it is; a null string throws on Length.
          if (xmlStringToConvert.Length > 0)
          {
              string element = "";
              int startpos = 0, endpos = 0, lastpos = 0;
              bool rept = true;

              // Upper-cases each <...> tag. Text is copied only when it lies just before a closing
              // tag: "<a>x</a>" gives "<A>x</A>".
              while (rept)
              {
                  startpos = xmlStringToConvert.IndexOf("<", startpos);
                  if (startpos > -1)
                  {
                      endpos = xmlStringToConvert.IndexOf(">", startpos);
                      if (endpos > -1)
                      {
                          element = xmlStringToConvert.Substring(startpos, ((endpos - startpos) + 1));
                          if ((element.StartsWith("</")) && ((lastpos + 1) < startpos))
                          {
                              xmlConvertedString += xmlStringToConvert.Substring((lastpos + 1), (startpos - lastpos - 1));
                              lastpos = endpos;
                          }
                          else
                          {
                              lastpos = endpos;
                          }
                          xmlConvertedString += element.ToUpper();
                          // Searching again from the '>' finds the next '<'. A '<' with no later
                          // '>' ends the loop.
                          startpos = endpos;
                          element = "";
                      }
                      else
                      {
                          rept = false;
                      }
                  }
                  else
                  {
                      rept = false;
                  }
              }
              return xmlConvertedString;
          }
          else
          {
              return xmlStringToConvert;
          }
      }
      
      /// <summary>
      /// Convert an xml-formatted string to an xml document.
      /// </summary>
      /// <param name="xml"></param>
      /// <returns></returns>
      public static XmlDocument LoadXml(string xml)
      {
          XmlDocument doc = new XmlDocument();
          // With no resolver, external DTDs and entities are not fetched.
          doc.XmlResolver = null;
          MemoryStream ms = null;
          try
          {
              try
              {
                  doc.LoadXml(xml);
              }
              catch
              {
                  // Fallback when the string does not parse: the text is loaded again as bytes in
                  // the system's default code page.
                  byte[] ba = Encoding.Default.GetBytes(xml.ToCharArray());
                  ms = new MemoryStream(ba, 0, xml.Length);
                  ms.Seek(0, SeekOrigin.Begin);
                  StreamWriter sw = new StreamWriter(ms);
                  sw.Write(xml);
                  doc.Load(ms);
              }
          }
          catch (Exception)
          {
          }
          finally
          {
              if (ms != null)
              {
                  ms.Close();
              }
          }
          // Parse failures are swallowed. The caller gets the document in whatever state it is in,
          // not an exception.
          return doc;
      }
    }
}
