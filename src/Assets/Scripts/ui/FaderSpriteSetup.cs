/*
 * Gives the Image the plane sprite once, then removes this component.
 */
using UnityEngine;
using UnityEngine.UI;


public class FaderSpriteSetup: MonoBehaviour
{
    // Initialize
    void Start()
    {
        GetComponent<Image>().sprite = GameSpriteProvider.GetPlane();

        Destroy(this);
    }
}
