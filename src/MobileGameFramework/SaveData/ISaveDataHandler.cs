using System;
using System.Collections.Generic;

namespace MobileGameFramework.SaveData {
    public interface ISaveDataHandler {
        void Init(SaveDataConfiguration configuration);
        /// <summary>
        /// Data is string keys to string values, and both calls answer through callbacks.
        /// </summary>
        void Save(Dictionary<string, string> dict, Action<bool> callback);
        void Load(Action<Dictionary<string, string>> callback);
    }
}
