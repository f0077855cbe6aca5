/*
 * Applies one reveal-and-remove outcome and records it in GameSave so it persists. Puzzle
 * components such as StackRotateDoor call it when they are solved. The work runs in a fixed order:
 * scene-relative paths are deleted and then opened, named inventory tools are destroyed, direct
 * open targets fade in, and direct close targets are removed. A close target is either faded out,
 * scaled to zero, or destroyed at once. All list arguments must be non-null, even when empty.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShowAndHide : MonoBehaviour
{
    public static void ShowHide(string sceneName, List<string> paths_Close, List<string> paths_Open, List<GameObject> openTargets, List<GameObject> closeTargets, bool doFade, bool doScale, List<string> destoryToolNames)
    {
        // An empty or null sceneName skips both path lists, and only the direct GameObject lists
        // and tool names are handled.
        if (!string.IsNullOrEmpty(sceneName))
        {
            if (paths_Close.Count > 0)
            {
                foreach (var path in paths_Close)
                {
                    var closeTar = PanelManager.mainRoot.Find(sceneName + "/" + path);
                    if (closeTar != null)
                    {
                        Destroy(closeTar.gameObject);
                    }
                    // The delete is recorded even when Find returns null, so the save still drops
                    // an object that has already been removed.
                    GameSave.instance.SaveDeletePath("Mains/" + sceneName + "/" + path);
                }
            }
            if (paths_Open.Count > 0)
            {
                foreach (var path in paths_Open)
                {
                    var openTar = PanelManager.mainRoot.Find(sceneName + "/" + path);
                    Debug.Log(path);
                    if (openTar != null)
                    {
                        openTar.gameObject.SetActive(true);
                    }
                    // The open is saved whether or not the path resolved.
                    GameSave.instance.SaveOpenPath("Mains/" + sceneName + "/" + path);
                }
            }
        }
        if (destoryToolNames.Count > 0)
        {
            foreach (var name in destoryToolNames)
            {
                var destoryTool = Tools.ToolRoot.Find(name);
                if (destoryTool != null)
                {
                    // Each tool found under ToolRoot is removed through its ClickOnTools. The tool
                    // list is saved once after the loop, not once per tool.
                    destoryTool.GetComponent<ClickOnTools>().DestoryTool();
                }
            }
            GameSave.instance.SaveTools();
        }
        if (openTargets.Count > 0)
        {
            foreach (var go in openTargets)
            {
                if (go != null)
                {
                    go.SetActive(true);
                    GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(go.transform));
                    var graphic = go.GetComponent<MaskableGraphic>();
                    if (graphic != null)
                    {
                        var x = graphic.color;
                        // Alpha is set to 0 first so the 0.2 s fade always starts from
                        // transparent, whatever alpha the graphic had before.
                        graphic.color = new Color(x.r, x.g, x.b, 0);
                        graphic.DOFade(1, 0.2f);
                    }
                }
            }
        }
        if (closeTargets.Count > 0)
        {
            foreach (var go in closeTargets)
            {
                if (go != null)
                {
                    // The delete is recorded at once, before any fade or scale tween finishes.
                    GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(go.transform));
                    if (doFade)
                    {
                        var image = go.GetComponent<MaskableGraphic>();
                        if (image != null)
                        {
                            // Raycasts are turned off so the fading object can no longer be
                            // clicked during its 0.2 s fade.
                            image.raycastTarget = false;
                            image.DOFade(0, 0.2f).OnKill(
                                () =>
                                {
                                    // DOTween runs OnKill when the tween is killed, including its
                                    // auto-kill after it completes. So go is destroyed at the end
                                    // of the fade, but only if go itself has a MaskableGraphic.
                                    Destroy(go);
                                }
                            );
                        }
                        if (go.transform.childCount > 0)
                        {
                            // GetComponentsInChildren also returns go's own graphic, so every
                            // graphic in the subtree fades and stops taking clicks.
                            var imgs = go.GetComponentsInChildren<MaskableGraphic>();
                            foreach (var img in imgs)
                            {
                                img.raycastTarget = false;
                                img.DOFade(0, 0.2f);
                            }
                        }
                    }
                    else if (doScale)
                    {
                        go.transform.DOScale(0, 0.2f).OnKill(
                                () =>
                                {
                                    // When the shrink ends, the open targets are set active again
                                    // (they were already activated above), and then go is
                                    // destroyed.
                                    if (openTargets.Count > 0)
                                    {
                                        foreach (var op in openTargets)
                                        {
                                            if (op != null)
                                            {
                                                op.SetActive(true);
                                            }
                                        }
                                    }
                                    Destroy(go);
                                }
                        );
                    }
                    else
                    {
                        // With neither doFade nor doScale, go is destroyed with no animation.
                        Destroy(go);
                    }
                }
            }
        }
    }
}
