using UnityEngine;

/// <summary>
/// Chance branch: SuccessAct on a win, FailedAct on a loss.
/// </summary>
public class SplitNodeIII : BaseNodeIII
{
    /// <summary>
    /// Ketika Probabilitasnya menang
    /// </summary>
    public ActNodeIII SuccessAct;

    /// <summary>
    /// Ketika Kalah
    /// </summary>
    public ActNodeIII FailedAct;

    /// <summary>
    /// Caption node ini yang akan muncul di UI
    /// </summary>
    public string Caption;

    public AgentStatType TargetStat;

    /// <summary>
    /// Set from the dice chance times 200, so a chance of 0.5 gives 100.
    /// </summary>
    [HideInInspector]
    public int Probability;

}
