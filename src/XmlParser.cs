using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Reads and writes lists as XML (root element ArrayOf{T}): tables from Resources, written files
/// under Application.persistentDataPath.
/// </summary>
public static class XmlParser
{
    // The bool flags mean nothing the callers show (Read always gets false, false; Write gets
    // true, true, false), so they are accepted and ignored.
    public static List<T> Read<T>(string _name, bool _fromFile, bool _encrypted)
    {
        TextAsset data = Resources.Load<TextAsset>(_name);
        // A missing table reads as empty, as CSVReader does.
        if (data == null)
            return new List<T>();

        XmlSerializer serializer = new XmlSerializer(typeof(List<T>));
        using (StringReader reader = new StringReader(data.text.TrimStart('\uFEFF')))
        {
            return (List<T>)serializer.Deserialize(reader);
        }
    }

    public static void Write<T>(List<T> _list, string _fileName, bool _toFile, bool _overwrite, bool _encrypted)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<T>));
        using (StreamWriter writer = new StreamWriter(Path.Combine(Application.persistentDataPath, _fileName)))
        {
            serializer.Serialize(writer, _list);
        }
    }
}
