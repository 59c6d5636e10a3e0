/*
 * At Start, picks one of four per-language materials for this object's MeshRenderer by matching
 * the current localization language code.
 */
using UnityEngine;

public class UIPowerupLocalization : MonoBehaviour {

    public Material EN_Material;
    public Material DE_Material;
    public Material FR_Material;
    public Material ES_Material;

    public UIPowerupLocalization()
    {
    }

    private void Start()
    {
        ReplaceTextures();
    }

    /// <summary>
    /// Language codes other than these four leave the renderer's existing material in place, and
    /// because the check runs only once, a language change after Start does not update it.
    /// </summary>
    private void ReplaceTextures()
    {
        if (I2.Loc.LocalizationManager.CurrentLanguageCode == "de")
        {
            GetComponent<MeshRenderer>().material = DE_Material;
        }
        else if (I2.Loc.LocalizationManager.CurrentLanguageCode == "en")
        {
            GetComponent<MeshRenderer>().material = EN_Material;
        }
        else if (I2.Loc.LocalizationManager.CurrentLanguageCode == "fr")
        {
            GetComponent<MeshRenderer>().material = FR_Material;
        }
        else if (I2.Loc.LocalizationManager.CurrentLanguageCode == "es")
        {
            GetComponent<MeshRenderer>().material = ES_Material;
        }
    }
}
