/*
 * A step counts as done once AddStep has stored 6 under "Step" plus its name; CheckStep tests for
 * that value.
 */
using UnityEngine;

public class Steps
{
    public static bool CheckStep(string step)
    {
        return PlayerPrefs.GetInt("Step" + step) == 6;
    }
    public static void AddStep(string step)
    {
        PlayerPrefs.SetInt("Step" + step, 6);
    }
}
