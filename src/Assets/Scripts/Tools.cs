/*
 * Manages the inventory bar under Viewport/Content through a static instance, ToolRoot and
 * usingTool. These must be set in Awake before any static call. InitTool fills the first empty
 * grid slot, or a newly appended one, with a tool's picture and ClickOnTools settings. UseTool
 * flies the used tool's picture to a clicked point, runs a callback after stayTime, spends one use
 * and then removes or returns the picture. ReadTool opens the current tool's close-up, and
 * ShowToolName shows a localised tip that fades out.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class Tools : MonoBehaviour {

	public static Tools instance = null;
	public static Transform ToolRoot;
	public static Transform usingTool;
    public Sprite activingIma;
    public Sprite unactivingIma;
	public Transform rightTool;
	public Transform readingGlass;
    private int useTimes;
    public Text toolName;
    /// <summary>
    /// The language string becomes part of the tip key in ShowToolName. The initial value covers
    /// system languages that Start does not match.
    /// </summary>
    string language = "美国";
    void Awake()
    {
        instance = transform.GetComponent<Tools>();
        ToolRoot = transform.Find("Viewport/Content");
    }
    void Start()
    {
        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            language = "中国";
        }
        else if (Application.systemLanguage == SystemLanguage.English)
        {
            language = "美国";
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            language = "日本";
        }
    }
	static public void InitTool(string name,string spriteName,ToolType t,int times,string combineName,string readName)
	{
		Transform emptyT = instance.GetEmptyGrid();
        GameObject insTool = null;
		if(emptyT != null) 
		{
            insTool = emptyT.gameObject;
			// The reused empty grid gets a ToolPic child, so the grid object itself becomes the
			// named tool that holds ClickOnTools.
			Instantiate(Resources.Load<GameObject>("Tools/ToolPic"),insTool.transform,false);
		}
		else insTool = Instantiate(Resources.Load<GameObject>("Tools/Tool"),ToolRoot,false);
        insTool.name = name;
		// Child 0 is the picture that UseTool later detaches and moves.
		insTool.transform.GetChild (0).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Tools/" + spriteName);
		ClickOnTools cot = insTool.GetComponent<ClickOnTools>();
		cot.SetUseTimes (times);
		cot.combineName = combineName;
		cot.SetToolType(t);
        cot.readName = readName;
				
    }
	/// <summary>
	/// Only swaps the sprite. usingTool stays set, unlike in UnUsingTools.
	/// </summary>
	static public void UnactiveToolsIma()
	{
		if (usingTool != null) 
		{
			usingTool.GetComponent<Image> ().sprite = instance.unactivingIma;
		}

	}
    static public string GetUsingName()
    {
        if (usingTool == null)
        {
            // Returns an empty string instead of null, so callers can compare names directly.
            return string.Empty;
        }
        return usingTool.name;
    }
	public void UnUsingTools()
	{
		if (usingTool != null) 
		{
			usingTool.GetComponent<Image> ().sprite = unactivingIma;
            readingGlass.gameObject.SetActive(false);
			usingTool = null;
		}
	}
	static public void DecreaseTool(string _name)
	{
		Transform tr = ToolRoot.Find (_name);
		if (tr != null) 
		{
			tr.GetComponent<ClickOnTools> ().DecreaseUseTims ();
		}
	}
	public  void ReadTool()
	{
        if (usingTool == null)
        {
            return;
        }
        PanelManager.UnLoadUsingTools(false);
        PanelManager.GetInstance().usingRoot.gameObject.SetActive(true);
	
            GameObject go = null;
            // Both water tool names share one close-up prefab called Warters. Any other tool loads
            // a prefab named after the tool.
            if (usingTool.name.Contains("BigWarter") || usingTool.name.Contains("SmallWarter"))
            {
                go = PanelManager.GetInstance().Load("UsingThings", "Warters", PanelManager.GetInstance().usingRoot);
            }
            else
            {
                go = PanelManager.GetInstance().Load("UsingThings", usingTool.name, PanelManager.GetInstance().usingRoot);
            }
            go.transform.DOKill();
            go.SetActive(true);
            // The close-up starts at zero scale and pops to full size with an overshoot over 0.6
            // s. DOKill first stops any tween still running on it.
            go.transform.localScale = Vector3.zero;
            go.transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutBack);
    }
	public Transform GetEmptyGrid()
    {
        for (int i = 0; i < ToolRoot.childCount; i++)
        {
            Transform tr = ToolRoot.GetChild(i);
            // A slot with no children is empty, because a filled slot holds its picture as a
            // child.
            if (tr.childCount == 0)
            {
                return tr;
            }
        }
        ToolRoot.DOKill();
        // When every slot is full, ToolRoot is nudged up 2 units and a new empty slot is appended.
        ToolRoot.DOMoveY(ToolRoot.position.y + 2, 0.08f);
        return Instantiate(Resources.Load<GameObject>("Tools/EmptyTool"), ToolRoot, false).transform;

    }
	static public void UseTool(Transform clickTr,float stayTime,Action ac)
	{
        instance.readingGlass.gameObject.SetActive(false);
        instance.readingGlass.SetParent(instance.transform);
		// usingTool must be set. It is copied into toolUsing because the static may change before
		// the delayed callbacks run.
		Transform tr = usingTool.GetChild (0);
		Transform toolUsing = usingTool;
        tr.SetParent(PanelManager.panel);
		tr.DOMove (clickTr.position, 0.2f).SetEase(Ease.OutQuint).OnKill (() => 
			{
			   // After the 0.2 s flight, this z-scale tween's kill callback runs the action,
			   // spends one use and then handles the picture, after stayTime seconds.
			   tr.DOScaleZ(1,stayTime).OnKill(() => 
				{
                    Debug.Log ("ssssss");
                    if (ac != null) 
                    {
                        ac();
                    }
					toolUsing.GetComponent<ClickOnTools> ().DecreaseUseTims ();
                    Debug.Log (tr.name);
					ClickOnTools clt =  toolUsing.GetComponent<ClickOnTools> ();
					// With no uses left, the detached picture is destroyed. Otherwise it goes back
					// under its slot at the local origin.
					if(clt.useTimes < 1)
					{
						Debug.Log ("des");
						Destroy (tr.gameObject);
					}
	 				else
					{
						tr.SetParent (toolUsing); 
						tr.localPosition = Vector3.zero;
					}
	
					
				});
			});
	}
    public void ShowToolName(string _name)
    {
        toolName.DOKill();
        toolName.gameObject.SetActive(true);
        toolName.color = Color.clear;
        // The tip key is GameStart.level, then the tool name, then the language string.
        toolName.text = ReadXml.tipsAll[GameStart.level + _name +language];
        // Fades in from clear to white over 0.6 s, then fades to 0.8 alpha over 2 s, then hides
        // the text.
        toolName.DOColor(Color.white, 0.6f).OnKill(() =>
            {
                toolName.DOFade(0.8f, 2).OnKill(() =>
                    {
                        toolName.gameObject.SetActive(false);
                    }
                );

            });
    }


}
