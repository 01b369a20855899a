/*
 * Reads a Resources text asset, AES-256-decrypts it, parses the JSON and maps the rows in its
 * first element to T. One overload appends every row to a list; the other assigns only the first
 * row to one object.
 */
using System.Collections.Generic;
using System.Security.Cryptography;


using UnityEngine;
using Security;
using LitJson;

public class JsonReader
{
	public static void LoadTable<T>(string filePath, ref List<T> tableList)
	{
		if (string.IsNullOrEmpty(filePath)) return;
		// The list must already exist, and rows are appended after any entries it already holds.
		if (tableList == null) return;

		var tableAsset = Resources.Load(filePath) as TextAsset;
		string decrypt = cAES.AESDecrypt256(tableAsset.text, "AES_256_KEY_PLACEHOLDER_32_CHARS");
		JsonData jData = JsonMapper.ToObject(decrypt);
		JsonData jRows = jData[0];
		for (int i = 0; i < jRows.Count; ++i)
		{
			tableList.Add(JsonMapper.ToObject<T>(jRows[i].ToJson()));
		}
	}
	
	public static void LoadTable<T>(string filePath, ref T excelData)
	{
		if (string.IsNullOrEmpty(filePath)) return;
		if (excelData == null) return;

		var tableAsset = Resources.Load(filePath) as TextAsset;
		string decrypt = cAES.AESDecrypt256(tableAsset.text, "AES_256_KEY_PLACEHOLDER_32_CHARS");
		JsonData jData = JsonMapper.ToObject(decrypt);
		JsonData jRows = jData[0];
		excelData = JsonMapper.ToObject<T>(jRows[0].ToJson());
	}
}
