/*
 * Holds one text entry as two strings, en and cn. Each is stored in GDEDataManager under the entry
 * key, an underscore and the field name, so key "Title" maps to "Title_en" and "Title_cn". Setters
 * write only when the text changes. LoadFromDict reads both strings from the dictionary and then
 * always lets LoadFromSavedData read them again, with the dict values as the second argument.
 */
namespace GameDataEditor {
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;
    using GameDataEditor;

    public class GDETextInfoData : IGDEData
    {
        public GDETextInfoData()
        {
            _key = string.Empty;
        }

        public GDETextInfoData(string key)
        {
            _key = key;
        }

        private string _en;
        private static string enKey = "en";
		public string en
        {
            get
            {
                return _en;
            }
            set
            {
                // Content comparison: assigning an equal string again does not call SetString.
                if(_en != value)
                {
                    _en = value;
                    GDEDataManager.SetString(_key + "_" + enKey, _en);
                }
            }
        }

        private string _cn;
        private static string cnKey = "cn";
		public string cn
        {
            get
            {
                return _cn;
            }
            set
            {
                if(_cn != value)
                {
                    _cn = value;
                    GDEDataManager.SetString(_key + "_" + cnKey, _cn);
                }
            }
        }

        /// <summary>
        /// A null dictionary skips the dict step and loads only through LoadFromSavedData under
        /// dataKey.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;

            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            dict.TryGetString(enKey, out _en);
            dict.TryGetString(cnKey, out _cn);

            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;

            _en = GDEDataManager.GetString(_key + "_" + enKey, _en);
            _cn = GDEDataManager.GetString(_key + "_" + cnKey, _cn);
        }

        /// <summary>
        /// Restores en's default, then refreshes just _en from the entry's dictionary and leaves
        /// _cn as it was.
        /// </summary>
        public void Reset_en()
        {
            GDEDataManager.ResetToDefault(_key, enKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(enKey, out _en);
        }

        public void Reset_cn()
        {
            GDEDataManager.ResetToDefault(_key, cnKey);
            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(cnKey, out _cn);
        }

        /// <summary>
        /// Resets both keys, then reloads both strings together through LoadFromDict.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, enKey);
            GDEDataManager.ResetToDefault(_key, cnKey);

            Dictionary<string, object> dict = null;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
}
