/*
 * Holds one road-prop record with two int fields, four float fields and two string fields. Each
 * field has a private backing field and is stored in GDEDataManager under the record key, an
 * underscore and a static field-key string. Setters write through only on change, while loading
 * writes straight to the backing fields and so never triggers those writes. LoadFromDict reads the
 * dictionary and always finishes with LoadFromSavedData, which passes the dict values as the
 * second argument of each Get call. Reset_ methods restore one field's default and read back just
 * that field; ResetAll restores all eight fields and reloads everything.
 */
namespace GameDataEditor {
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;
    using GameDataEditor;

    public class GDERoadPropsData : IGDEData
    {
        /// <summary>
        /// Starts with an empty key; nothing is loaded until LoadFromDict or LoadFromSavedData
        /// assigns the record key.
        /// </summary>
        public GDERoadPropsData()
        {
            _key = string.Empty;
        }

        /// <summary>
        /// Sets only the key, so the numeric fields stay 0 and the strings stay null until a Load
        /// method runs.
        /// </summary>
        public GDERoadPropsData(string key)
        {
            _key = key;
        }

        private int _score;
        private static string scoreKey = "score";
		public int score
        {
            get
            {
                return _score;
            }
            set
            {
                // When the value is unchanged the setter returns without calling SetInt, so
                // assigning the same score repeatedly causes no storage writes.
                if(_score != value)
                {
                    _score = value;
                    // With key "Cone" this writes "Cone_score". LoadFromSavedData must build the
                    // identical name to read the value back.
                    GDEDataManager.SetInt(_key + "_" + scoreKey, _score);
                }
            }
        }

        private int _point;
        private static string pointKey = "point";
		public int point
        {
            get
            {
                return _point;
            }
            set
            {
                if(_point != value)
                {
                    _point = value;
                    GDEDataManager.SetInt(_key + "_" + pointKey, _point);
                }
            }
        }

        private float _speedChange;
        private static string speedChangeKey = "speedChange";
		public float speedChange
        {
            get
            {
                return _speedChange;
            }
            set
            {
                // The float comparison is exact: setting 0.5f when the field already holds 0.5f
                // writes nothing, but 0.50001f writes.
                if(_speedChange != value)
                {
                    _speedChange = value;
                    GDEDataManager.SetFloat(_key + "_" + speedChangeKey, _speedChange);
                }
            }
        }

        private float _keeptime;
        private static string keeptimeKey = "keeptime";
		public float keeptime
        {
            get
            {
                return _keeptime;
            }
            set
            {
                if(_keeptime != value)
                {
                    _keeptime = value;
                    GDEDataManager.SetFloat(_key + "_" + keeptimeKey, _keeptime);
                }
            }
        }

        private float _mass;
        private static string massKey = "mass";
		public float mass
        {
            get
            {
                return _mass;
            }
            set
            {
                if(_mass != value)
                {
                    _mass = value;
                    GDEDataManager.SetFloat(_key + "_" + massKey, _mass);
                }
            }
        }

        private float _nosadd;
        private static string nosaddKey = "nosadd";
		public float nosadd
        {
            get
            {
                return _nosadd;
            }
            set
            {
                if(_nosadd != value)
                {
                    _nosadd = value;
                    GDEDataManager.SetFloat(_key + "_" + nosaddKey, _nosadd);
                }
            }
        }

        private string _name;
        private static string nameKey = "name";
		public string name
        {
            get
            {
                return _name;
            }
            set
            {
                // String != compares contents, so a distinct string with equal text does not
                // trigger SetString.
                if(_name != value)
                {
                    _name = value;
                    GDEDataManager.SetString(_key + "_" + nameKey, _name);
                }
            }
        }

        private string _EnglishName;
        private static string EnglishNameKey = "EnglishName";
		public string EnglishName
        {
            get
            {
                return _EnglishName;
            }
            set
            {
                if(_EnglishName != value)
                {
                    _EnglishName = value;
                    GDEDataManager.SetString(_key + "_" + EnglishNameKey, _EnglishName);
                }
            }
        }

        /// <summary>
        /// _key is set before the null check so that the fallback path and the normal path both
        /// load under dataKey.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;

            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            // Writing through out into the backing fields skips the setters, so reading a dict
            // never writes to GDEDataManager.
            dict.TryGetInt(scoreKey, out _score);
            dict.TryGetInt(pointKey, out _point);
            dict.TryGetFloat(speedChangeKey, out _speedChange);
            dict.TryGetFloat(keeptimeKey, out _keeptime);
            dict.TryGetFloat(massKey, out _mass);
            dict.TryGetFloat(nosaddKey, out _nosadd);
            dict.TryGetString(nameKey, out _name);
            dict.TryGetString(EnglishNameKey, out _EnglishName);

            // This must come last: it lays GDEDataManager's reads over the fields and supplies the
            // dict values as each Get call's second argument.
            LoadFromSavedData(dataKey);
        }

        /// <summary>
        /// Reads all eight fields under dataKey. Whatever the fields held beforehand is passed as
        /// the second argument of each Get call.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;

            _score = GDEDataManager.GetInt(_key + "_" + scoreKey, _score);
            _point = GDEDataManager.GetInt(_key + "_" + pointKey, _point);
            _speedChange = GDEDataManager.GetFloat(_key + "_" + speedChangeKey, _speedChange);
            _keeptime = GDEDataManager.GetFloat(_key + "_" + keeptimeKey, _keeptime);
            _mass = GDEDataManager.GetFloat(_key + "_" + massKey, _mass);
            _nosadd = GDEDataManager.GetFloat(_key + "_" + nosaddKey, _nosadd);
            _name = GDEDataManager.GetString(_key + "_" + nameKey, _name);
            _EnglishName = GDEDataManager.GetString(_key + "_" + EnglishNameKey, _EnglishName);
        }

        /// <summary>
        /// Resets the stored score to its default through ResetToDefault, which takes the record
        /// key and field key separately. It then fetches the record's dictionary and refreshes only
        /// _score from it, leaving the other seven fields untouched.
        /// </summary>
        public void Reset_score()
        {
            GDEDataManager.ResetToDefault(_key, scoreKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(scoreKey, out _score);
        }

        public void Reset_point()
        {
            GDEDataManager.ResetToDefault(_key, pointKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(pointKey, out _point);
        }

        public void Reset_speedChange()
        {
            GDEDataManager.ResetToDefault(_key, speedChangeKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(speedChangeKey, out _speedChange);
        }

        public void Reset_keeptime()
        {
            GDEDataManager.ResetToDefault(_key, keeptimeKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(keeptimeKey, out _keeptime);
        }

        public void Reset_mass()
        {
            GDEDataManager.ResetToDefault(_key, massKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(massKey, out _mass);
        }

        public void Reset_nosadd()
        {
            GDEDataManager.ResetToDefault(_key, nosaddKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(nosaddKey, out _nosadd);
        }

        public void Reset_name()
        {
            GDEDataManager.ResetToDefault(_key, nameKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(nameKey, out _name);
        }

        public void Reset_EnglishName()
        {
            GDEDataManager.ResetToDefault(_key, EnglishNameKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(EnglishNameKey, out _EnglishName);
        }

        /// <summary>
        /// Resets all eight field keys, each once, and then reloads the whole record through
        /// LoadFromDict, so every field and its saved value are refreshed together.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, nameKey);
            GDEDataManager.ResetToDefault(_key, scoreKey);
            GDEDataManager.ResetToDefault(_key, pointKey);
            GDEDataManager.ResetToDefault(_key, speedChangeKey);
            GDEDataManager.ResetToDefault(_key, keeptimeKey);
            GDEDataManager.ResetToDefault(_key, massKey);
            GDEDataManager.ResetToDefault(_key, nosaddKey);
            GDEDataManager.ResetToDefault(_key, EnglishNameKey);

            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
}
