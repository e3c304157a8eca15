/*
 * Serializable record for one achievement: display text and an icon from data, plus a runtime ID,
 * lock status and progress counters. Clone copies every field into a new object, so later changes
 * to the copy's fields leave the source alone, though both still share the same Icon reference.
 */
using UnityEngine;

[System.Serializable]
public class AchievementData
{
	public string Name;
	public string Description;
	public Sprite Icon;

	public AchievementData ()
	{
        Name = string.Empty;
        Description = string.Empty;
        Icon = null;
        ID = -1;
        Status = AchievementStatus.Locked;
        CurrentProgress = 0;
        MaxProgress = 0;
    }

    public int ID { get;  set; }
    public AchievementStatus Status { get; set; }
    public int CurrentProgress { get; set; }
    public int MaxProgress { get; set; }

    /// <summary>
    /// True once progress reaches the target. With the constructor defaults of 0 and 0 it is
    /// already true, so MaxProgress must be set before this result means anything.
    /// </summary>
    public bool Completed
    {
        get
        {
            return (CurrentProgress >= MaxProgress) ? true : false;
        }
    }

    public AchievementData Clone()
    {
        AchievementData clone = new AchievementData();

        clone.Name = Name;
        clone.Description = Description;
        clone.Icon = Icon;
        clone.ID = ID;
        clone.Status = Status;
        clone.CurrentProgress = CurrentProgress;
        clone.MaxProgress = MaxProgress;

        return clone;
    }
}
