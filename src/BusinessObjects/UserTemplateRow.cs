/*
 * Pairs a finger index with a template string, exposes the template as a fixed 2048-byte buffer,
 * and writes both fields through the hand-built XMLStringInternal.
 */
using System;
using System.Text;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using System.Xml.Serialization;

namespace BelriMex.BusinessObjects
{
    public class UserTemplateRow:BelriMexXMLBase
    {
        int _fingerIndex = 0;
        string _template;

        [XmlElement("FINGERINDEX", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            DataType = "int")]
        public int FingerIndex
        {
            get { return _fingerIndex; }
            set { _fingerIndex = value; }
        }
        [XmlElement("TEMPLATE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            DataType = "string")]
        public string Template
        {
            get { return _template; }
            set { _template = value; }
        }

        [XmlIgnore]
        public byte[] TemplateAsByteArray
        {
            get
            {
                byte[] b = new byte[2048];
                // Encodes with the system default encoding and copies as many bytes as the
                // template has characters, capped at 2048. A 10-character template fills the first
                // 10 bytes and leaves the rest zero. A null template throws.
                System.Array.Copy(System.Text.Encoding.Default.GetBytes(this.Template), b, this.Template.Length > 2048 ? 2048 : this.Template.Length);
                return b;
            }
        }
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                return FingerIndexXML + TemplateXML;
            }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.Unknown; }
        }

        string FingerIndexXML
        {
            get
            {
                // An index of -1 is written as an empty element instead of the number.
                if (this.FingerIndex == -1)
                    return "<FingerIndex />";
                else
                    return "<FingerIndex>" + FingerIndex.ToString() + "</FingerIndex>";
            }
        }
        string TemplateXML
        {
            get
            {
                // An empty template is written as an empty element; a null template throws here
                // when Length is read.
                if (this.Template.Length == 0)
                    return "<Template />";
                else
                    return "<Template>" + Template + "</Template>";
            }
        }
        public UserTemplateRow()
        {
        }
        public UserTemplateRow(int FingerIndex, string Template)
        {
            this.FingerIndex = FingerIndex;
            this.Template = Template;
        }

    }
}
