/*
 * XmlSerializer maps the attributes of one XmlForm element onto the string fields of the same
 * names. An attribute that is absent leaves its field null.
 */
using System.Xml.Serialization;

[XmlRoot("XmlForm")]
public class XmlForm
{
    [XmlAttribute]
    public string DirectType;
    [XmlAttribute]
    public string FileName;
    [XmlAttribute]
    public string Left;
    [XmlAttribute]
    public string Center;
    [XmlAttribute]
    public string Right;
    [XmlAttribute]
    public string Name;
    [XmlAttribute]
    public string StringValue;
    [XmlAttribute]
    public string BGM;
    [XmlAttribute]
    public string SFX;
    [XmlAttribute]
    public string BG;
    [XmlAttribute]
    public string ETC;
    [XmlAttribute]
    public string Now;
}
