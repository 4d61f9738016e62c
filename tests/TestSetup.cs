using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the game: an empty engine and no singleton left over.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        EngineHost.Reset();
        // The roler's tuning loads afresh
        DataAdjust.InitBaseData(-1);
        foreach (Type t in typeof(GameMgr).Assembly.GetTypes())
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.FieldType == t && !f.IsLiteral && !f.IsInitOnly && !t.ContainsGenericParameters)
                {
                    f.SetValue(null, null);
                }
            }
        }
    }
}
