/*
 * Pops the object in from zero scale with an overshoot, then pulses its graphic toward red
 * forever.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EscapeFadeColor : MonoBehaviour {

	// Use this for initialization
	void Start () {
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.8f).SetEase(Ease.OutBack);
        GetComponent<MaskableGraphic>().DOColor(Color.red, 1.8f).SetLoops(-1, LoopType.Yoyo);
	}
}
