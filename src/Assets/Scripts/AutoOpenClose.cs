/*
 * On start, fades in the Images of the open objects from transparent and fades out those of the
 * close objects, destroying each one and recording its path with GameSave when its fade ends.
 */
using System.Collections.Generic;

using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class AutoOpenClose : MonoBehaviour {

    public List<GameObject> open;
    public List<GameObject> close;
    public float time;
	// Use this for initialization
	void Start () 
    {
        if (open.Count > 0)
        {
            foreach (var openGo in open)
            {
                openGo.SetActive(true);
                var graph = openGo.GetComponent<Image>();
                if (graph != null)
                {
                    var x = graph.color;
                    // Alpha is zeroed first so the fade always starts from invisible.
                    graph.color = new Color(x.r, x.g, x.b, 0);
                    graph.DOFade(1, time);
                }
            }
        }
        if (close.Count > 0)
        {
            foreach (var closeGo in close)
            {
                var img = closeGo.GetComponent<Image>();
                if (img != null)
                {
                    // OnKill also runs when the tween completes; close objects without an Image
                    // are left untouched.
                    img.DOFade(0, time).OnKill(
                        () =>
                        {
                            Destroy(closeGo);
                            // Destroy is deferred to the end of the frame, so the transform can
                            // still be read here.
                            GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(closeGo.transform));
                        }
                        );
                }
            }
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
