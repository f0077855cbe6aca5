/*
 * On start, loads the sprite for the tool in use. For water containers, it fills the static size
 * (2 for big, 1 for small) and warter fields, which every instance shares.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WarterShow : MonoBehaviour
{
    public Image pic;
    public static int warter;
    /// <summary>
    /// Keeps its previous value (initially 2) when the tool is neither a big nor a small container.
    /// </summary>
    public static int size = 2;
    public static string nameTool;
    private void Start()
    {
        nameTool = Tools.GetUsingName();
        pic.sprite = Resources.Load<Sprite>("Tools/" + nameTool);
        if (nameTool.Contains("BigWarter"))
        {
            size = 2;
            // The last character is parsed as the amount, so "BigWarter3" gives 3. A non-digit
            // final character would throw a FormatException.
            warter = int.Parse((nameTool[nameTool.Length - 1]).ToString());
        }
        else if (nameTool.Contains("SmallWarter"))
        {
            size = 1;
            warter = int.Parse((nameTool[nameTool.Length - 1]).ToString());
        }
        else
            Debug.Log(nameTool);
    }

}
