/*
 * Integer identifiers for each achievement, numbered 0 to 22 without gaps, so each one also serves
 * as an index into AchievementManager.Achievements.
 */
using UnityEngine;

public class AchID
{
    public const short AngelInvestor = 0;
    public const short CasketBudget = 1;
    public const short FirstStep = 2;
    public const short In80Days = 3;
    public const short LayLow = 4;
    public const short PartOfTheProcess = 5;
    public const short RepoMan = 6;
    public const short GetTrumped = 7;
    public const short ToTheT = 8;
    public const short UpsideDown = 9;
    public const short TheAnswer = 10;
    public const short ThievesGuild = 11;
    public const short Creed = 12;
    public const short ItsNotBlue = 13;
    public const short PublicEnemy = 14;
    public const short Scrooge = 15;
    public const short The47 = 16;
    public const short TheDictator = 17;
    public const short TooBigToFail = 18;
    public const short BusyYear = 19;
    public const short KnightInNoArmor = 20;
    public const short WaitForIt = 21;
    public const short WhatsNext = 22;

    /// <summary>
    /// Must stay equal to the number of IDs above, because AchievementManager builds its list by
    /// looping up to this value and indexes that list by ID; an ID at or above this value has no
    /// entry.
    /// </summary>
    public const short TotalAchievement = 23;
}
