using System.Collections;
using UnityEngine;

public class DisplayAdWindow : MonoBehaviour
{
    // Show ad as soon as we pop into OOC Flow
    // Attached to DisplayAdWindow gameObject
    void OnEnable()
    {
        AdsWrapper.ShowInterstitial(InterstitialContext.OOCFLOW);
        StartCoroutine(yieldDisable());
    }

    IEnumerator yieldDisable()
    {
        yield return new WaitForSeconds(0.5f);
        NGUITools.SetActive(gameObject, false);
    }
}
