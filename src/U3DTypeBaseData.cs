/*
 * Wraps a string-keyed dictionary whose typed setters store values as text: bools become "1" or
 * "0", and ints and enums become decimal text. The getters parse that text back. Each instance is
 * stamped at construction with data_ins_key from a static counter shared by all instances.
 * DataToString and StringToData convert to and from JSON through MiniJSON, and copyData goes
 * through that JSON round trip. freshSign stores an MD5 of the other values under sign.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class U3DTypeBaseData {

    /// <summary>
    /// Shared by all instances and incremented once per construction, so the first instance gets
    /// "0", the next "1", and so on.
    /// </summary>
    private static int ins_key_count = 0;

    private Dictionary<string, object> _attMap;

    public Dictionary<string, object> attMap() {
        return _attMap;
    }

    public U3DTypeBaseData() {
        if (_attMap == null) {
            _attMap = new Dictionary<string, object>();
        }

        SetData("data_ins_key", ins_key_count.ToString() );

        ins_key_count++;
    }

    public void SetData(string attName, TypePushRepeatIntervalType enumValue){
        // The enum is cast to int, so it is stored as its numeric value in text.
        SetData(attName, (int)enumValue);
    }
		

    // overaload
    public void SetData(string attName, bool boolValue) {
        if (boolValue) {
            SetData(attName,"1");
        } else
        {
            SetData(attName, "0");
        }

    }
    
    public void SetData(string attName, int intValue) {
        SetData(attName, intValue+"");
    }
    
    public void SetData(string attName, string attValue) {
        
        if(_attMap == null) {
            _attMap = new Dictionary<string, object>();
        }
        
        // Setting an existing key overwrites it, so each name holds only its latest value.
        if (_attMap.ContainsKey(attName)) {
            _attMap[attName] = attValue;
        } else {
            
            _attMap.Add(attName, attValue);
        }
    }

    public string GetData(string attName) {
        
        if(_attMap == null) {
            
            _attMap = new Dictionary<string, object>();
        }

        // A missing key yields an empty string rather than an error.
        string attValue = string.Empty;
        if (_attMap.ContainsKey(attName)) {
            attValue = _attMap[attName].ToString();
        }
 
        return attValue;
    }
    
    public int GetInt(string attName) {
        
        string attValue = GetData(attName);
        // int.Parse throws a FormatException when the key is missing, because its value is then an
        // empty string.
        return int.Parse(attValue);
    }
    
    public bool GetBool(string attName) {
        
        int attValue = GetInt(attName);
        
        // Only exactly 1 counts as true; "0" or any other number gives false.
        if (attValue == 1) {
            
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// 数据对象字符串.
    /// </summary>
    /// <returns>The to string.</returns>
    public string DataToString() {
	
        if(_attMap == null) {
            _attMap = new Dictionary<string, object>();
        }
        
		return MiniJSON.Json.Serialize(_attMap);
    }
    
	/// <summary>
	/// 字符串数据对象化.
	/// </summary>
	/// <param name="_in_data">音的 data.</param>
    public void StringToData(string _in_data) {
        if (_attMap == null) {
            _attMap = new Dictionary<string, object>();
        }
        _attMap.Clear();
        // A null or empty input is treated as "{}", which yields an empty map.
        if(_in_data == null || string.Empty == _in_data) {
           _in_data = "{}";
        }

		// Replaces the whole map with the parsed one, so keys set earlier, including data_ins_key,
		// are not kept.
		_attMap = MiniJSON.Json.Deserialize( _in_data) as Dictionary<string,object>;
    }
	
	/// <summary>
	///  复制数据.
	/// </summary>
	/// <param name="_in_data">音的 data.</param>
	public void copyData(U3DTypeBaseData _in_data) {
		// Replaces this object's contents, including data_ins_key, with a copy of the source's
		// taken through JSON text.
		StringToData(_in_data.DataToString());
    }

    /// <summary>
    /// 键值串按顺序组字符串.
    /// </summary>
    public void freshSign() {
		
        string valueAppend = string.Empty;
        foreach (string key in _attMap.Keys) {
            
            // The instance key differs per instance and the sign is this method's own result, so
            // both are skipped: identical data gives the same sign, however often it is signed.
            if ("data_ins_key" == key || "sign" == key) {
                
            } else{
                // Each value is followed by "|" in the map's enumeration order; values "a" and "b"
                // give "a|b|" before hashing.
                valueAppend += _attMap[key].ToString()+ "|";
            }
        }
		
        valueAppend = TypeSDKTool.StringTool.MD5StringByString(valueAppend);
        
        // Overwrites any earlier sign.
        SetData("sign",valueAppend);
    }

}
