/*
 * Each time this object is enabled, destroys close if Steps.CheckStep(stepName) passes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DestoryBySteps : MonoBehaviour {
    public GameObject close;
    public string stepName;

	// Use this for initialization
	void OnEnable () {
        if (Steps.CheckStep(stepName) && close != null)
        {
            Destroy(close);
        }
	}
}
