/*
 * Carries a single status or error message together with a UTC time and a minutes-to-local offset,
 * and serializes them through XmlSerializer, DataContract or a hand-built XML fragment. The time
 * stays at DateTime.MinValue until a constructor or a setter fills it in. MessageIsValid and the
 * XML output both treat MinValue as meaning no time has been set.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using log4net;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
  [DataContract]
  public class HeartBeatMessage :
      BelriMexXMLBase
   {

    private string _message = "";
    /// <summary>
    /// Starts at DateTime.MinValue, which MessageIsValid reads as no time yet.
    /// </summary>
    private DateSpecial _msgDateTime = new DateSpecial(DateTime.MinValue);
    private bool _messageIsError = false;

    //Xml Serialized
    [XmlElement("MESSAGE", typeof(string), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
    [DataMember]
    public string Message
    {
      get { return _message.Trim(); }
      set
      {
        // Setting a message stamps the current UTC time only if no time has been set. An earlier
        // time, for example one read from MESSAGEDATETIME, is kept.
        if (this._msgDateTime.DateUTC == DateTime.MinValue)
          this._msgDateTime.DateUTC = DateTime.UtcNow;
        _message = value;
      }
    }
    [XmlElement("MESSAGEISERROR", typeof(bool), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "boolean")]
    [DataMember]
    public bool MessageIsError
    {
      get { return _messageIsError; }
      set { _messageIsError = value; }
    }
    [XmlElement("MESSAGEDATETIME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [DataMember]
    public string MessageDateTime
    {
      get {
        // The sortable format is parsed back by TryParse in the setter under any culture.
        return _msgDateTime.DateUTC.ToString("s");
      }
      set 
      {
        DateTime tmp;
        // Text that cannot be parsed is ignored, leaving the previous time in place.
        if (DateTime.TryParse(value, out tmp))
          _msgDateTime.DateUTC = tmp;
      }
    }
    [XmlElement("MINUTESFORLOCAL", typeof(int), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
    [DataMember]
    public int MinutesToLocal
    {
      get { InitDateSpecial();  return _msgDateTime.MinutesToLocal; }
      set { InitDateSpecial(); _msgDateTime.MinutesToLocal = value; }
    }

    private void InitDateSpecial()
    {
      // Creates a DateSpecial with the current UTC time when the field is null, before the offset
      // is read or written.
      if (_msgDateTime == null)
        _msgDateTime = new DateSpecial(System.DateTime.UtcNow);
    }

    #region XML String Methods

    private string MessageDateTimeXML
    {
      get
      {
        // An unset time is written as a self-closing element instead of a MinValue timestamp.
        if (this._msgDateTime.DateUTC == System.DateTime.MinValue)
          return "<MessageDateTime />";
        return "<MessageDateTime>" + this.MessageDateTime + "</MessageDateTime>";
      }
    }
    private string MessageXML
    {
        get
        {
            if (this.Message == "")
                return "<Message />";
            return "<Message>" + XMLHelper.XMLFriendlyString(this.Message) + "</Message>";
        }
    }
    private string MessageIsErrorXML
    {
        get
        {
            int thisBool = 0;
            if (this.MessageIsError)
                thisBool = 1;
            return "<MessageIsError>" + thisBool.ToString() + "</MessageIsError>";
        }
    }

    private string MinutesToLocalXML
    {
      get { return "<MinutesToLocal>" + this.MinutesToLocal.ToString() + "</MinutesToLocal>"; }
    }

    #endregion //XML String Methods

    [XmlIgnore]
    public override string XMLStringInternal
    {
        get
        {
            // The fragment lists message, error flag, time and offset in that order, with the
            // error flag written as 0 or 1.
            return this.MessageXML + this.MessageIsErrorXML + this.MessageDateTimeXML + this.MinutesToLocalXML;
        }
    }

    #region Constructors

    public HeartBeatMessage()
        : base() { }
    public HeartBeatMessage(string Msg, bool MsgIsError)
    {
      _message = Msg;
      _messageIsError = MsgIsError;
      // The message is stored directly, not through the Message setter, so the time is set
      // explicitly here.
      _msgDateTime.DateUTC = DateTime.UtcNow;
    }

    public HeartBeatMessage(string Msg, bool MsgIsError, DateTime MsgDateTime, int MinutesToLocal)
    {
      _msgDateTime.DateUTC = MsgDateTime;
      _msgDateTime.MinutesToLocal = MinutesToLocal;
      _message = Msg;
      _messageIsError = MsgIsError;
    }
    #endregion //Constructors

    [XmlIgnore]
    public bool MessageIsValid
    {
      get 
      {
        // Any time after MinValue counts as valid, whichever constructor or setter supplied it.
        if (this._msgDateTime.DateUTC > DateTime.MinValue)
          return true;
        return false;
      }
    }
   }
}
