using System;
using UnityEngine;

namespace MobileGameFramework.SaveData {
    /**
     * Configuration component for saving and loading the games data.
     */
    public class SaveDataConfiguration : MonoBehaviour {
        public SaveDataConfigurationPair[] saveData;
    }

    /**
     * 1) Add all your dateKeys to this array
     * 2) SaveDataManager will read all values from
     * your system automatically and save them for you.
     */
    [Serializable]
    public class SaveDataConfigurationPair {
        public string key;
        public string defaultValue;
    }
}
