using UnityEngine;

/// <summary>
/// Pairs the event's target with its type.
/// </summary>
[System.Serializable]
public class EventIII
{
    /// <summary>
    /// Untuk apa event ini dilakukan
    /// </summary>
    public EventTargetIII Target;

    /// <summary>
    /// Tipe event
    /// </summary>
    public EventTypeIII Type;
}
