/*
 * Holds one car record in memory and mirrors each change to saved data through GDEDataManager. The
 * key prefix is set by LoadFromDict or LoadFromSavedData, and each setter writes under it only
 * when the new value differs from the cached one. LoadFromDict fills the fields with defaults from
 * a dictionary and then calls LoadFromSavedData, so saved values override those defaults. Loading
 * writes straight into the backing fields, so it never triggers a save. Because the constructor
 * leaves the key empty, a setter called before any load writes under a bare key: price would be
 * saved as "_price".
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// One car record. Each field is cached in memory and mirrored to saved data under the key
    /// "&lt;record key&gt;_&lt;field key&gt;", so "car1" with price is stored as "car1_price".
    /// The equipped parts are references to CarParts records and are saved as those records' keys.
    /// </summary>
    public class GDECarDataData : IGDEData
    {
        /// <summary>
        /// The key stays empty until one of the two load methods assigns it.
        /// </summary>
        public GDECarDataData()
        {
            _key = string.Empty;
        }

        #region Keys
        /// <summary>
        /// These strings are both the dictionary keys and the saved-key suffixes, so renaming one
        /// makes existing saves and default data under the old name unreachable.
        /// </summary>
        private static string isunlockKey = "isunlock";
        private static string priceKey = "price";
        private static string needMedalKey = "needMedal";
        private static string speedKey = "speed";
        private static string stabilizeKey = "stabilize";
        private static string nosKey = "nos";
        private static string nameKey = "name";
        private static string cnnameKey = "cnname";
        private static string needMedalTypeKey = "needMedalType";
        private static string needMoneyKey = "needMoney";
        private static string payKey = "pay";
        private static string nowEngineKey = "nowEngine";
        private static string nowNosPartsKey = "nowNosParts";
        private static string nowTyreKey = "nowTyre";
        private static string nowColorKey = "nowColor";
        private static string flyStuntKey = "flyStunt";
        #endregion

        private bool _isunlock;
        /// Is the car unlocked?
        public bool isunlock {
            get {
                return _isunlock;
            }
            set {
                // The equality guard keeps repeated assignments of the same value from writing to
                // saved data again.
                if( _isunlock != value )
                {
                    _isunlock = value;
                    GDEDataManager.SetBool( _key+"_"+isunlockKey, _isunlock );
                }
            }
        }

        private int _price;
        public int price {
            get {
                return _price;
            }
            set {
                if( _price != value )
                {
                    _price = value;
                    GDEDataManager.SetInt( _key+"_"+priceKey, _price );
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
                // Floats are compared exactly, so any difference, however small, is saved.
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

        private string _name;
        public string name {
            get {
                return _name;
            }
            set {
                // C# string != compares text, not reference, so assigning equal text saves
                // nothing, while changing null to an empty string does save.
                if( _name != value )
                {
                    _name = value;
                    GDEDataManager.SetString( _key+"_"+nameKey, _name );
                }
            }
        }

        private string _cnname;
        /// The car's name shown in Chinese.
        public string cnname {
            get {
                return _cnname;
            }
            set {
                if( _cnname != value )
                {
                    _cnname = value;
                    GDEDataManager.SetString( _key+"_"+cnnameKey, _cnname );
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

        private string _needMoney;
        /// Real-money price as shown after "$", e.g. "1.99".
        public string needMoney {
            get {
                return _needMoney;
            }
            set {
                if( _needMoney != value )
                {
                    _needMoney = value;
                    GDEDataManager.SetString( _key+"_"+needMoneyKey, _needMoney );
                }
            }
        }

        private string _pay;
        /// Billing key for the real-money purchase.
        public string pay {
            get {
                return _pay;
            }
            set {
                if( _pay != value )
                {
                    _pay = value;
                    GDEDataManager.SetString( _key+"_"+payKey, _pay );
                }
            }
        }

        private GDECarPartsData _nowEngine;
        public GDECarPartsData nowEngine {
            get {
                return _nowEngine;
            }
            set {
                // Compared by reference: equipping another record's instance saves its key.
                if( _nowEngine != value )
                {
                    _nowEngine = value;
                    // What is stored is the reference itself; the record's own field values are
                    // saved under that record's key, not here.
                    GDEDataManager.SetCustom( _key+"_"+nowEngineKey, _nowEngine );
                }
            }
        }

        private GDECarPartsData _nowNosParts;
        public GDECarPartsData nowNosParts {
            get {
                return _nowNosParts;
            }
            set {
                if( _nowNosParts != value )
                {
                    _nowNosParts = value;
                    GDEDataManager.SetCustom( _key+"_"+nowNosPartsKey, _nowNosParts );
                }
            }
        }

        private GDECarPartsData _nowTyre;
        public GDECarPartsData nowTyre {
            get {
                return _nowTyre;
            }
            set {
                if( _nowTyre != value )
                {
                    _nowTyre = value;
                    GDEDataManager.SetCustom( _key+"_"+nowTyreKey, _nowTyre );
                }
            }
        }

        private GDECarPartsData _nowColor;
        public GDECarPartsData nowColor {
            get {
                return _nowColor;
            }
            set {
                if( _nowColor != value )
                {
                    _nowColor = value;
                    GDEDataManager.SetCustom( _key+"_"+nowColorKey, _nowColor );
                }
            }
        }

        private List<GDEFlyStuntDataData> _flyStunt;
        /// The car's four air stunts, in swipe order: up, down, left, right.
        public List<GDEFlyStuntDataData> flyStunt {
            get {
                return _flyStunt;
            }
            set {
                // Only assigning a new list saves; changing the list in place does not.
                if( _flyStunt != value )
                {
                    _flyStunt = value;
                    // The whole list is saved under the one key "<record key>_flyStunt".
                    GDEDataManager.SetCustomList( _key+"_"+flyStuntKey, _flyStunt );
                }
            }
        }

        /// <summary>
        /// Loads defaults from dict, then lets saved values override them. A record reference in
        /// dict is the referenced record's key and is resolved through the data dictionary.
        /// </summary>
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            // The key must be set first, because LoadFromSavedData and all later setters build
            // their saved keys from it.
            _key = dataKey;
            if( dict == null )
            {
                // With no dictionary, there are no defaults to read, so a fresh instance keeps the
                // type defaults (false, 0, null) wherever nothing is saved.
                LoadFromSavedData( dataKey );
                return;
            }

            // Values go into the backing fields rather than through the setters, so loading
            // defaults writes nothing to saved data.
            dict.TryGetBool( isunlockKey, out _isunlock );
            dict.TryGetInt( priceKey, out _price );
            dict.TryGetInt( needMedalKey, out _needMedal );
            dict.TryGetFloat( speedKey, out _speed );
            dict.TryGetFloat( stabilizeKey, out _stabilize );
            dict.TryGetFloat( nosKey, out _nos );
            dict.TryGetString( nameKey, out _name );
            dict.TryGetString( cnnameKey, out _cnname );
            dict.TryGetString( needMedalTypeKey, out _needMedalType );
            dict.TryGetString( needMoneyKey, out _needMoney );
            dict.TryGetString( payKey, out _pay );
            dict.TryGetCustom( nowEngineKey, out _nowEngine );
            dict.TryGetCustom( nowNosPartsKey, out _nowNosParts );
            dict.TryGetCustom( nowTyreKey, out _nowTyre );
            dict.TryGetCustom( nowColorKey, out _nowColor );
            dict.TryGetCustomList( flyStuntKey, out _flyStunt );
            // Must run after the dictionary reads, so saved progress (bought, equipped) wins over
            // the defaults.
            LoadFromSavedData( dataKey );
        }

        /// <summary>
        /// Every read passes the current field as the fallback, so a field with nothing saved keeps
        /// its in-memory value.
        /// </summary>
        public override void LoadFromSavedData( string dataKey )
        {
            // The key is set here as well, so this method works when called on its own, not only
            // through LoadFromDict.
            _key = dataKey;
            // For example, if the dictionary gave false and "car1_isunlock" is saved as true, the
            // car ends up unlocked; with nothing saved, it stays false.
            _isunlock = GDEDataManager.GetBool( _key+"_"+isunlockKey, _isunlock );
            _price = GDEDataManager.GetInt( _key+"_"+priceKey, _price );
            _needMedal = GDEDataManager.GetInt( _key+"_"+needMedalKey, _needMedal );
            _speed = GDEDataManager.GetFloat( _key+"_"+speedKey, _speed );
            _stabilize = GDEDataManager.GetFloat( _key+"_"+stabilizeKey, _stabilize );
            _nos = GDEDataManager.GetFloat( _key+"_"+nosKey, _nos );
            _name = GDEDataManager.GetString( _key+"_"+nameKey, _name );
            _cnname = GDEDataManager.GetString( _key+"_"+cnnameKey, _cnname );
            _needMedalType = GDEDataManager.GetString( _key+"_"+needMedalTypeKey, _needMedalType );
            _needMoney = GDEDataManager.GetString( _key+"_"+needMoneyKey, _needMoney );
            _pay = GDEDataManager.GetString( _key+"_"+payKey, _pay );
            // A saved part reference replaces the default part; if nothing is saved, the reference
            // from the dictionary stays.
            _nowEngine = GDEDataManager.GetCustom( _key+"_"+nowEngineKey, _nowEngine );
            _nowNosParts = GDEDataManager.GetCustom( _key+"_"+nowNosPartsKey, _nowNosParts );
            _nowTyre = GDEDataManager.GetCustom( _key+"_"+nowTyreKey, _nowTyre );
            _nowColor = GDEDataManager.GetCustom( _key+"_"+nowColorKey, _nowColor );
            // A saved list replaces the in-memory list object as a whole; it is not merged item by
            // item.
            _flyStunt = GDEDataManager.GetCustomList( _key+"_"+flyStuntKey, _flyStunt );
        }
    }
}
