/*
 * Copies this scene's thisLevel into the shared static level when it wakes.
 */
using UnityEngine;

public class GameStart : MonoBehaviour
{
    public static int level;
    public int thisLevel;

    void Awake()
    {
        level = thisLevel;
    }
}
