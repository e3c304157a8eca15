/// <summary>
/// Tutorial ids, which index PlayerData.TutorialData. LevelUp is the agent tutorial,
/// TutorialManager.AgentID.
/// </summary>
public static class TutorialType
{
    public const int LevelUp = 4;
}
