/*
 * Near enough means under a tenth of maxDistance from correctPos, e.g. 0.5 units for 5.
 */
using UnityEngine;

public class Children_StackRotate : MonoBehaviour
{
    public Transform correctPos;

    public bool CheckIfCorrect(float maxDistance)
    {
        return Vector3.Distance(transform.position, correctPos.position) < maxDistance * 0.1f;
    }
}
