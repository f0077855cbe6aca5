/*
 * Plays or restores a bird's feeding result when the object starts, choosing the case by the
 * parent's name or its own. For Bird1 and Bird3, a PlayerPrefs flag makes the head-bobbing
 * animation, the drop and the fade play only on the first start. Later starts just snap the
 * dropped item to its end position. For Bird2, the tool appears directly if its step is done;
 * otherwise BirdEat2 on the body takes over.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BirdEat : MonoBehaviour
{
    public Transform head;
    public Transform fe;
    public Transform shit;
    public Transform shitPos;
    public Transform fesTool;
    public Transform body;

    void Start()
    {
        // Bird1 and Bird3 check the parent's name, but Bird2 checks this object's own name.
        if (transform.parent.name == "Bird1")
        {
            // GetInt returns 0 for a missing key, so the first start stores 6 and animates, and
            // every later start only restores.
            if (PlayerPrefs.GetInt("ShitOut") != 6)
            {
                PlayerPrefs.SetInt("ShitOut", 6);
                Invoke("DOAction", 0.4f);
            }
            else
            {
                Invoke("HaveEat1", 0.4f);
            }
        }
        else if (transform.parent.name == "Bird3")
        {
            if (PlayerPrefs.GetInt("KeyOut") != 6)
            {
                PlayerPrefs.SetInt("KeyOut", 6);
                Invoke("DOAction", 0.4f);
            }
            else
            {
                Invoke("HaveEat1", 0.4f);
            }
        }
        else if (name == "Bird2")
        {
            // The tool is restored only if no "Fes" child remains under the tool root and step
            // CU5Fe is recorded.
            if (Tools.ToolRoot.Find("Fes") == null && Steps.CheckStep("CU5Fe"))
            {
                Invoke("HaveEat2", 0.4f);
            }
            else
                body.GetComponent<BirdEat2>().enabled = true;
        }
    }

    void DOAction()
    {
        // Eight 0.3 s yoyo loops take 2.4 s, the same length as the fade below. The item drops in
        // the OnKill callback, which runs once the tween ends under DOTween's default auto-kill.
        head.DORotate(new Vector3(0, 0, 40), 0.3f).SetLoops(8, LoopType.Yoyo).OnKill(() =>
                    {
                        shit.gameObject.SetActive(true);
                        shit.DOMove(shitPos.position, 0.4f);
                        shit.DOScale(Vector3.one, 0.4f);
                        shit.DORotate(Vector3.zero, 0.4f);
                    });
        fe.gameObject.SetActive(true);
        fe.GetComponent<Image>().DOFade(0, 2.4f).SetEase(Ease.Linear).OnKill(() =>
        {
            fe.gameObject.SetActive(false);
        });
        // Records fe as inactive and shit as open, each by its full hierarchy path.
        GameSave.instance.SaveSetFalse(GameSave.GetEntirePath(fe));
        GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(shit));
    }

    void DoActionFe()
    {
        head.DORotate(new Vector3(0, 0, 40), 0.3f).SetLoops(8, LoopType.Yoyo).OnKill(() =>
        {
            fesTool.gameObject.SetActive(true);
            fesTool.DOMove(shitPos.position, 0.4f);
            fesTool.DOScale(Vector3.one, 0.4f);
            fesTool.DORotate(Vector3.zero, 0.4f);
        });
        fe.GetComponent<Image>().DOFade(0, 2.4f).SetEase(Ease.Linear);
    }

    void HaveEat1()
    {
        if (shit != null)
        {
            shit.gameObject.SetActive(true);
            // Sets the same end values DOAction tweens to, without animating.
            shit.rotation = Quaternion.Euler(Vector3.zero);
            shit.localScale = Vector3.one;
            shit.position = shitPos.position;
        }
    }

    void HaveEat2()
    {
        fesTool.gameObject.SetActive(true);
        fesTool.rotation = Quaternion.Euler(Vector3.zero);
        fesTool.localScale = Vector3.one;
        fesTool.position = shitPos.position;
    }

}
