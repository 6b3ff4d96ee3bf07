/*
 * Abstract base for the data records: it holds the protected _key that subclasses assign directly
 * and declares the two load methods they override.
 */
namespace GameDataEditor {
    using System.Collections.Generic;
    using UnityEngine;

    public abstract class IGDEData
    {
        protected string _key;
        public string Key
        {
            private set
            {
                _key = value;
            }
            get
            {
                return _key;
            }
        }

        public abstract void LoadFromDict(string key, Dictionary<string, object> dict);

        public abstract void LoadFromSavedData(string key);
    }
}
