/*
 * On start, asks PanelManager to unload the tools in use, passing false.
 */
using UnityEngine;

public class UnloadUsingS : MonoBehaviour
{
    private void Start()
    {
        PanelManager.UnLoadUsingTools(false);
    }
}
