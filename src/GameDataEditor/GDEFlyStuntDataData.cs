/*
 * Caches one fly-stunt record (score, duration, nos bonus and names) and mirrors it into
 * GDEDataManager's saved store under "<key>_<field>" names. Setters write only on change.
 * LoadFromDict reads definition values and then lets saved entries replace them. The Reset_
 * methods restore a default through the manager and re-read the field from the dictionary it
 * returns.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// All six fields are prefixed in the store by the record key inherited from IGDEData, so the
    /// default constructor's empty key yields names such as "_score".
    /// </summary>
    public class GDEFlyStuntDataData : IGDEData
    {
        public GDEFlyStuntDataData()
        {
            _key = string.Empty;
        }

        public GDEFlyStuntDataData( string key )
        {
            _key = key;
        }


        #region Keys
        /// <summary>
        /// These names are both the dictionary keys and the saved-entry suffixes, so a record keyed
        /// "id503" stores its score as "id503_score".
        /// </summary>
        private static string scoreKey = "score";
        private static string keepTimeKey = "keepTime";
        private static string nosaddKey = "nosadd";
        private static string nameKey = "name";
        private static string gestureKey = "gesture";
        private static string EnglishNameKey = "EnglishName";
        #endregion

        private int _score;
        public int score {
            get {
                return _score;
            }
            set {
                // Only a differing score is written: setting 120 on a record already at 120 makes
                // no SetInt call.
                if( _score != value )
                {
                    _score = value;
                    GDEDataManager.SetInt( _key+"_"+scoreKey, _score );
                }
            }
        }

        private float _keepTime;
        /// It's how long the actions would last.
        public float keepTime {
            get {
                return _keepTime;
            }
            set {
                // Exact float comparison: any change is written, and a NaN, never equal to itself,
                // is written every time.
                if( _keepTime != value )
                {
                    _keepTime = value;
                    GDEDataManager.SetFloat( _key+"_"+keepTimeKey, _keepTime );
                }
            }
        }

        private float _nosadd;
        /// How much (nos) you will add after completing the move.
        public float nosadd {
            get {
                return _nosadd;
            }
            set {
                if( _nosadd != value )
                {
                    _nosadd = value;
                    GDEDataManager.SetFloat( _key+"_"+nosaddKey, _nosadd );
                }
            }
        }

        /// <summary>
        /// The lowercase name and EnglishName are independent fields, each stored under its own
        /// suffix.
        /// </summary>
        private string _name;
        public string name {
            get {
                return _name;
            }
            set {
                if( _name != value )
                {
                    _name = value;
                    GDEDataManager.SetString( _key+"_"+nameKey, _name );
                }
            }
        }

        private string _gesture;
        public string gesture {
            get {
                return _gesture;
            }
            set {
                if( _gesture != value )
                {
                    _gesture = value;
                    GDEDataManager.SetString( _key+"_"+gestureKey, _gesture );
                }
            }
        }

        private string _EnglishName;
        /// English names displayed to the player.
        public string EnglishName {
            get {
                return _EnglishName;
            }
            set {
                if( _EnglishName != value )
                {
                    _EnglishName = value;
                    GDEDataManager.SetString( _key+"_"+EnglishNameKey, _EnglishName );
                }
            }
        }

        /// <summary>
        /// Dictionary values load first and saved entries replace them. A null dictionary goes
        /// straight to the saved entries, with the fields' current values as fallbacks.
        /// </summary>
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            _key = dataKey;
            if( dict == null )
            {
                LoadFromSavedData( dataKey );
                return;
            }

            dict.TryGetInt( scoreKey, out _score );
            dict.TryGetFloat( keepTimeKey, out _keepTime );
            dict.TryGetFloat( nosaddKey, out _nosadd );
            dict.TryGetString( nameKey, out _name );
            dict.TryGetString( gestureKey, out _gesture );
            dict.TryGetString( EnglishNameKey, out _EnglishName );
            // This runs last because it uses the values just read as fallbacks; earlier,
            // definition values would overwrite saved ones.
            LoadFromSavedData( dataKey );
        }

        /// <summary>
        /// Each Get passes the cached field as its fallback, so on a fresh instance any unsaved
        /// field stays 0, 0f or null. The key is reassigned, so later setter writes follow it.
        /// </summary>
        public override void LoadFromSavedData( string dataKey )
        {
            _key = dataKey;
            _score = GDEDataManager.GetInt( _key+"_"+scoreKey, _score );
            _keepTime = GDEDataManager.GetFloat( _key+"_"+keepTimeKey, _keepTime );
            _nosadd = GDEDataManager.GetFloat( _key+"_"+nosaddKey, _nosadd );
            _name = GDEDataManager.GetString( _key+"_"+nameKey, _name );
            _gesture = GDEDataManager.GetString( _key+"_"+gestureKey, _gesture );
            _EnglishName = GDEDataManager.GetString( _key+"_"+EnglishNameKey, _EnglishName );
        }


        /// <summary>
        /// Restores the score through the manager, then copies it from the dictionary Get returns
        /// into the field directly, without calling SetInt.
        /// </summary>
        public void Reset_score()
        {
            GDEDataManager.ResetToDefault(_key, scoreKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetInt( scoreKey, out _score );
        }

        public void Reset_keepTime()
        {
            GDEDataManager.ResetToDefault(_key, keepTimeKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetFloat( keepTimeKey, out _keepTime );
        }

        public void Reset_nosadd()
        {
            GDEDataManager.ResetToDefault(_key, nosaddKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetFloat( nosaddKey, out _nosadd );
        }

        public void Reset_name()
        {
            GDEDataManager.ResetToDefault(_key, nameKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetString( nameKey, out _name );
        }

        public void Reset_gesture()
        {
            GDEDataManager.ResetToDefault(_key, gestureKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetString( gestureKey, out _gesture );
        }

        public void Reset_EnglishName()
        {
            GDEDataManager.ResetToDefault(_key, EnglishNameKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetString( EnglishNameKey, out _EnglishName );
        }

        /// <summary>
        /// Resets all six fields, then reloads via LoadFromDict, so any saved entry still present
        /// replaces the dictionary value.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, nameKey );
            GDEDataManager.ResetToDefault(_key, scoreKey );
            GDEDataManager.ResetToDefault(_key, gestureKey );
            GDEDataManager.ResetToDefault(_key, keepTimeKey );
            GDEDataManager.ResetToDefault(_key, nosaddKey );
            GDEDataManager.ResetToDefault(_key, EnglishNameKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            LoadFromDict( _key, dict );
        }
    }
}
