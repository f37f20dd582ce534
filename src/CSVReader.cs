/*
 * Loads a CSV text asset from Unity Resources into rows that map column name to cell text, then
 * serves lookups by row index or by id. Load picks the resource path. Read splits the text into
 * header keys and row dictionaries, which it appends to the row list. RefreshDataDic then indexes
 * those rows by their first column for the ById getters. Row-index getters read the row list and
 * id getters read the index, so the index must be rebuilt whenever rows change.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class CSVReader
{
	/// <summary>
	/// Splits only on commas followed by an even number of double quotes, so a comma inside a
	/// quoted field stays in its cell; the quote characters remain in the value.
	/// </summary>
	private static string SPLIT_RE = @",(?=(?:[^""]*""[^""]*"")*(?![^""]*""))"; 
	private static string LINE_SPLIT_RE = @"\r\n|\n\r|\n|\r"; 

    private string m_fileName = string.Empty;
    /// <summary>
    /// Header cells from the second text line; stays null when the asset is missing or has fewer
    /// than two lines, which getById checks for.
    /// </summary>
    private string[] m_keys;
    private List<Dictionary<string, string>> m_dataList = new List<Dictionary<string, string>>();
    private Dictionary<string, Dictionary<string, string>> m_datadic = new Dictionary<string, Dictionary<string, string>>();
    public CSVReader()
	{
		
	}
    public Dictionary<string, Dictionary<string, string>> Datadic
    {
        get { return m_datadic; }
    }
    public List<Dictionary<string, string>> DataList { get { return m_dataList; } }

    /// <summary>
    /// Rebuilds the id index from the first header column: for rows with ids a, b, a, the first a
    /// and b are indexed and the second a is logged and skipped.
    /// </summary>
    public void RefreshDataDic()
    {
        m_datadic.Clear();
        for (int i = 0; i < m_dataList.Count; i++)
        {
            Dictionary<string, string> dic = m_dataList[i];
            string key = m_keys[0];
            string value = "-1";
            dic.TryGetValue(key, out value);
            Dictionary<string, string> dicvalue;
            if (m_datadic.TryGetValue(value, out dicvalue))
            {
                Debug.LogError(m_fileName+" "+key +"   "+ value + "  have added");
            }
            else
            {
                m_datadic.Add(value, dic);
            }
        }
    }
    public CSVReader(string fileName)
	{
		Load(fileName);
	}
	/// <summary>
	/// With the DefaultLanguage setting the resource comes from the english/ subfolder, so
	/// Load("hero") reads english/hero.
	/// </summary>
	public void Load(string fileName)
	{
        m_fileName = fileName;
        if (Localization.language == "DefaultLanguage")
        {
            m_fileName = "english/" + fileName;
        }
        Read(m_fileName);
        RefreshDataDic();
	}

	/// <summary>
	/// The first text line is skipped, the second is the header, and data starts at the third. Rows
	/// with an empty first cell are dropped, and short rows fill only the columns they have. Rows
	/// are appended without clearing the list, so a repeated Load adds them again.
	/// </summary>
	private void Read(string file)
	{
		TextAsset binAsset = Resources.Load(file) as	TextAsset;
		if(binAsset != null)
		{
			string[] lines = Regex.Split(binAsset.text, LINE_SPLIT_RE);  
			if(lines.Length <= 1)  
			{        
				return;  
			}
            string[] keys = Regex.Split(lines[1], SPLIT_RE);  
			m_keys = keys; 
			for(int i = 2; i < lines.Length; i++) {  
				string[] values = Regex.Split(lines[i], SPLIT_RE);  
				if(values.Length == 0 ||values[0] == ""){
                    continue;
                }
				
                Dictionary<string, string> entry = new Dictionary<string, string>();  
				for(int j = 0; j < keys.Length && j < values.Length; j++) {  
                    entry[keys[j]] = values[j];  
				}     
                m_dataList.Add(entry);
			}
		}
	}
	public void PrintData()
	{
	}
	public int num()
	{
		return m_dataList.Count ;
	}
	public int keynum()
	{
		return m_keys.Length;
	}
	public string get(int dataIdx,string typeName)
	{
		string value = string.Empty;

        if (m_dataList.Count > dataIdx )
        {
            Dictionary<string, string> dic = m_dataList[dataIdx];
            dic.TryGetValue(typeName, out value);
        }
		return value;
	}

	public int getInt(int dataIdx,string typeName)
    {
        return int.Parse(get(dataIdx, typeName));
    }

    public float getFloat(int dataIdx, string typeName)
    {
        return float.Parse(get(dataIdx, typeName));
    }

    /// <summary>
    /// Returns "-1" when nothing is loaded, the id is unknown, or the cell is missing or empty.
    /// </summary>
    public string getById(string id, string typeName)
    {
        if (m_keys == null)
        {
            return "-1";
        }

        Dictionary<string, string> dic;
        m_datadic.TryGetValue(id, out dic);
        string value = "-1";

        if (dic != null)
        {
            dic.TryGetValue(typeName, out value);
        }
        if (string.IsNullOrEmpty(value))
        {
            value = "-1";
        }
        return value;
    }

	public int getIntById(string id, string typeName)
    {
        string value = getById(id, typeName);
		int  result = -1;
		try
		{
			 result = int.Parse(value); 
		}catch
		{
		}
        return result;
    }


    public float getFloatById(string id, string typeName)
    {
        string value = getById(id, typeName);
        float result = -1;
        try
        {
            result = float.Parse(value);
       
        }
        catch 
        {
           Debug.Log(id+" " +typeName+" "+result);
        
        }
       
        return result;
    }

    public string[] getArrayById(string id, string typeName)
    {
        string value = getById(id, typeName);
        if (value == "-1")
        {
            return new string[0];
        }
        return value.Split('|');
    }
	
	/// <summary>
	/// Needs exactly three '|' parts, for example "1|2.5|0" gives (1, 2.5, 0); any other count
	/// gives Vector3.zero.
	/// </summary>
	public Vector3 GetVect3ById(string id, string typeName)
    {
		string[] valueArr = getArrayById(id,typeName);
		if(valueArr.Length == 3)
		{
			return new Vector3(float.Parse(valueArr[0]),float.Parse(valueArr[1]),float.Parse(valueArr[2]));
		}
		return Vector3.zero;
    }
}
