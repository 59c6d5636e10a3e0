using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace MobileGameFramework.SaveData {
    /**
     * Handles saving and loading for the google cloud service.
     * In order to use this handler, the project must be set up correctly and the apps account must be logged in on google on the device.
     * Please refer to the framework documentation.
     */
    public class SaveDataHandlerGoogle : ISaveDataHandler {
        private string saveFileName = "MGF_SG";
        private string dataDelimiter = ";";
        /// <summary>
        /// Shared by Save and Load so that the single open callback knows which action it serves.
        /// </summary>
        private bool willWriteData;
        private ISavedGameMetadata currMetadata;
        /// <summary>
        /// Encoded at Save time and written once the saved game has opened.
        /// </summary>
        private byte[] currSaveData;
        private bool isAuthenticated;
        private Action<bool> OnDataSavedCallback;
        private Action<Dictionary<string, string>> OnDataLoadedCallback;

        private SaveDataConfiguration configuration;

        public void Init(SaveDataConfiguration configuration) {
            this.configuration = configuration;
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                .EnableSavedGames()
                .Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();
            // Authentication is asynchronous; Save and Load before it succeeds fall back to local
            // storage.
            Social.localUser.Authenticate(OnAuthenticated);
        }

        private void OnAuthenticated(bool success) {
            isAuthenticated = success;
        }

        /// <summary>
        /// Stores the callback first because the cloud write reports back later.
        /// </summary>
        public void Save(Dictionary<string, string> dict, Action<bool> callback) {
            OnDataSavedCallback = callback;
            willWriteData = true;
            currSaveData = ParseDictionaryToBytes(dict);

            //Also always save to local storage (as a backup)
            foreach (var keyValue in dict) {
                // Written before the cloud step so the local backup exists even when the cloud
                // write fails.
                PlayerPrefs.SetString(keyValue.Key, keyValue.Value);
            }
            PlayerPrefs.Save();
            
            // When not authenticated only the local backup is written, and the save reports a
            // failure.
            if (isAuthenticated) {
                OpenSavedGame(saveFileName);
            }
            else {
                OnDataSavedCallback(false);
            }
        }

        public void Load(Action<Dictionary<string, string>> callback) {
            OnDataLoadedCallback = callback;
            willWriteData = false;
            if (isAuthenticated) {
                OpenSavedGame(saveFileName);
            }
            else {
                LoadFromLocalStorage();
            }
        }

        private void OpenSavedGame(string filename) {
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
            // Conflicts between versions resolve to the original, which may drop the newer one.
            savedGameClient.OpenWithAutomaticConflictResolution(
                filename, 
                DataSource.ReadCacheOrNetwork, 
                ConflictResolutionStrategy.UseOriginal, 
                OnSavedGameOpened);
        }

        private void OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game) {
            if (status == SavedGameRequestStatus.Success) {
                if (willWriteData) {
                    SaveGame(game, currSaveData, TimeSpan.Zero);
                }
                else {
                    LoadGameData(game);
                }
            }
            else {
                // A failed open during a save keeps only the local backup and reports a failure.
                if (willWriteData) {
                    Debug.LogWarning("Cloud storage not available! Data has been saved to lokal storage.");
                    OnDataSavedCallback(false);
                }
                else {
                    LoadFromLocalStorage();
                }
            }
        }

        private void SaveGame(ISavedGameMetadata game, byte[] savedData, TimeSpan totalPlaytime) {
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

            SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
            builder = builder
                .WithUpdatedPlayedTime(totalPlaytime)
                .WithUpdatedDescription("Saved game at " + DateTime.Now);

            SavedGameMetadataUpdate updatedMetadata = builder.Build();
            savedGameClient.CommitUpdate(game, updatedMetadata, savedData, OnSavedGameWritten);
        }

        private void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game) {
            if (status == SavedGameRequestStatus.Success) {
                OnDataSavedCallback(true);
            }
            else {
                Debug.LogError("Error Save Game: " + status);
                OnDataSavedCallback(false);
            }
        }

        private void LoadGameData(ISavedGameMetadata game) {
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
            savedGameClient.ReadBinaryData(game, OnSavedGameLoaded);
        }

        /// <summary>
        /// Any read failure falls back to the PlayerPrefs backup written by Save.
        /// </summary>
        private void OnSavedGameLoaded(SavedGameRequestStatus status, byte[] data) {
            if (status == SavedGameRequestStatus.Success) {
                OnDataLoadedCallback(ParseBytesToDictionary(data));
            }
            else {
                LoadFromLocalStorage();
            }
        }

        private void LoadFromLocalStorage() {
            Debug.LogWarning("Cloud storage not available! Loading lokal data instead.");

            Dictionary<string, string> savedData = new Dictionary<string, string>();
            foreach (SaveDataConfigurationPair config in configuration.saveData) {
                // Missing keys come back as the configured defaults.
                savedData.Add(config.key, PlayerPrefs.GetString(config.key, config.defaultValue));
            }
            OnDataLoadedCallback(savedData);
        }

        /**
         * Transforms a dictionary to a byte array to save to google cloud
         */
        private byte[] ParseDictionaryToBytes(Dictionary<string, string> dict) {
            string str = string.Empty;
            foreach (KeyValuePair<string, string> keyValue in dict) {
                str +=
                    keyValue.Key + dataDelimiter +
                    keyValue.Value + dataDelimiter;
            }

            return GetBytes(str);
        }

        private Dictionary<string, string> ParseBytesToDictionary(byte[] bytes) {
            Dictionary<string, string> dict = new Dictionary<string, string>();

            string str = GetString(bytes);
            
            //Apparently when no data was saved earlier, this will be empty. We then create a List of Defaults as if it was created "1:1"
            if(str == string.Empty)
            {
                foreach (var config in configuration.saveData) {
                    dict.Add(config.key, config.defaultValue);
                }
            }
            else //If the savegame wasnt empty, we parse it quite easily just as saved above
            {
                // Empty entries are kept so an empty value keeps its place: "a;;b;1;" splits into
                // a, "", b, 1 and a last empty piece, which the loop leaves out.
                var split = str.Split(new string[] {dataDelimiter}, StringSplitOptions.None);
                
                for (int i = 0; i + 1 < split.Length; i += 2) {
                    dict.Add(split[i], split[i + 1]);
                }
            }

            return dict;
        }

        /**
         * Convert a string to a byte array.
         * see https://answers.unity.com/questions/800006/how-can-i-convert-a-string-to-byte-without-using-se.html
         * We do it like this because of iOS compatibility issues
         */
        private byte[] GetBytes(string str) {
            // Copies raw UTF-16 code units, two bytes per char: "ab" becomes 4 bytes.
            byte[] bytes = new byte[str.Length * sizeof(char)];
            Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /**
         * Convert a byte array to string.
         * see https://answers.unity.com/questions/800006/how-can-i-convert-a-string-to-byte-without-using-se.html
         * We do it like this because of iOS compatibility issues
         */
        private string GetString(byte[] bytes) {
            // Odd byte counts lose the final byte, as integer division rounds down.
            char[] chars = new char[bytes.Length / sizeof(char)];
            Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
            return new string(chars);
        }
    }
}
