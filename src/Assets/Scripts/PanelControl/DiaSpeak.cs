/*
 * Reacts to clicks on a character. Without the Clothes tool, it shows openDia and one text chosen
 * by system language, each fading from 0.8 to full alpha over 2.4 s. With Clothes, it swaps in
 * getClothesMan, fades in getClothes and uses up one use of the tool.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class DiaSpeak : MonoBehaviour, IPointerClickHandler
{
    public GameObject openDia;
    public GameObject getClothes;
    public Text Chinese;
    public Text English;
    public Text Japanese;
    public Sprite getClothesMan;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (Tools.GetUsingName() != "Clothes")
        {
            Image img = openDia.GetComponent<Image>();
            // Killing the old fade fires its OnKill, which hides openDia, so this must come before
            // SetActive(true) or a repeat click would leave the dialogue hidden.
            img.DOKill();
            openDia.SetActive(true);
            img.color = new Color(img.color.r, img.color.g, img.color.b, 0.8f);
            // When this 2.4 s fade completes and is killed, openDia is hidden again.
            img.DOFade(1, 2.4f).OnKill(()=>
                {
                    openDia.SetActive(false);
                });

            SystemLanguage type = Application.systemLanguage;

            // All three texts are hidden first so only the chosen language stays visible.
            Chinese.gameObject.SetActive(false);
            English.gameObject.SetActive(false);
            Japanese.gameObject.SetActive(false);

            // English covers every language except the three Chinese values and Japanese.
            Text txt = English;
            if (type == SystemLanguage.ChineseSimplified || type == SystemLanguage.ChineseTraditional || type == SystemLanguage.Chinese)
            {
                txt = Chinese;
            }
            else if (type == SystemLanguage.Japanese)
            {
                txt = Japanese;
            }
            else
            {
                txt = English;
            }

            txt.gameObject.SetActive(true);
            txt.DOKill();
            txt.color = new Color(txt.color.r, txt.color.g, txt.color.b, 0.8f);
            txt.DOFade(1, 2.4f);
        }
        else
        {
            Image ima = GetComponent<Image>();
            ima.sprite = getClothesMan;
            // Both images start fully transparent so they fade in from nothing.
            ima.color = new Color(1, 1, 1, 0); 
            ima.DOFade(1,0.2f);
            getClothes.SetActive(true);
            Image gc = getClothes.GetComponent<Image>();
            gc.color = new Color(1, 1, 1, 0);
            gc.DOFade(1, 1.2f);
            Tools.usingTool.GetComponent<ClickOnTools>().DecreaseUseTims();
        }
    }
}
