/*
 * Sets the attached Button interactable to UnityAD.adReady each time this object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnityADInteractable : MonoBehaviour
{
    private void OnEnable()
    {
        if (!UnityAD.adReady)
        {
            GetComponent<Button>().interactable = false;
        }
        else
            GetComponent<Button>().interactable = true;
    }
}
