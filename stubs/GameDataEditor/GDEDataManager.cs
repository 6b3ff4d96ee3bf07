// Stand-in for the Game Data Editor runtime (GameDataEditor): reads the game's data file from Resources and keeps changed values in PlayerPrefs; only the members the game calls.
//
// Data file format (plain JSON): one object whose members are the records in order,
//   "recordKey": { "_gdeSchema": "SchemaName", "field": value, ... }
// A field that refers to another record holds that record's key; a list of records is an array of keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        public const string SchemaKey = "_gdeSchema";

        /// <summary>Record key -> its fields (and its schema under SchemaKey).</summary>
        public static Dictionary<string, object> DataDictionary = new Dictionary<string, object>();

        static readonly List<string> recordOrder = new List<string>();

        public static bool Init(string dataFilePath)
        {
            DataDictionary = new Dictionary<string, object>();
            recordOrder.Clear();
            TextAsset asset = Resources.Load(dataFilePath) as TextAsset;
            if (asset == null)
            {
                Debug.Log("GDEDataManager: data file not found: " + dataFilePath);
                return false;
            }
            using (JsonDocument doc = JsonDocument.Parse(asset.text))
            {
                foreach (JsonProperty record in doc.RootElement.EnumerateObject())
                {
                    DataDictionary[record.Name] = Convert(record.Value);
                    recordOrder.Add(record.Name);
                }
            }
            return true;
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var d = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = Convert(p.Value);
                    return d;
                case JsonValueKind.Array:
                    var l = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray()) l.Add(Convert(item));
                    return l;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Number:
                    long n;
                    if (e.TryGetInt64(out n)) return n;
                    return e.GetDouble();
                default: return null;
            }
        }

        /// <summary>Keys of every record of the schema, in file order.</summary>
        public static bool GetAllDataKeysBySchema(string schema, out List<string> dataKeys)
        {
            dataKeys = new List<string>();
            foreach (string key in recordOrder)
            {
                var fields = DataDictionary[key] as Dictionary<string, object>;
                object s;
                if (fields != null && fields.TryGetValue(SchemaKey, out s) && (s as string) == schema)
                    dataKeys.Add(key);
            }
            return dataKeys.Count > 0;
        }

        public static bool Get(string key, out Dictionary<string, object> data)
        {
            object value;
            data = key != null && DataDictionary.TryGetValue(key, out value) ? value as Dictionary<string, object> : null;
            return data != null;
        }

        // Saved values, under "<record key>_<field key>".
        public static bool GetBool(string key, bool defaultVal) { return PlayerPrefs.GetInt(key, defaultVal ? 1 : 0) != 0; }
        public static int GetInt(string key, int defaultVal) { return PlayerPrefs.GetInt(key, defaultVal); }
        public static float GetFloat(string key, float defaultVal) { return PlayerPrefs.GetFloat(key, defaultVal); }
        public static string GetString(string key, string defaultVal) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : defaultVal; }

        public static void SetBool(string key, bool val) { PlayerPrefs.SetInt(key, val ? 1 : 0); }
        public static void SetInt(string key, int val) { PlayerPrefs.SetInt(key, val); }
        public static void SetFloat(string key, float val) { PlayerPrefs.SetFloat(key, val); }
        public static void SetString(string key, string val) { PlayerPrefs.SetString(key, val ?? string.Empty); }

        /// <summary>A record reference is saved as the referenced record's key.</summary>
        public static T GetCustom<T>(string key, T defaultVal) where T : class, new()
        {
            if (!PlayerPrefs.HasKey(key)) return defaultVal;
            return DataDictionary.Build<T>(PlayerPrefs.GetString(key), null);
        }

        public static void SetCustom<T>(string key, T val) where T : class
        {
            PlayerPrefs.SetString(key, RecordKey(val));
        }

        /// <summary>A list of records is saved as a JSON array of their keys.</summary>
        public static List<T> GetCustomList<T>(string key, List<T> defaultVal) where T : class, new()
        {
            if (!PlayerPrefs.HasKey(key)) return defaultVal;
            var list = new List<T>();
            foreach (string k in JsonSerializer.Deserialize<List<string>>(PlayerPrefs.GetString(key)))
                list.Add(DataDictionary.Build<T>(k, null));
            return list;
        }

        public static void SetCustomList<T>(string key, List<T> val) where T : class
        {
            var keys = new List<string>();
            if (val != null) foreach (T item in val) keys.Add(RecordKey(item));
            PlayerPrefs.SetString(key, JsonSerializer.Serialize(keys));
        }

        public static void ResetToDefault(string itemName, string fieldName)
        {
            PlayerPrefs.DeleteKey(itemName + "_" + fieldName);
        }

        // The record base class lives in the game's assembly: its Key is read by name.
        static string RecordKey(object record)
        {
            if (record == null) return string.Empty;
            PropertyInfo p = record.GetType().GetProperty("Key");
            return p == null ? string.Empty : (p.GetValue(record) as string) ?? string.Empty;
        }
    }

    public static class DictionaryExtensions
    {
        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool result)
        {
            object v;
            bool ok = dict.TryGetValue(key, out v) && v is bool;
            result = ok ? (bool)v : false;
            return ok;
        }

        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int result)
        {
            object v;
            result = 0;
            if (!dict.TryGetValue(key, out v)) return false;
            if (v is long || v is int)
            {
                long n = System.Convert.ToInt64(v);
                if (n < int.MinValue || n > int.MaxValue) return false;
                result = (int)n;
                return true;
            }
            if (v is double || v is float)
            {
                double d = System.Convert.ToDouble(v);
                if (d != Math.Floor(d) || d < int.MinValue || d > int.MaxValue) return false;
                result = (int)d;
                return true;
            }
            return false;
        }

        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float result)
        {
            object v;
            bool ok = dict.TryGetValue(key, out v) && (v is long || v is int || v is double || v is float);
            result = ok ? System.Convert.ToSingle(v, CultureInfo.InvariantCulture) : 0f;
            return ok;
        }

        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string result)
        {
            object v;
            dict.TryGetValue(key, out v);
            result = v as string;
            return result != null;
        }

        /// <summary>
        /// The value under key is a record's fields (loaded under key) or a string naming a record of
        /// DataDictionary; anything else gives false and null.
        /// </summary>
        public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T result) where T : class, new()
        {
            object v;
            result = dict != null && key != null && dict.TryGetValue(key, out v) ? GDEDataManager.DataDictionary.Build<T>(v, key) : null;
            return result != null;
        }

        /// <summary>The value under key is a list of records or record keys.</summary>
        public static bool TryGetCustomList<T>(this Dictionary<string, object> dict, string key, out List<T> result) where T : class, new()
        {
            object v;
            result = null;
            if (dict == null || key == null || !dict.TryGetValue(key, out v) || !(v is List<object>)) return false;
            result = new List<T>();
            foreach (object item in (List<object>)v)
                result.Add(GDEDataManager.DataDictionary.Build<T>(item, key));
            return true;
        }

        // Builds a record from its fields, or from the record named by a string, through its LoadFromDict.
        internal static T Build<T>(this Dictionary<string, object> data, object value, string key) where T : class, new()
        {
            string recordKey = value as string;
            if (recordKey != null)
            {
                object found;
                if (!data.TryGetValue(recordKey, out found)) return null;
                value = found;
                key = recordKey;
            }
            var fields = value as Dictionary<string, object>;
            if (fields == null) return null;
            T record = new T();
            MethodInfo load = typeof(T).GetMethod("LoadFromDict", new[] { typeof(string), typeof(Dictionary<string, object>) });
            if (load == null) return null;
            load.Invoke(record, new object[] { key, fields });
            return record;
        }
    }
}
