using UnityEngine;

/// <summary>
/// Hold the function to display mission menu
/// </summary>
public class MissionMenu : MonoBehaviour {

    /// <summary>
    /// The state, grid and details panel used by the main menu.
    /// </summary>
    public MissionMenuState State;

    public MissionGrid Grid;
    public MissionDetails Details;
}
