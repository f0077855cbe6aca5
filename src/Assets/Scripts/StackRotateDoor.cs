/*
 * Runs a rotation puzzle. Clicking a father, through the ClickToRotate_Stack added at Start,
 * rotates it by rotateAngle and takes nearby pieces in gos along with it. After each rotation
 * every piece checks its own position. When all are correct, ShowAndHide applies the configured
 * reveal and removal. The puzzle then ignores further clicks.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class StackRotateDoor : MonoBehaviour
{

    public List<Transform> gos;
    public List<Transform> fathers;
    public float rotateAngle;
    public Transform disA;
    public Transform disB;
    private float _maxDistance;
    public List<GameObject> openTars;
    public List<GameObject> closeTars;
    public string sceneName;
    public List<string> path_Close;
    public List<string> path_Open;
    public List<string> destoryToolNames;
    private bool _finish = false;
    public bool drawC;
    public bool doFade;
    public bool doScale;

    // Use this for initialization
    void Start()
    {
        // The gap between disA and disB sets the fixed radius pieces snap to, and the same value
        // is passed to each piece's correctness check.
        _maxDistance = Vector3.Distance(disA.position, disB.position);
        for (int i = 0; i < fathers.Count; i++)
        {
            fathers[i].gameObject.AddComponent<ClickToRotate_Stack>().SetDoor(this);
        }
    }
    public void FathersRotateChildren(Transform father)
    {
        if (_finish)
        {
            return;
        }
        // Clicks on this father are blocked until its 0.15 s rotation completes, so one rotation
        // cannot overlap another.
        father.GetComponent<Image>().raycastTarget = false;
        for (int i = 0; i < gos.Count; i++)
        {
            if (Vector3.Distance(father.position, gos[i].position) < _maxDistance * 1.2)
            {
                gos[i].SetParent(father);
                // A piece within 1.2 times the radius is reparented and moved onto that radius
                // along its current direction. For example, with a radius of 100, a piece 110 away
                // (under 120) is pulled in to exactly 100.
                gos[i].position = father.position - (father.position - gos[i].position).normalized * _maxDistance;
            }
        }
        father.DORotate(new Vector3(0, 0, father.rotation.eulerAngles.z + rotateAngle), 0.15f).OnComplete(() =>
        {
            father.GetComponent<Image>().raycastTarget = true;
            TryToOpenDoor();
        }
            );
    }
    void TryToOpenDoor()
    {
        if (CheckIfCanOpen())
        {
            ShowAndHide.ShowHide(sceneName, path_Close, path_Open, openTars, closeTars, doFade,doScale,destoryToolNames);
            // Once set, _finish makes later FathersRotateChildren calls return at once.
            _finish = true;
            Debug.Log("Open");
        }
    }
    bool CheckIfCanOpen()
    {
        for (int i = 0; i < gos.Count; i++)
        {
            if (!gos[i].GetComponent<Children_StackRotate>().CheckIfCorrect(_maxDistance))
            {
                return false;
            }
        }
        return true;
    }
}
