using UnityEngine;

[AddComponentMenu("RJ proz/GUI/HideButtonOnOtherPlatforms")]
public class HideButtonOnOtherPlatforms : MonoBehaviour
{
    // Use this for initialization

    void OnEnable()
    {

        gameObject.SetActive(false);
    }
}
