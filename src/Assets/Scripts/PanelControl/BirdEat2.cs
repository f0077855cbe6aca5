/*
 * On start, rocks head back and forth while fe fades out, then brings fesTool to shitPos at full
 * scale and zero rotation once the rocking ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BirdEat2 : MonoBehaviour
{
    public Transform head;
    public Transform fe;
    public Transform shitPos;
    public Transform fesTool;

    void Start()
    {
        Invoke("DoActionFe", 0f);
        Debug.Log("ac");
    }

    void DoActionFe()
    {
        // Eight yoyo loops of 0.3 s last 2.4 s, matching the 2.4 s fade of fe below; OnKill runs
        // when the finished tween is auto-killed.
        head.DORotate(new Vector3(0, 0, 40), 0.3f).SetLoops(8, LoopType.Yoyo).OnKill(() =>
        {
            fesTool.gameObject.SetActive(true);
            fesTool.DOMove(shitPos.position, 0.4f);
            fesTool.DOScale(Vector3.one, 0.4f);
            fesTool.DORotate(Vector3.zero, 0.4f);
        });
        fe.gameObject.SetActive(true);
        fe.GetComponent<Image>().DOFade(0, 2.4f).SetEase(Ease.Linear);
    }
    
}
