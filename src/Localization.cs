/*
 * Loads the CSV table LanguegeTable on Awake and finds text by scanning its Key column, returning
 * the row's KR value, or "Error" when no row matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class Localization : Singleton<Localization>
{

	public static string countryKey = "KR";

	static List<Dictionary<string, object>> languegeTable;
	private void Awake()
	{
		Init();
	}

	public void Init()
	{
		languegeTable = CSVReader.Read("LanguegeTable");
	}
	public static string GetString(string _key)
	{
		for (int i = 0; i < languegeTable.Count; i++)
		{
			if ((string)languegeTable[i]["Key"] == _key)
			{
				return (string)languegeTable[i]["KR"];
			}
		}
		return "Error";
	}

}
