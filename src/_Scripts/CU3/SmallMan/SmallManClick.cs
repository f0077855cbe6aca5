/*
 * Handles clicks on the small man and picks an action by the name of the tool in use. The Camera
 * shows a photo, CU3Photo makes a bird replace his hat, Shit spins and shrinks him away into
 * stars, and any other name strokes his beard. Each action records the objects it opens or deletes
 * through GameSave.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SmallManClick : MonoBehaviour, IPointerClickHandler
{
    public GameObject photo;
    public GameObject whiteLight;
    public GameObject hat;
    public GameObject bird;
    public GameObject shitOnFace;
    public GameObject starts;
    public Transform hand;
    public Transform beardL;
    public Transform beardR;
    private string open1 = "Mains/CU3/SmallManBirdSc";
    private string hide1 = "Mains/CU3/SmallMan0InScene";
    private string hide2 = "Mains/CU3/SmallManClean";
    public void OnPointerClick(PointerEventData eventData)
    {
        if (Tools.GetUsingName() == "Camera")
        {
            TakePhoto();
        }else if (Tools.GetUsingName() == "CU3Photo")
        {
            GivePhoto();
        }else if (Tools.GetUsingName() == "Shit")
        {
            UseShit();
        }
        else // 捋胡子
        {
            StrokeBeard();
        }
    }

    void TakePhoto()
    {
        whiteLight.SetActive(true);
        // The white flash fades out over 0.2s and is destroyed when its tween is killed, which
        // DOTween also does when the tween completes.
        whiteLight.GetComponent<Image>().DOFade(0, 0.2f).OnKill(() => {
            Destroy(whiteLight);
        });
        photo.SetActive(true);
        GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(photo.transform));
        Tools.usingTool.GetComponent<ClickOnTools>().DestoryTool();
    }

    void GivePhoto()
    {
        // Clicks stay blocked until the hat has faded; they are turned back on in the innermost
        // callback.
        GetComponent<Image>().raycastTarget = false;
        PanelManager.panel.Find(open1).gameObject.SetActive(true);
        GameSave.instance.SaveOpenPath(open1);

        Destroy(PanelManager.panel.Find(hide1).gameObject);
        GameSave.instance.SaveDeletePath(hide1);
        Tools.UseTool(transform, 0.4f, () => {
            // The hat deletion and the bird opening are recorded before the animation plays.
            GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(hat.transform));
            GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(bird.transform));
            // A y scale of -1 mirrors the hand for the reach. The scale goes back to one once the
            // hand has rotated back to zero.
            hand.localScale = new Vector3(1, -1,1);
            hand.DORotate(new Vector3(0,0,30), 0.6f).OnKill(() => {
                hand.DORotate(Vector3.zero, 0.4f).OnKill(() => {
                    hand.localScale = Vector3.one;
                });
                hat.GetComponent<Image>().DOFade(0, 0.4f).OnKill(() => {
                    Destroy(hat);
                    bird.SetActive(true);
                    GetComponent<Image>().raycastTarget = true;
                });
            });
            
        });
    }

    void StrokeBeard()
    {
        
        GetComponent<Image>().raycastTarget = false;
        // Eight yoyo loops of 0.06s take 0.48s, and the even count leaves the hand and beards at
        // their starting angle. Clicks resume when the hand tween ends.
        hand.DORotate(new Vector3(0, 0, 18), 0.06f).SetLoops(8, LoopType.Yoyo).OnKill(() => {
            GetComponent<Image>().raycastTarget = true;
        });
        beardL.DORotate(new Vector3(0, 0, 10), 0.06f).SetLoops(8, LoopType.Yoyo);
        beardR.DORotate(new Vector3(0, 0, 10), 0.06f).SetLoops(8, LoopType.Yoyo);
    }

    void UseShit()
    {
        // The parent and hide2 are recorded as deleted and the stars as opened before any
        // animation runs. Clicks stay off because the parent is destroyed.
        GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(transform.parent));
        GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(starts.transform));
        GetComponent<Image>().raycastTarget = false;
        Destroy(PanelManager.panel.Find(hide2).gameObject);
        GameSave.instance.SaveDeletePath(hide2);
        Tools.UseTool(beardL, 0.01f, () => {


            transform.parent.DOScale(0, 1.2f).OnKill(()=> {
                Destroy(transform.parent.gameObject);
            });
            // Six incremental half-turns of 0.2s make three full spins over 1.2s, which matches
            // the length of the shrink before the parent is destroyed.
            transform.parent.DORotate(new Vector3(0, 0, 180), 0.2f).SetEase(Ease.Linear).SetLoops(6, LoopType.Incremental);


            starts.SetActive(true);
            Steps.AddStep("StarsFlash");


        });
    }
}
