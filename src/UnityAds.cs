/*
 * Gives a scene object a ShowAd method that shows an ad through Unity's Advertisement class.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{
    public void ShowAd()
    {
        Advertisement.Show();
    }
}
