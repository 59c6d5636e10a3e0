using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

namespace MobileGameFramework.SaveData {
    /**
     * Handles saving and loading for the apple iCloud service.
     * In order to use this handler, the project must be set up correctly and enable iCloud/KeyValue in the app developer panel.
     * Please refer to the framework documentation.
     */
    public class SaveDataHandlerApple : ISaveDataHandler {
        private SaveDataConfiguration configuration;
        /// <summary>
        /// Decided once in Init; Save reports this flag as its success result.
        /// </summary>
        private bool iCloudAvailable;

        /**
         * Initializes KeyValueStore
         * @return iCloud KeyValueStore is available = true | not available = false
         */
        [DllImport("__Internal")]
        private static extern bool _init();
        /**
         * Saves a new value to the specified key
         * @param key the key under which the value should be saved; max length 64 bytes
         * @param value the value to save
         */
        [DllImport("__Internal")]
        private static extern void _setString(string key, string value);
        /**
         * Gets the saved value of the specified key
         * @param key the key to get the value from
         * @return saved value as string
         */
        [DllImport("__Internal")]
        private static extern string _getString(string key);

        public void Init(SaveDataConfiguration configuration) {
            this.configuration = configuration;
            // Must run before any read or write of the key value store.
            iCloudAvailable = _init();
            if (!iCloudAvailable) {
                Debug.LogWarning("iCloud is not available. Data will be stored locally.");
            }
        }

        public void Save(Dictionary<string, string> dict, Action<bool> callback) {
            foreach (var keyValue in dict) {
                SetString(keyValue.Key, keyValue.Value);
            }
            // Values are still written when iCloud is unavailable, but the caller is told the save
            // failed.
            callback(iCloudAvailable);
        }

        public void Load(Action<Dictionary<string, string>> callback) {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (SaveDataConfigurationPair config in configuration.saveData) {
                var value = GetString(config.key);
                // An empty value counts as never saved, so the configured default is used.
                if(value == string.Empty) {
                    Debug.Log("Set default value");
                    value = config.defaultValue;
                }
                dict.Add(config.key, value);
            }
            callback(dict);
        }
#region interop
        /**
         * Saves a string in the iCloud KeyValueStore
         * @param key the key under which the string should be saved; max length 64 bytes
         * @param value the string value to save
         */
        private void SetString(string key, string value) {
            // Only measured as ASCII and logged; the key is still passed to the store when over 64
            // bytes.
            if(System.Text.Encoding.ASCII.GetByteCount(key) > 64){
                Debug.LogError("Key '" + key + "' is too long! Maximum: 64 bytes.");
            }
            _setString(key, value);
        }

        /**
         * Retrieves a string from the iCloud KeyValueStore
         * @param key the key linked to the value we want to receive
         * @result the stored value as a string
         */
        private string GetString(string key) {
            return _getString(key);
        }
#endregion
    }
}
