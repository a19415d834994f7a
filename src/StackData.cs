/*
 * Asset holding joint stiffness and break force tuning values and a list of stacks, with lookup by
 * stack ID through a dictionary built on the first lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "StackData", menuName = "Data/Stack")]
public class StackData : ScriptableObject
{
    [Header("Stacks")]
    public int MaxStiffness;
    public int MinStiffness;
    public AnimationCurve JointCurve;
    public int[] JointStiffness;
    public int MinBreakForce;
    public int MaxBreakForce;
    public int[] JointBreakForce;
    public float Damping;
    public float SetBreakForceDelay;
    public float AngleReleaseDelay;
    public float AngleReleaseThreshold;
    public List<Stack> Stacks;

    private Dictionary<string, Stack> m_cachedStackDictionary;

    public void Clone(StackData a_data)
    {
        // Clone replaces only Stacks, sharing the other asset's list, and leaves the tuning fields
        // and any built dictionary untouched.
        Stacks = a_data.Stacks;
    }

    public Stack GetStackByID(string a_id)
    {
        // Once built, the dictionary is not rebuilt, so Stacks changed later, including by Clone,
        // are not seen by lookups.
        if (m_cachedStackDictionary == null)
        {
            CreateCachedMapDictionary();
        }

        // An ID with no stack throws KeyNotFoundException.
        return m_cachedStackDictionary[a_id];
    }

    private void CreateCachedMapDictionary()
    {
        m_cachedStackDictionary = new Dictionary<string, Stack>();

        foreach (Stack stack in Stacks)
        {
            // Two stacks sharing an ID make Add throw while the dictionary is being built.
            m_cachedStackDictionary.Add(stack.ID, stack);
        }
    }
}
