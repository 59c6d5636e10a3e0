/*
 * Inspector data for strings that differ by platform: each entry has a lookup id and one value per
 * store.
 */
using UnityEngine;
using System;

namespace MobileGameFramework.PlatformString
{
    public class PlatformStringConfiguration : MonoBehaviour
    {
        public PlatformStringData[] stringData;
    }

    [Serializable]
    public class PlatformStringData
    {
        public string id;
        public string stringIOS;
        public string stringAndroid;
        public string stringFireOS;
    }
}
