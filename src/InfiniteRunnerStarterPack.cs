/*
 * SectionList copies a list of ints into a set for membership tests, so duplicates merge and
 * count() can be smaller than the list length. The static helpers set a hierarchy active or
 * inactive and evaluate a quadratic Bezier curve.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SectionList
{
    public HashSet<int> sections;

    public SectionList(List<int> sectionArray)
    {
        this.sections = new HashSet<int>();
        for (int i = 0; i < sectionArray.Count; i++)
        {
            this.sections.Add(sectionArray[i]);
        }
    }

    public bool containsSection(int section)
    {
        return this.sections.Contains(section);
    }

    public int count()
    {
        return this.sections.Count;
    }
}

public class InfiniteRunnerStarterPackUtility : MonoBehaviour
{
    public static void ActiveRecursively(Transform obj, bool active)
    {
        foreach (Transform child in obj)
        {
            InfiniteRunnerStarterPackUtility.ActiveRecursively(child, active);
        }
        // Children are set before their parent.
        obj.gameObject.SetActive(active);
    }

    public static Vector3 CalculateBezierPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        float oneMinusT = 1f - t;
        // Quadratic Bezier: t=0 gives p0, t=1 gives p2, and t=0.5 gives 0.25·p0 + 0.5·p1 +
        // 0.25·p2.
        return oneMinusT * oneMinusT * p0 + 2f * t * oneMinusT * p1 + t * t * p2;
    }
}
