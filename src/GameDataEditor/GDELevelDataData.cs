/*
 * Holds one level record's twelve fields and mirrors each change into GDEDataManager under a
 * composite name: the record key, an underscore, then the field's key string. LoadFromDict fills
 * the backing fields from a dictionary and then always calls LoadFromSavedData, which reads every
 * field from GDEDataManager and passes the current field values as the second argument of each Get
 * call. A null dictionary goes straight to that second step. Property setters write through only
 * when the value changes. The Reset_ methods and ResetAll restore defaults through GDEDataManager
 * and then read values back from its dictionary for _key, so they depend on _key already holding
 * the record's key.
 */
namespace GameDataEditor {
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;
    using GameDataEditor;

    public class GDELevelDataData : IGDEData
    {
        /// <summary>
        /// Starts with an empty key and loads nothing; LoadFromDict or LoadFromSavedData assigns
        /// the record key later, and setters used before that build their storage names from the
        /// empty key.
        /// </summary>
        public GDELevelDataData()
        {
            _key = string.Empty;
        }

        /// <summary>
        /// Binds the record to key without reading anything, so the fields keep their C# defaults
        /// (false, 0, 0f, null) until a Load method runs.
        /// </summary>
        public GDELevelDataData(string key)
        {
            _key = key;
        }

        private bool _isUnlock;
        /// <summary>
        /// Each static key string has two uses: it names the entry read from the dictionary passed
        /// to LoadFromDict, and it is the suffix of the GDEDataManager name. Renaming it changes
        /// both lookups at once.
        /// </summary>
        private static string isUnlockKey = "isUnlock";
		public bool isUnlock
        {
            get
            {
                return _isUnlock;
            }
            set
            {
                // Skipping equal values means that assigning the same flag again makes no SetBool
                // call.
                if(_isUnlock != value)
                {
                    _isUnlock = value;
                    // Composite name example: with _key "Level1" this writes "Level1_isUnlock".
                    // LoadFromSavedData reads the same name, so the two key expressions must stay
                    // identical.
                    GDEDataManager.SetBool(_key + "_" + isUnlockKey, _isUnlock);
                }
            }
        }

        private int _needStunt;
        private static string needStuntKey = "needStunt";
		public int needStunt
        {
            get
            {
                return _needStunt;
            }
            set
            {
                if(_needStunt != value)
                {
                    _needStunt = value;
                    GDEDataManager.SetInt(_key + "_" + needStuntKey, _needStunt);
                }
            }
        }

        private int _needProps;
        private static string needPropsKey = "needProps";
		public int needProps
        {
            get
            {
                return _needProps;
            }
            set
            {
                if(_needProps != value)
                {
                    _needProps = value;
                    GDEDataManager.SetInt(_key + "_" + needPropsKey, _needProps);
                }
            }
        }

        private int _nowMedal;
        private static string nowMedalKey = "nowMedal";
		public int nowMedal
        {
            get
            {
                return _nowMedal;
            }
            set
            {
                if(_nowMedal != value)
                {
                    _nowMedal = value;
                    GDEDataManager.SetInt(_key + "_" + nowMedalKey, _nowMedal);
                }
            }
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
                    GDEDataManager.SetInt(_key + "_" + scoreKey, _score);
                }
            }
        }

        private int _medalCount;
        private static string medalCountKey = "medalCount";
		public int medalCount
        {
            get
            {
                return _medalCount;
            }
            set
            {
                if(_medalCount != value)
                {
                    _medalCount = value;
                    GDEDataManager.SetInt(_key + "_" + medalCountKey, _medalCount);
                }
            }
        }

        private float _needTime;
        private static string needTimeKey = "needTime";
		public float needTime
        {
            get
            {
                return _needTime;
            }
            set
            {
                // The float comparison is exact, so any difference triggers SetFloat, while
                // assigning the identical value does not.
                if(_needTime != value)
                {
                    _needTime = value;
                    GDEDataManager.SetFloat(_key + "_" + needTimeKey, _needTime);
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
                // String != compares text, not references, so a different string instance with the
                // same contents makes no SetString call.
                if(_name != value)
                {
                    _name = value;
                    GDEDataManager.SetString(_key + "_" + nameKey, _name);
                }
            }
        }

        private string _levelType;
        private static string levelTypeKey = "levelType";
		public string levelType
        {
            get
            {
                return _levelType;
            }
            set
            {
                if(_levelType != value)
                {
                    _levelType = value;
                    GDEDataManager.SetString(_key + "_" + levelTypeKey, _levelType);
                }
            }
        }

        private string _viewPath;
        private static string viewPathKey = "viewPath";
		public string viewPath
        {
            get
            {
                return _viewPath;
            }
            set
            {
                if(_viewPath != value)
                {
                    _viewPath = value;
                    GDEDataManager.SetString(_key + "_" + viewPathKey, _viewPath);
                }
            }
        }

        private string _scene;
        private static string sceneKey = "scene";
		public string scene
        {
            get
            {
                return _scene;
            }
            set
            {
                if(_scene != value)
                {
                    _scene = value;
                    GDEDataManager.SetString(_key + "_" + sceneKey, _scene);
                }
            }
        }

        private string _needMedal;
        /// <summary>
        /// needMedal is typed as a string, unlike the numeric needStunt and needProps, so it goes
        /// through SetString, GetString and TryGetString.
        /// </summary>
        private static string needMedalKey = "needMedal";
		public string needMedal
        {
            get
            {
                return _needMedal;
            }
            set
            {
                if(_needMedal != value)
                {
                    _needMedal = value;
                    GDEDataManager.SetString(_key + "_" + needMedalKey, _needMedal);
                }
            }
        }

        /// <summary>
        /// _key is assigned before the null check so that both the fallback branch and the normal
        /// branch load under dataKey. A null dict is accepted and just means saved data alone is
        /// read.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;

            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            // The out arguments write straight into the backing fields and bypass the setters, so
            // reading the dictionary triggers no SetX writes back to GDEDataManager.
            dict.TryGetBool(isUnlockKey, out _isUnlock);
            dict.TryGetInt(needStuntKey, out _needStunt);
            dict.TryGetInt(needPropsKey, out _needProps);
            dict.TryGetInt(nowMedalKey, out _nowMedal);
            dict.TryGetInt(scoreKey, out _score);
            dict.TryGetInt(medalCountKey, out _medalCount);
            dict.TryGetFloat(needTimeKey, out _needTime);
            dict.TryGetString(nameKey, out _name);
            dict.TryGetString(levelTypeKey, out _levelType);
            dict.TryGetString(viewPathKey, out _viewPath);
            dict.TryGetString(sceneKey, out _scene);
            dict.TryGetString(needMedalKey, out _needMedal);

            // This runs after the dict reads so that the dict values become the second argument of
            // every Get call in LoadFromSavedData. Reversing the order would let the dict values
            // overwrite whatever LoadFromSavedData produced.
            LoadFromSavedData(dataKey);
        }

        /// <summary>
        /// This can also be called on its own to rebind the record to another key. Whatever the
        /// fields currently hold, from a dict or an earlier load, is what gets passed as each Get
        /// call's second argument.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;

            // Each read uses the same composite name as the matching setter, for example
            // "Level1_needStunt" for needStunt.
            _isUnlock = GDEDataManager.GetBool(_key + "_" + isUnlockKey, _isUnlock);
            _needStunt = GDEDataManager.GetInt(_key + "_" + needStuntKey, _needStunt);
            _needProps = GDEDataManager.GetInt(_key + "_" + needPropsKey, _needProps);
            _nowMedal = GDEDataManager.GetInt(_key + "_" + nowMedalKey, _nowMedal);
            _score = GDEDataManager.GetInt(_key + "_" + scoreKey, _score);
            _medalCount = GDEDataManager.GetInt(_key + "_" + medalCountKey, _medalCount);
            _needTime = GDEDataManager.GetFloat(_key + "_" + needTimeKey, _needTime);
            _name = GDEDataManager.GetString(_key + "_" + nameKey, _name);
            _levelType = GDEDataManager.GetString(_key + "_" + levelTypeKey, _levelType);
            _viewPath = GDEDataManager.GetString(_key + "_" + viewPathKey, _viewPath);
            _scene = GDEDataManager.GetString(_key + "_" + sceneKey, _scene);
            _needMedal = GDEDataManager.GetString(_key + "_" + needMedalKey, _needMedal);
        }

        /// <summary>
        /// Every Reset_ method follows the same pattern. ResetToDefault receives the record key and
        /// the field key separately; the record's whole dictionary is then fetched, and only this
        /// one field is read back from it. The other eleven fields keep their in-memory values.
        /// </summary>
        public void Reset_isUnlock()
        {
            GDEDataManager.ResetToDefault(_key, isUnlockKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            // The value is read into the backing field, so the refreshed value is not written back
            // through SetBool.
            dict.TryGetBool(isUnlockKey, out _isUnlock);
        }

        public void Reset_needStunt()
        {
            GDEDataManager.ResetToDefault(_key, needStuntKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(needStuntKey, out _needStunt);
        }

        public void Reset_needProps()
        {
            GDEDataManager.ResetToDefault(_key, needPropsKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(needPropsKey, out _needProps);
        }

        public void Reset_nowMedal()
        {
            GDEDataManager.ResetToDefault(_key, nowMedalKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(nowMedalKey, out _nowMedal);
        }

        public void Reset_score()
        {
            GDEDataManager.ResetToDefault(_key, scoreKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(scoreKey, out _score);
        }

        public void Reset_medalCount()
        {
            GDEDataManager.ResetToDefault(_key, medalCountKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(medalCountKey, out _medalCount);
        }

        public void Reset_needTime()
        {
            GDEDataManager.ResetToDefault(_key, needTimeKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(needTimeKey, out _needTime);
        }

        public void Reset_name()
        {
            GDEDataManager.ResetToDefault(_key, nameKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(nameKey, out _name);
        }

        public void Reset_levelType()
        {
            GDEDataManager.ResetToDefault(_key, levelTypeKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(levelTypeKey, out _levelType);
        }

        public void Reset_viewPath()
        {
            GDEDataManager.ResetToDefault(_key, viewPathKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(viewPathKey, out _viewPath);
        }

        public void Reset_scene()
        {
            GDEDataManager.ResetToDefault(_key, sceneKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(sceneKey, out _scene);
        }

        public void Reset_needMedal()
        {
            GDEDataManager.ResetToDefault(_key, needMedalKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(needMedalKey, out _needMedal);
        }

        /// <summary>
        /// Resets all twelve field keys, each exactly once, in an order that differs from the
        /// declaration order. It then reloads through LoadFromDict, which refreshes every field and
        /// then applies LoadFromSavedData.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, nameKey);
            GDEDataManager.ResetToDefault(_key, levelTypeKey);
            GDEDataManager.ResetToDefault(_key, needTimeKey);
            GDEDataManager.ResetToDefault(_key, needStuntKey);
            GDEDataManager.ResetToDefault(_key, needPropsKey);
            GDEDataManager.ResetToDefault(_key, nowMedalKey);
            GDEDataManager.ResetToDefault(_key, isUnlockKey);
            GDEDataManager.ResetToDefault(_key, scoreKey);
            GDEDataManager.ResetToDefault(_key, viewPathKey);
            GDEDataManager.ResetToDefault(_key, sceneKey);
            GDEDataManager.ResetToDefault(_key, needMedalKey);
            GDEDataManager.ResetToDefault(_key, medalCountKey);

            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            // Routing dict through LoadFromDict refreshes all fields in one call, and a null dict
            // there falls back to LoadFromSavedData under the same key.
            LoadFromDict(_key, dict);
        }
    }
}
