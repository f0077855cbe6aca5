/*
 * On start, plays the attached AudioSource and calls PanelManager's Load with Y1, DaZhao and the
 * current panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhoneShow : MonoBehaviour
{
    void Start()
    {
        GetComponent<AudioSource>().Play();
        PanelManager.GetInstance().Load("Y1", "DaZhao", PanelManager.panel);
    }
}
