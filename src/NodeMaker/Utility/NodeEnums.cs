namespace NodeMaker.Utility
{
    /// <summary>
    /// Kind of an editor node; the game does not read it.
    /// </summary>
    public enum NodeType
    {
    }

    /// <summary>
    /// Direction of a result node, success or failure; None is the default.
    /// </summary>
    public enum SucceedType
    {
        None
    }

    /// <summary>
    /// Win or Failed ends the mission at this node; None, the default, ends nothing.
    /// </summary>
    public enum MissionStatusEnum
    {
        None,
        Win,
        Failed
    }
}
