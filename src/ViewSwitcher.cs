/*
 * Shows one of three object groups, skin, muscle or skeleton, according to a VRTK dial's value.
 * Each ValueChanged event rounds the value to the nearest integer. Values 1, 2 and 3 hide the
 * other two groups and show the chosen one, and any other value leaves every group as it is.
 */
using System.Collections.Generic;
using UnityEngine;
using VRTK;
using VRTK.Controllables;

public class ViewSwitcher : MonoBehaviour
{
    public VRTK_BaseControllable Dial;
    [SerializeField]
    private List<GameObject> SkinGroup;
    [SerializeField]
    private List<GameObject> MuscleGroup;
    [SerializeField]
    private List<GameObject> SkeletonGroup;
    private bool Activated;

    private void OnEnable()
    {
        if (Dial != null)
        {
            Dial.ValueChanged += ChangeView;
        }
    }
    private void OnDisable()
    {
        if (Dial != null)
        {
            Dial.ValueChanged -= ChangeView;
        }
    }

    private void ChangeView (object sender, ControllableEventArgs e)
    {
        // Set just before the check, so the block runs on every event.
        Activated = true;
        if (Activated)
        {
            // Example: a dial value of 1.6 rounds to 2 and shows the muscle group, while 0.4
            // rounds to 0 and falls through to the default case.
            int i = Mathf.RoundToInt(e.value);

            switch (i)
            {
                // Hiding runs before showing, so an object listed in two groups ends up active
                // whenever either of its groups is chosen.
                case 1:
                    for (int x = 0; x < MuscleGroup.Count; x++)
                    {
                        MuscleGroup[x].SetActive(false);
                    }
                    for (int y = 0; y < SkeletonGroup.Count; y++)
                    {
                        SkeletonGroup[y].SetActive(false);
                    }
                    for (int z = 0; z < SkinGroup.Count; z++)
                    {
                        SkinGroup[z].SetActive(true);
                    }
                    Activated = false;
                    break;
                case 2:
                    for (int a = 0; a < SkinGroup.Count; a++)
                    {
                        SkinGroup[a].SetActive(false);
                    }
                    for (int b = 0; b < SkeletonGroup.Count; b++)
                    {
                        SkeletonGroup[b].SetActive(false);
                    }
                    for (int c = 0; c < MuscleGroup.Count; c++)
                    {
                        MuscleGroup[c].SetActive(true);
                    }
                    Activated = false;
                    break;
                case 3:
                    for (int d = 0; d < SkinGroup.Count; d++)
                    {
                        SkinGroup[d].SetActive(false);
                    }
                    for (int m = 0; m < MuscleGroup.Count; m++)
                    {
                        MuscleGroup[m].SetActive(false);
                    }
                    for (int f = 0; f < SkeletonGroup.Count; f++)
                    {
                        SkeletonGroup[f].SetActive(true);
                    }
                    Activated = false;
                    break;
                // Any other value returns without changing any group.
                default:
                    return;

            }
        }
    }
}
