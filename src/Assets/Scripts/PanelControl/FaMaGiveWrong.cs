/*
 * Flashes wrongIma when a tool whose name contains FaMa is used here before the FaMaCorrect step
 * passes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class FaMaGiveWrong : MonoBehaviour, IPointerClickHandler
{
    public Image wrongIma;

    public void OnPointerClick(PointerEventData eventData)
    {
        ShowWrongIma();
    }

    void ShowWrongIma()
    {
        if (!Steps.CheckStep("FaMaCorrect") && Tools.GetUsingName().Contains("FaMa"))
        {
            // Killing the fade fires its OnKill, which starts the scale tween, and killing that
            // hides the image. Both are killed before SetActive(true), so a repeat click restarts
            // the flash cleanly.
            wrongIma.DOKill();
            wrongIma.transform.DOKill();
            wrongIma.gameObject.SetActive(true);

            wrongIma.color = new Color(wrongIma.color.r, wrongIma.color.g, wrongIma.color.b, 0);
            wrongIma.DOFade(1, 0.4f).OnKill(() =>
            {
                // The 2.4 s Z-scale tween serves as the wait before the image is hidden.
                wrongIma.transform.DOScaleZ(1, 2.4f).OnKill(() =>
                {
                    wrongIma.gameObject.SetActive(false);
                });
            });
        }
    }
}
