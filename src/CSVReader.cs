using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads a CSV text asset from Resources. The first line names the columns; each later line becomes
/// one row keyed by those names, with every value kept as a string.
/// </summary>
public static class CSVReader
{
    public static List<Dictionary<string, object>> Read(string file)
    {
        var list = new List<Dictionary<string, object>>();
        TextAsset data = Resources.Load<TextAsset>(file);
        if (data == null)
            return list;

        List<List<string>> records = Parse(data.text.TrimStart('\uFEFF'));
        if (records.Count == 0)
            return list;

        List<string> header = records[0];
        for (int i = 1; i < records.Count; i++)
        {
            var row = new Dictionary<string, object>();
            for (int j = 0; j < header.Count; j++)
            {
                // A short line leaves its missing columns empty.
                row[header[j]] = j < records[i].Count ? records[i][j] : string.Empty;
            }
            list.Add(row);
        }
        return list;
    }

    /// <summary>
    /// Splits the text into records of fields. A field in double quotes may hold commas, line
    /// breaks and doubled quotes (""). Empty lines are skipped.
    /// </summary>
    private static List<List<string>> Parse(string text)
    {
        var records = new List<List<string>>();
        var record = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;

        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (quoted)
            {
                if (c != '"')
                    field.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"')
                    field.Append(text[++i]);
                else
                    quoted = false;
            }
            else if (c == '"')
                quoted = true;
            else if (c == ',')
            {
                record.Add(field.ToString());
                field.Clear();
            }
            else if (c == '\r' || c == '\n')
            {
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    i++;
                EndRecord(records, ref record, field);
            }
            else
                field.Append(c);
        }
        EndRecord(records, ref record, field);
        return records;
    }

    private static void EndRecord(List<List<string>> records, ref List<string> record, StringBuilder field)
    {
        record.Add(field.ToString());
        field.Clear();
        if (record.Count > 1 || record[0].Length > 0)
            records.Add(record);
        record = new List<string>();
    }
}
