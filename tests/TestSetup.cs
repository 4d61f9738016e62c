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
        Program.ClearSingletons();
    }
}
