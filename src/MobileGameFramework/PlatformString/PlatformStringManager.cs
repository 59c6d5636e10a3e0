/*
 * Resolves the configured strings to the value for the running platform once, at Init, and then
 * serves them by id. As with the leaderboard id table, only the current platform's value is kept,
 * and the editor receives the iOS string.
 */
using System;
using System.Collections.Generic;

namespace MobileGameFramework.PlatformString
{
    public class PlatformStringManager
    {
        /// <summary>
        /// Scratch map from platform to the current entry's string. It is cleared after each entry,
        /// so the next entry's Adds do not collide.
        /// </summary>
        Dictionary<string, string> stringsInConfiguration;
        Dictionary<string, string> platformStrings;

        private PlatformStringManager() { }
        private static readonly PlatformStringManager _instance = new PlatformStringManager();
        public static PlatformStringManager instance
        {
            get
            {
                return _instance;
            }
        }
    
        public void Init(PlatformStringConfiguration configuration)
        {
            platformStrings = new Dictionary<string, string>();
            stringsInConfiguration = new Dictionary<string, string>();
            foreach (PlatformStringData data in configuration.stringData)
            {
                stringsInConfiguration.Add(CurrentPlatform.IOS, data.stringIOS);
                stringsInConfiguration.Add(CurrentPlatform.ANDROID, data.stringAndroid);
                stringsInConfiguration.Add(CurrentPlatform.FIREOS, data.stringFireOS);
                stringsInConfiguration.Add(CurrentPlatform.EDITOR, data.stringIOS);

                // Example: on FIREOS, an entry with id "rate" and stringFireOS "x" stores "rate"
                // -> "x". A repeated id makes Add throw ArgumentException, which stops Init
                // partway.
                platformStrings.Add(data.id, stringsInConfiguration[CurrentPlatform.instance.platform]);
                stringsInConfiguration.Clear();
            }
        }

        public string GetString (string stringID)
        {
            // Unknown ids throw instead of returning null; an empty configured value is returned
            // as it is.
            if (!platformStrings.ContainsKey(stringID))
            {
                throw new ArgumentException("stringID " + stringID + " not found. Check PlatformStringConfiguration.", "stringID");
            }
            return platformStrings[stringID];
        }
    }
}
