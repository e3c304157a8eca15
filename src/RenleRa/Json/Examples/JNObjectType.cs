namespace RenleRa.Json.Examples
{
    /// <summary>
    /// Which model class a sample object is.
    /// </summary>
    public enum JNObjectType
    {
        BaseClass
    }
}
