/*
 * Holds one special-stunt record of two ints, one float and two strings. Each field is mirrored
 * into GDEDataManager under the record key joined by an underscore to a static field-key string,
 * and setters write only when a value changes. Loading from a dictionary fills the backing fields
 * directly and then calls LoadFromSavedData, which reads every field again from GDEDataManager
 * with the current values passed as the second argument. A null dictionary goes straight to that
 * step. The per-field Reset_ methods and ResetAll restore defaults through GDEDataManager and then
 * pull values back from its dictionary for the key.
 */
namespace GameDataEditor {
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;
    using GameDataEditor;

    public class GDESpecialStuntDataData : IGDEData
    {
        public GDESpecialStuntDataData()
        {
            _key = string.Empty;
        }

        /// <summary>
        /// Binds to key without reading anything, so the fields stay 0, 0f or null until
        /// LoadFromDict or LoadFromSavedData runs.
        /// </summary>
        public GDESpecialStuntDataData(string key)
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
                if(_score != value)
                {
                    _score = value;
                    // The stored name is _key + "_score", the same name LoadFromSavedData reads;
                    // for key "Flip" it is "Flip_score".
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
                // The comparison is exact, so only a genuinely different float causes SetFloat.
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
                // Strings are compared by content, so assigning an equal string held in another
                // instance writes nothing.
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
        /// _key is set before branching so that the null-dict fallback also loads under dataKey.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;

            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            dict.TryGetInt(scoreKey, out _score);
            dict.TryGetInt(pointKey, out _point);
            dict.TryGetFloat(nosaddKey, out _nosadd);
            dict.TryGetString(nameKey, out _name);
            dict.TryGetString(EnglishNameKey, out _EnglishName);

            // This runs after the dict reads so that the dict values are fed in as the second
            // argument of each Get call.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;

            _score = GDEDataManager.GetInt(_key + "_" + scoreKey, _score);
            _point = GDEDataManager.GetInt(_key + "_" + pointKey, _point);
            _nosadd = GDEDataManager.GetFloat(_key + "_" + nosaddKey, _nosadd);
            _name = GDEDataManager.GetString(_key + "_" + nameKey, _name);
            _EnglishName = GDEDataManager.GetString(_key + "_" + EnglishNameKey, _EnglishName);
        }

        /// <summary>
        /// Restores the default for this one field, then refreshes only _score from the record's
        /// dictionary. The other four fields keep their current values.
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
        /// Resets all five field keys and reloads the record through LoadFromDict, which refreshes
        /// every field and then applies saved data again.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, nameKey);
            GDEDataManager.ResetToDefault(_key, scoreKey);
            GDEDataManager.ResetToDefault(_key, pointKey);
            GDEDataManager.ResetToDefault(_key, nosaddKey);
            GDEDataManager.ResetToDefault(_key, EnglishNameKey);

            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
}
