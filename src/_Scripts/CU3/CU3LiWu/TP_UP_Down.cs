/*
 * Drives a two-pan balance in which each panel's toolsOn name sets its weight through GetWeight.
 * UpDownByWeight compares this panel with panelOther, tweens both panels to y0 when they are
 * equal, or sends the heavier one to y1 and the lighter to y2, and tilts middleHand to match. When
 * the weights are equal and either side holds "FaMa1", the step is recorded and the puzzle's tools
 * are removed. Tools are saved after each call.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class TP_UP_Down : MonoBehaviour
{
    public Transform y0;
    public Transform y1;
    public Transform y2;
    public Transform panelOther;
    public Transform middleHand;
    /// <summary>
    /// Name of the tool placed on this panel, where empty means nothing is placed and the weight is
    /// 0. The partner panel also reads it, through GetWeight and in its FaMa1 check.
    /// </summary>
    [HideInInspector]
    public string toolsOn;
    static Dictionary<string, int> fv;
    #region 10层次
    /// <summary>
    /// 根据情况控制panel的Y轴，加载法门中间按键朝向
    /// </summary>
    /// <param name="time">Y轴坐标移动的时间</param>
    public void UpDownByWeight(float time)
    {
        // 0 相等  1 当前panel层次大   -1 相反
        int calculateValue = 0;
        // panelOther must carry a TP_UP_Down, because its weight and toolsOn are read below.
        TP_UP_Down other = panelOther.GetComponent<TP_UP_Down>();


        int n = GetWeight() - other.GetWeight();



        // Only the sign of the difference matters: 5 against 3 gives n = 2 and calculateValue 1,
        // the same result as 9 against 0.
        if (n > 0) calculateValue = 1; else if (n < 0) calculateValue = -1;
        Debug.Log(calculateValue);
        if (calculateValue == 0)
        {

            transform.DOMoveY(y0.position.y, time);
            panelOther.DOMoveY(y0.position.y, time);
            middleHand.DORotate(Vector3.zero, time);
            // 完成任务
            if (toolsOn != string.Empty)
            {


                // 如果触发点同时为法门方向，那么直接完成法门任务
                if (toolsOn == "FaMa1")
                {
                    // The FaMa1 item is on this panel, so the partner's first child image stops
                    // taking clicks. The mirrored branch below removes the same eight tool names.
                    panelOther.GetChild(0).GetComponent<Image>().raycastTarget = false;
                    Steps.AddStep("FaMaCorrect");

                    Tools.DecreaseTool("FaMaA");
                    Tools.DecreaseTool("FaMaB");

                    Tools.DecreaseTool("SmallWarter1");
                    Tools.DecreaseTool("BigWarter1");
                    Tools.DecreaseTool("BigWarter5");
                    Tools.DecreaseTool("SmallWarter3");
                    Tools.DecreaseTool("BigWarter0");
                    Tools.DecreaseTool("SmallWarter0");

                }
                else if (other.toolsOn == "FaMa1")
                {
                    transform.GetChild(0).GetComponent<Image>().raycastTarget = false;

                    Steps.AddStep("FaMaCorrect");

                    Tools.DecreaseTool("FaMaA");
                    Tools.DecreaseTool("FaMaB");

                    Tools.DecreaseTool("SmallWarter1");
                    Tools.DecreaseTool("BigWarter1");
                    Tools.DecreaseTool("SmallWarter3");
                    Tools.DecreaseTool("BigWarter5");
                    Tools.DecreaseTool("BigWarter0");
                    Tools.DecreaseTool("SmallWarter0");
                }
            }

        }
        else if (calculateValue == -1)
        {
            // This side is lighter. The tilt sign flips on whether this object is named LeftBow,
            // so the same balance state gives the same middleHand angle whichever panel runs this.
            transform.DOMoveY(y2.position.y, time);
            panelOther.DOMoveY(y1.position.y, time);
            if (name == "LeftBow")
            {
                middleHand.DORotate(new Vector3(0, 0, -40), time);
            }
            else
                middleHand.DORotate(new Vector3(0, 0, 40), time);
        }
        else if (calculateValue == 1)
        {
            transform.DOMoveY(y1.position.y, time);
            panelOther.DOMoveY(y2.position.y, time);
            if (name == "LeftBow")
            {
                middleHand.DORotate(new Vector3(0, 0, 40), time);
            }
            else
                middleHand.DORotate(new Vector3(0, 0, -40), time);
        }
        // Runs on every branch, including the unequal ones.
        GameSave.instance.SaveTools();
    }


    #endregion

    /// <summary>
    /// 获取当前值
    /// </summary>
    /// <returns></returns>
    public int GetWeight()
    {
        // An empty toolsOn weighs 0, and this check keeps the Substring call from running on an
        // empty string.
        if (toolsOn == string.Empty) return 0;
        // The weight comes from the last character: a digit maps to itself, A to 4, B to 9 and
        // anything else to 0. For example, "BigWarter5" gives 5 and "FaMaA" gives 4.
        switch (toolsOn.Substring(toolsOn.Length - 1, 1))
        {
            case "0":
                return 0;
            case "1":
                return 1;
            case "2":
                return 2;
            case "3":
                return 3;
            case "4":
                return 4;
            case "5":
                return 5;
            case "6":
                return 6;
            case "7":
                return 7;
            case "8":
                return 8;
            case "9":
                return 9;
            case "A":
                return 4;
            case "B":
                return 9;
            default:
                return 0;
        }
    }
}
