using System;
using System.Collections.Generic;
using UnityEngine;

namespace MobileGameFramework.SaveData {
    /**
     * Handles data exchange via local storage
     */
    public class SaveDataHandlerLocal : ISaveDataHandler {
        private SaveDataConfiguration configuration;

        /**
         * Call this method to initialize this handler. Should be called from SaveDataManager automatically.
         *
         * @param configuration
         *          The configuration component containing all the information about the data you are going to load and save.
         */
        public void Init(SaveDataConfiguration configuration) {
            this.configuration = configuration;
        }

        /**
         * Call this method to save a dictionary of key-value-pairs in local storage.
         *
         * @param dict
         *          The dictionary conntaining all data to save.
         *
         * @param callback
         *          The method to be called when the data was saved.
         */
        public void Save(Dictionary<string, string> dict, Action<bool> callback) {
            // Values are staged in PlayerPrefs and written to disk before success is reported.
            foreach (var keyValue in dict) {
                PlayerPrefs.SetString(keyValue.Key, keyValue.Value);
            }
            PlayerPrefs.Save();
            callback(true);
        }

        /**
         * Call this method load the data from local storage as a dictionary.
         *
         * @param callback
         *          The method to be called when the data was loaded.
         */
        public void Load(Action<Dictionary<string, string>> callback) {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (SaveDataConfigurationPair config in configuration.saveData) {
                // A key that was never saved comes back as its configured default.
                dict.Add(config.key, PlayerPrefs.GetString(config.key, config.defaultValue));
            }
            callback(dict);
        }
    }
}
