/*
 * Deactivates its object on enable unless running in the iPhone player, so it appears only on iOS.
 */
using UnityEngine;

[AddComponentMenu("RJ proz/GUI/HideButtonOnOtherPlatforms")]
public class HideButtonOnOtherPlatforms : MonoBehaviour
{
    // Use this for initialization

    void OnEnable()
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        gameObject.SetActive(false);
    }
}
