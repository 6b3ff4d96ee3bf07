/*
 * Holds one car-part record in memory and mirrors each change into GDEDataManager's saved store.
 * Each entry is named by the record key, an underscore and a field name, such as "id110_price".
 * LoadFromDict fills the cached fields from a definition dictionary and then calls
 * LoadFromSavedData, which replaces them with saved values, passing the cached values as
 * fallbacks. Each property setter writes through to the store only when the new value differs from
 * the cached one. The Reset_ methods and ResetAll ask the manager to restore defaults and then
 * re-read the cached fields from the dictionary the manager returns for the key.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// The class overrides members of IGDEData, and the _key it writes under comes from there. Two
    /// instances with the same key therefore read and write the same saved entries.
    /// </summary>
    public class GDECarPartsData : IGDEData
    {
        /// <summary>
        /// Leaves the key empty, so until LoadFromDict or LoadFromSavedData assigns one, setters
        /// write entries such as "_price" with nothing before the underscore.
        /// </summary>
        public GDECarPartsData()
        {
            _key = string.Empty;
        }

        /// <summary>
        /// Stores the key but loads nothing, so the fields keep their type defaults (false, 0, 0f,
        /// null) until a Load method runs, while setters already write under
        /// "&lt;key&gt;_&lt;field&gt;".
        /// </summary>
        public GDECarPartsData( string key )
        {
            _key = key;
        }


        #region Keys
        /// <summary>
        /// Each name serves twice: as the lookup key in the definition dictionary and as the suffix
        /// of the saved entry name. They are static but not readonly, so changing one makes entries
        /// saved under the old name unreachable for every instance.
        /// </summary>
        private static string isunlockKey = "isunlock";
        private static string watchADUnlockKey = "watchADUnlock";
        private static string priceKey = "price";
        private static string completeLevelsKey = "completeLevels";
        private static string needMedalKey = "needMedal";
        private static string speedKey = "speed";
        private static string stabilizeKey = "stabilize";
        private static string nosKey = "nos";
        private static string typeKey = "type";
        private static string TypekeyKey = "Typekey";
        private static string needMedalTypeKey = "needMedalType";
        private static string texturePathKey = "texturePath";
        private static string tyrePathKey = "tyrePath";
        private static string iconPathKey = "iconPath";
        private static string needmoneyKey = "needmoney";
        private static string moneykeyKey = "moneykey";
        #endregion

        /// <summary>
        /// Backing field for isunlock. The Load and Reset methods assign it directly rather than
        /// through the setter, so loading and resetting never trigger a SetBool call.
        /// </summary>
        private bool _isunlock;
        /// Is the Car part unlocked?
        public bool isunlock {
            get {
                return _isunlock;
            }
            set {
                // The inequality check skips the store write when nothing changes: assigning true
                // twice on key "id110" calls SetBool("id110_isunlock", true) once. If the stored
                // entry changed without this field being updated, re-assigning the cached value
                // writes nothing.
                if( _isunlock != value )
                {
                    _isunlock = value;
                    GDEDataManager.SetBool( _key+"_"+isunlockKey, _isunlock );
                }
            }
        }

        private bool _watchADUnlock;
        /// Use this to unlock it by watching AD.
        public bool watchADUnlock {
            get {
                return _watchADUnlock;
            }
            set {
                if( _watchADUnlock != value )
                {
                    _watchADUnlock = value;
                    GDEDataManager.SetBool( _key+"_"+watchADUnlockKey, _watchADUnlock );
                }
            }
        }

        private int _price;
        public int price {
            get {
                return _price;
            }
            set {
                // Example: on key "id254", changing price from 0 to 500 stores 500 under
                // "id254_price"; assigning 500 again makes no SetInt call.
                if( _price != value )
                {
                    _price = value;
                    GDEDataManager.SetInt( _key+"_"+priceKey, _price );
                }
            }
        }

        private int _completeLevels;
        /// This is the number of levels to unlock
        public int completeLevels {
            get {
                return _completeLevels;
            }
            set {
                if( _completeLevels != value )
                {
                    _completeLevels = value;
                    GDEDataManager.SetInt( _key+"_"+completeLevelsKey, _completeLevels );
                }
            }
        }

        private int _needMedal;
        public int needMedal {
            get {
                return _needMedal;
            }
            set {
                if( _needMedal != value )
                {
                    _needMedal = value;
                    GDEDataManager.SetInt( _key+"_"+needMedalKey, _needMedal );
                }
            }
        }

        private float _speed;
        public float speed {
            get {
                return _speed;
            }
            set {
                // Float comparison is exact, so any change, however small, is written. A NaN never
                // equals itself and would be written on every assignment.
                if( _speed != value )
                {
                    _speed = value;
                    GDEDataManager.SetFloat( _key+"_"+speedKey, _speed );
                }
            }
        }

        private float _stabilize;
        public float stabilize {
            get {
                return _stabilize;
            }
            set {
                if( _stabilize != value )
                {
                    _stabilize = value;
                    GDEDataManager.SetFloat( _key+"_"+stabilizeKey, _stabilize );
                }
            }
        }

        private float _nos;
        public float nos {
            get {
                return _nos;
            }
            set {
                if( _nos != value )
                {
                    _nos = value;
                    GDEDataManager.SetFloat( _key+"_"+nosKey, _nos );
                }
            }
        }

        private string _type;
        public string type {
            get {
                return _type;
            }
            set {
                // String inequality compares contents, so an equal but separate string writes
                // nothing. Null and empty count as different, and switching between them is
                // written.
                if( _type != value )
                {
                    _type = value;
                    GDEDataManager.SetString( _key+"_"+typeKey, _type );
                }
            }
        }

        /// <summary>
        /// Typekey is a separate field from type, stored under "&lt;key&gt;_Typekey"; nothing here
        /// keeps the two in step.
        /// </summary>
        private string _Typekey;
        public string Typekey {
            get {
                return _Typekey;
            }
            set {
                if( _Typekey != value )
                {
                    _Typekey = value;
                    GDEDataManager.SetString( _key+"_"+TypekeyKey, _Typekey );
                }
            }
        }

        private string _needMedalType;
        public string needMedalType {
            get {
                return _needMedalType;
            }
            set {
                if( _needMedalType != value )
                {
                    _needMedalType = value;
                    GDEDataManager.SetString( _key+"_"+needMedalTypeKey, _needMedalType );
                }
            }
        }

        private string _texturePath;
        public string texturePath {
            get {
                return _texturePath;
            }
            set {
                if( _texturePath != value )
                {
                    _texturePath = value;
                    GDEDataManager.SetString( _key+"_"+texturePathKey, _texturePath );
                }
            }
        }

        private string _tyrePath;
        public string tyrePath {
            get {
                return _tyrePath;
            }
            set {
                if( _tyrePath != value )
                {
                    _tyrePath = value;
                    GDEDataManager.SetString( _key+"_"+tyrePathKey, _tyrePath );
                }
            }
        }

        private string _iconPath;
        public string iconPath {
            get {
                return _iconPath;
            }
            set {
                if( _iconPath != value )
                {
                    _iconPath = value;
                    GDEDataManager.SetString( _key+"_"+iconPathKey, _iconPath );
                }
            }
        }

        /// <summary>
        /// needmoney is kept and stored as a string through SetString, unlike the int price, so
        /// reading it as a number takes a parse.
        /// </summary>
        private string _needmoney;
        public string needmoney {
            get {
                return _needmoney;
            }
            set {
                if( _needmoney != value )
                {
                    _needmoney = value;
                    GDEDataManager.SetString( _key+"_"+needmoneyKey, _needmoney );
                }
            }
        }

        private string _moneykey;
        public string moneykey {
            get {
                return _moneykey;
            }
            set {
                if( _moneykey != value )
                {
                    _moneykey = value;
                    GDEDataManager.SetString( _key+"_"+moneykeyKey, _moneykey );
                }
            }
        }

        /// <summary>
        /// Loads in two layers. Dictionary values go into the fields first, then LoadFromSavedData
        /// replaces each with its saved entry, using the current field as the fallback. Example: a
        /// dict price of 300 and a saved "id110_price" of 0 leave price at 0; with no saved entry,
        /// 300 passes through as the fallback.
        /// </summary>
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            // The key is assigned before the null check so later setter writes use the new prefix
            // on both paths.
            _key = dataKey;
            // With no dictionary, the definition layer is skipped and whatever the fields already
            // hold becomes the fallback for the saved lookup.
            if( dict == null )
            {
                LoadFromSavedData( dataKey );
                return;
            }

            // Each field is passed as an out argument, so the call itself assigns it. A new field
            // needs a line here, in LoadFromSavedData, its own Reset_ method and ResetAll.
            dict.TryGetBool( isunlockKey, out _isunlock );
            dict.TryGetBool( watchADUnlockKey, out _watchADUnlock );
            dict.TryGetInt( priceKey, out _price );
            dict.TryGetInt( completeLevelsKey, out _completeLevels );
            dict.TryGetInt( needMedalKey, out _needMedal );
            dict.TryGetFloat( speedKey, out _speed );
            dict.TryGetFloat( stabilizeKey, out _stabilize );
            dict.TryGetFloat( nosKey, out _nos );
            dict.TryGetString( typeKey, out _type );
            dict.TryGetString( TypekeyKey, out _Typekey );
            dict.TryGetString( needMedalTypeKey, out _needMedalType );
            dict.TryGetString( texturePathKey, out _texturePath );
            dict.TryGetString( tyrePathKey, out _tyrePath );
            dict.TryGetString( iconPathKey, out _iconPath );
            dict.TryGetString( needmoneyKey, out _needmoney );
            dict.TryGetString( moneykeyKey, out _moneykey );
            // This must come after the dictionary reads because it uses the values just read as
            // fallbacks; swapping the order would let definition values overwrite saved ones.
            LoadFromSavedData( dataKey );
        }

        /// <summary>
        /// Reads each saved entry named _key + "_" + field key, e.g. key "id113" gives "id113_nos".
        /// The cached field is the fallback, so an absent entry keeps the current value.
        /// Reassigning _key here also redirects every later setter write.
        /// </summary>
        public override void LoadFromSavedData( string dataKey )
        {
            _key = dataKey;
            _isunlock = GDEDataManager.GetBool( _key+"_"+isunlockKey, _isunlock );
            _watchADUnlock = GDEDataManager.GetBool( _key+"_"+watchADUnlockKey, _watchADUnlock );
            _price = GDEDataManager.GetInt( _key+"_"+priceKey, _price );
            _completeLevels = GDEDataManager.GetInt( _key+"_"+completeLevelsKey, _completeLevels );
            _needMedal = GDEDataManager.GetInt( _key+"_"+needMedalKey, _needMedal );
            _speed = GDEDataManager.GetFloat( _key+"_"+speedKey, _speed );
            _stabilize = GDEDataManager.GetFloat( _key+"_"+stabilizeKey, _stabilize );
            _nos = GDEDataManager.GetFloat( _key+"_"+nosKey, _nos );
            _type = GDEDataManager.GetString( _key+"_"+typeKey, _type );
            _Typekey = GDEDataManager.GetString( _key+"_"+TypekeyKey, _Typekey );
            _needMedalType = GDEDataManager.GetString( _key+"_"+needMedalTypeKey, _needMedalType );
            _texturePath = GDEDataManager.GetString( _key+"_"+texturePathKey, _texturePath );
            _tyrePath = GDEDataManager.GetString( _key+"_"+tyrePathKey, _tyrePath );
            _iconPath = GDEDataManager.GetString( _key+"_"+iconPathKey, _iconPath );
            _needmoney = GDEDataManager.GetString( _key+"_"+needmoneyKey, _needmoney );
            _moneykey = GDEDataManager.GetString( _key+"_"+moneykeyKey, _moneykey );
        }


        /// <summary>
        /// Restores this one field through the manager, then takes its value from the dictionary
        /// Get returns for the key, not from the saved entry that LoadFromSavedData would read. No
        /// SetBool follows, because the field is assigned directly.
        /// </summary>
        public void Reset_isunlock()
        {
            // ResetToDefault takes the record key and the field name as two arguments, whereas the
            // Set and Get calls use the joined "<key>_<field>" name.
            GDEDataManager.ResetToDefault(_key, isunlockKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetBool( isunlockKey, out _isunlock );
        }

        public void Reset_watchADUnlock()
        {
            GDEDataManager.ResetToDefault(_key, watchADUnlockKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetBool( watchADUnlockKey, out _watchADUnlock );
        }

        public void Reset_price()
        {
            GDEDataManager.ResetToDefault(_key, priceKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetInt( priceKey, out _price );
        }

        public void Reset_completeLevels()
        {
            GDEDataManager.ResetToDefault(_key, completeLevelsKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetInt( completeLevelsKey, out _completeLevels );
        }

        public void Reset_needMedal()
        {
            GDEDataManager.ResetToDefault(_key, needMedalKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetInt( needMedalKey, out _needMedal );
        }

        public void Reset_speed()
        {
            GDEDataManager.ResetToDefault(_key, speedKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetFloat( speedKey, out _speed );
        }

        public void Reset_stabilize()
        {
            GDEDataManager.ResetToDefault(_key, stabilizeKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetFloat( stabilizeKey, out _stabilize );
        }

        public void Reset_nos()
        {
            GDEDataManager.ResetToDefault(_key, nosKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetFloat( nosKey, out _nos );
        }

        public void Reset_type()
        {
            GDEDataManager.ResetToDefault(_key, typeKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetString( typeKey, out _type );
        }

        public void Reset_Typekey()
        {
            GDEDataManager.ResetToDefault(_key, TypekeyKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetString( TypekeyKey, out _Typekey );
        }

        public void Reset_needMedalType()
        {
            GDEDataManager.ResetToDefault(_key, needMedalTypeKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetString( needMedalTypeKey, out _needMedalType );
        }

        public void Reset_texturePath()
        {
            GDEDataManager.ResetToDefault(_key, texturePathKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetString( texturePathKey, out _texturePath );
        }

        public void Reset_tyrePath()
        {
            GDEDataManager.ResetToDefault(_key, tyrePathKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetString( tyrePathKey, out _tyrePath );
        }

        public void Reset_iconPath()
        {
            GDEDataManager.ResetToDefault(_key, iconPathKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetString( iconPathKey, out _iconPath );
        }

        public void Reset_needmoney()
        {
            GDEDataManager.ResetToDefault(_key, needmoneyKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetString( needmoneyKey, out _needmoney );
        }

        public void Reset_moneykey()
        {
            GDEDataManager.ResetToDefault(_key, moneykeyKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            dict.TryGetString( moneykeyKey, out _moneykey );
        }

        /// <summary>
        /// Resets all sixteen fields, in an order different from their declarations, then reloads
        /// through LoadFromDict. The result is the same two-layer load as at start: dictionary
        /// values from Get, replaced by any saved entries still present.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, typeKey );
            GDEDataManager.ResetToDefault(_key, TypekeyKey );
            GDEDataManager.ResetToDefault(_key, isunlockKey );
            GDEDataManager.ResetToDefault(_key, speedKey );
            GDEDataManager.ResetToDefault(_key, stabilizeKey );
            GDEDataManager.ResetToDefault(_key, nosKey );
            GDEDataManager.ResetToDefault(_key, priceKey );
            GDEDataManager.ResetToDefault(_key, completeLevelsKey );
            GDEDataManager.ResetToDefault(_key, needMedalTypeKey );
            GDEDataManager.ResetToDefault(_key, needMedalKey );
            GDEDataManager.ResetToDefault(_key, texturePathKey );
            GDEDataManager.ResetToDefault(_key, tyrePathKey );
            GDEDataManager.ResetToDefault(_key, iconPathKey );
            GDEDataManager.ResetToDefault(_key, needmoneyKey );
            GDEDataManager.ResetToDefault(_key, moneykeyKey );
            GDEDataManager.ResetToDefault(_key, watchADUnlockKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict );
            // Unlike the single-field resets, this path reruns LoadFromSavedData, so a saved entry
            // that outlasts the reset still wins; with a null dictionary, only saved entries are
            // read.
            LoadFromDict( _key, dict );
        }
    }
}
