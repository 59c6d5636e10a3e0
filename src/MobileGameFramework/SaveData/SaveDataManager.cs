using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace MobileGameFramework.SaveData {
    /**
     * Transfer data between the games save data system and 
     * the different data storage systems (e.g. iCloud)
     */
    public class SaveDataManager {
        /// <summary>
        /// Created eagerly; Init must still run before any other call.
        /// </summary>
        private static readonly SaveDataManager _instance = new SaveDataManager();

        public delegate void SaveDataEventHandler();
        public event SaveDataEventHandler OnDataSavedEvent;
        public event SaveDataEventHandler OnDataLoadedEvent;

        private Dictionary<string, Func<ISaveDataHandler>> handler;

        /// <summary>
        /// Holds every value in memory; Save writes it all and Load replaces it whole.
        /// </summary>
        private Dictionary<string, string> savedData;
        private ISaveDataHandler saveDataHandler;
        private SaveDataConfiguration configuration;

        /**
         * Singleton
         */
        private SaveDataManager() {

        }

        /**
         * Singleton
         */
        public static SaveDataManager instance {
            get {
                return _instance;
            }
        }

        /**
         * Call this method to initialize the save data manager and save data handler.
         * It's recommended to save and load data using only this SaveDataManager class.
         *
         * @param useCloudSave
         *          Set this to true to use cloud storage.
         *          If it is set to false, the SaveDataManager will force an handler for local storage.
         * @param configuration
         *          The configuration component containing all the information about the data you are going to load and save.
         */
        public void Init(bool useCloudSave, SaveDataConfiguration configuration) {
            this.configuration = configuration;
            savedData = new Dictionary<string, string>();
            handler = new Dictionary<string, Func<ISaveDataHandler>>() {
                { "local", HandlerCreator<SaveDataHandlerLocal>.Create },
                { CurrentPlatform.IOS, HandlerCreator<SaveDataHandlerApple>.Create },
                { CurrentPlatform.ANDROID, HandlerCreator<SaveDataHandlerGoogle>.Create },
                { CurrentPlatform.FIREOS, HandlerCreator<SaveDataHandlerAmazon>.Create },
                { CurrentPlatform.EDITOR, HandlerCreator<SaveDataHandlerLocal>.Create },
            };
            if (!useCloudSave) {
                saveDataHandler = handler["local"]();
            } else {
                // Throws KeyNotFoundException when the platform has no handler entry.
                saveDataHandler = handler[CurrentPlatform.instance.platform]();
            }

            // Defaults are in place before the handler starts, so reads work before a Load
            // finishes.
            FillDictionaryWithDefaultValues();
            saveDataHandler.Init(configuration);
        }

        private void FillDictionaryWithDefaultValues() {
            foreach (var configPair in configuration.saveData) {
                //Load the value from defaults
                savedData.Add(configPair.key, configPair.defaultValue);
            }
        }

        /**
         * Call this method to save all your data to your certain saving system.
         * The task will be performed in the background. 
         *
         * To ensure that the SaveDataManager is initialized, we should manually call the saving functionality
         * once on first startup
         */
        public void Save() {
            // Sends every value held, including ones added with SetString beyond the
            // configuration.
            saveDataHandler.Save(savedData, OnGameDataSaved);
        }

        /**
        * Call this method to load all your data from your certain saving system.
        * The task will be performed in the background. 
        * Please remember: you need to save first to guarantee, that there will be data.
        */
        public void Load() {
            saveDataHandler.Load(OnGameDataLoaded);
        }

        private void OnGameDataSaved(bool success) {
            if(!success) {
                Debug.LogWarning("Could not save data!");
                return;
            }
            if (OnDataSavedEvent != null) {
                OnDataSavedEvent();
            }
        }

        private void OnGameDataLoaded(Dictionary<string, string> dict) {
            // Replaces all values; a handler returning fewer keys makes later getters throw for
            // the missing ones.
            savedData = dict;
            if (OnDataLoadedEvent != null) {
                OnDataLoadedEvent();
            }
        }

        /**
         * You can set a new value manually without passing the SaveDataConfiguration.
         * Call the Save()-method to save all values.
         */
        public void SetString(string key, string value) {
            // Adds keys outside the configuration as well; Load only brings back configured keys.
            if (savedData.ContainsKey(key)) {
                savedData[key] = value;
            } else {
                savedData.Add(key, value);
            }
        }

        public string GetString(string key) {
            if (!savedData.ContainsKey(key)) {
                throw new ArgumentException("key " + key + " not found", "key");
            }
            return savedData[key];
        }

        /**
        * You can set a new value manually without passing the SaveDataConfiguration.
        * Call the Save()-method to save all values.
        */
        public void SetFloat(string key, float value) {
            // Stored with the invariant culture, so it reads the same after the device's language
            // changes.
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public float GetFloat(string key) {
            if (!savedData.ContainsKey(key)) {
                throw new ArgumentException("key " + key + " not found", "key");
            }
            // Throws FormatException on an empty or non-numeric stored string.
            return float.Parse(GetString(key), CultureInfo.InvariantCulture);
        }

        public void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public int GetInt(string key)
        {
            if (!savedData.ContainsKey(key))
            {
                throw new ArgumentException("key " + key + " not found", "key");
            }
            // Throws FormatException when the stored value is empty or not an integer.
            return int.Parse(GetString(key));
        }
    }
}
