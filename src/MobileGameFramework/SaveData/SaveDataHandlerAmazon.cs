using System;
using System.Collections.Generic;
using UnityEngine;

namespace MobileGameFramework.SaveData {
    /**
     * Handles saving and loading for the amazon cloud service.
     * In order to use this handler, the project must be set up correctly and enable whispersync in the amazons developer panel.
     * Please refer to the framework documentation.
     *
     * Limitations: No data synchronization support. Getters may return old values
     */
    public class SaveDataHandlerAmazon : ISaveDataHandler {
        private SaveDataConfiguration configuration;

        public void Init(SaveDataConfiguration configuration) {
            this.configuration = configuration;
        }

        /// <summary>
        /// Writes each pair through Whispersync and always reports success, without waiting for a
        /// sync.
        /// </summary>
        public void Save(Dictionary<string, string> dict, Action<bool> callback) {
            AGSGameDataMap gameData = AGSWhispersyncClient.GetGameData();
            foreach(var keyValue in dict) {
                AGSSyncableString element = gameData.GetLatestString(keyValue.Key);
                element.Set(keyValue.Value);
            }
            callback(true);
        }

        /// <summary>
        /// Reads only the keys in the configuration; any other key in the cloud data is ignored.
        /// </summary>
        public void Load(Action<Dictionary<string, string>> callback) {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            AGSGameDataMap gameData = AGSWhispersyncClient.GetGameData();

            foreach (SaveDataConfigurationPair config in configuration.saveData) {
                AGSSyncableString element = gameData.GetLatestString(config.key);
                var value = element.GetValue();
                Debug.Log("value: " + value);
                // An empty stored string counts as never saved and is replaced by the configured
                // default.
                if(value == string.Empty) {
                    Debug.Log("Set default value");
                    value = config.defaultValue;
                }
                dict.Add(config.key, value);
            }
            callback(dict);
        }
    }
}
