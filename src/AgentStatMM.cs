/*
 * Shows one agent stat, chosen by Stat, as a number and two bars: this object's own x scale for
 * the base value, and the Bonus transform for the extra from equipped items. Set sums matching
 * item buffs with getBonus and limits the sum so base plus bonus stays within the stat cap. It
 * then animates both bars when the object is active, or sets them at once when it is not.
 * OnDisable zeroes both bars and the text, so on each later update the bars grow from zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AgentStatMM : MonoBehaviour 
{
    #region Properties
    public AgentStatType Stat;
    public Text Amount;
    public RectTransform Bonus;

    /// <summary>
    /// Lerp progress per second; the default 5 finishes an animation in about 0.2 s.
    /// </summary>
    public float Speed = 5f;
    
    /// <summary>
    /// Target x scale of the base bar, as a fraction of the stat cap.
    /// </summary>
    private float _maindval;
    /// <summary>
    /// Target x scale of the bonus bar; bonusplay animates it only when it is zero or negative.
    /// </summary>
    private float _bonusdval;
    #endregion

    #region MonoBehaviour contract
    void OnDisable() 
    {
        Amount.text = string.Empty;

        Vector3 sc = transform.localScale;
        sc.x = 0f;
        transform.localScale = sc;

        sc = Bonus.localScale;
        sc.x = 0f;
        Bonus.localScale = sc;
    }
    #endregion

    #region Methods
    public void Set(AgentData data)
    {
        float val = 0;
        float bonus = getBonus(data, Stat);
        
        
        switch (Stat)
        {
            case AgentStatType.Brain:
                val = data.Stat.Brain;
                // For example, Brain 50 with a cap of 100 gives a base bar scale of 0.5.
                _maindval = val / PlayerData.Settings.AgentStatCap;

                // Clamping keeps the shown total at the cap: base 95, bonus 10, cap 100 leaves 5.
                // A base of 105 makes the clamped bonus -5, so _bonusdval turns positive and
                // bonusplay zeroes the bar.
                bonus = Mathf.Min(bonus, PlayerData.Settings.AgentStatCap - data.Stat.Brain);
                // The bonus scale is relative to the base bar, not to the cap, and negated; base
                // 50 and bonus 10 give -0.2. A base of zero has no bar to scale, so it gives 0.
                _bonusdval = data.Stat.Brain > 0 ? (bonus / data.Stat.Brain) * -1 : 0;
                break;

            case AgentStatType.Charm:
                val = data.Stat.Charm;
                _maindval = val / PlayerData.Settings.AgentStatCap;

                bonus = Mathf.Min(bonus, PlayerData.Settings.AgentStatCap - data.Stat.Charm);
                _bonusdval = data.Stat.Charm > 0 ? (bonus / data.Stat.Charm) * -1 : 0;
                break;

            case AgentStatType.Lethality:
                val = data.Stat.Lethality;
                _maindval = val / PlayerData.Settings.AgentStatCap;

                bonus = Mathf.Min(bonus, PlayerData.Settings.AgentStatCap - data.Stat.Lethality);
                _bonusdval = data.Stat.Lethality > 0 ? (bonus / data.Stat.Lethality) * -1 : 0;
                break;

            case AgentStatType.Stealth:
                val = data.Stat.Stealth;
                _maindval = val / PlayerData.Settings.AgentStatCap;

                bonus = Mathf.Min(bonus, PlayerData.Settings.AgentStatCap - data.Stat.Stealth);
                _bonusdval = data.Stat.Stealth > 0 ? (bonus / data.Stat.Stealth) * -1 : 0;
                break;

                default:
                break;
        }

        // Coroutines cannot start on an inactive object, so the inactive case jumps straight to
        // the targets. StopAllCoroutines first keeps an earlier animation from running against the
        // new one.
        if (gameObject.activeInHierarchy)
        {
            StopAllCoroutines();
            StartCoroutine("mainplay");
            StartCoroutine("bonusplay");
        }
        else { setVal(_maindval, _bonusdval); }

        
        // Shows base plus clamped bonus, truncated to an int; for example, 95 + 5 reads 100.
        Amount.text = "" + ((int)(val + bonus));
    }

    /// <summary>
    /// Adds the BuffAmount of every equipped item whose BuffType matches; with no matching items it
    /// returns 0.
    /// </summary>
    int getBonus(AgentData data, AgentStatType statType)
    {
        int bonus = 0;

        switch (statType)
        {
            case AgentStatType.Brain:
                foreach (ItemData tmpData in data.Items)
                {
                    if (tmpData.BuffType == AgentStatType.Brain)
                    {
                        bonus += tmpData.BuffAmount;
                    }
                }
                break;

            case AgentStatType.Charm:
                foreach (ItemData tmpData in data.Items)
                {
                    if (tmpData.BuffType == AgentStatType.Charm)
                    {
                        bonus += tmpData.BuffAmount;
                    }
                }
                break;

            case AgentStatType.Lethality:
                foreach (ItemData tmpData in data.Items)
                {
                    if (tmpData.BuffType == AgentStatType.Lethality)
                    {
                        bonus += tmpData.BuffAmount;
                    }
                }
                break;

            case AgentStatType.Stealth:
                foreach (ItemData tmpData in data.Items)
                {
                    if (tmpData.BuffType == AgentStatType.Stealth)
                    {
                        bonus += tmpData.BuffAmount;
                    }
                }
                break;

            default:
                break;
        }

        return bonus;
    }
    #endregion

    #region Coroutines
    IEnumerator mainplay()
    {
        Vector3 sc = transform.localScale;

        float cinterval = 0;
        float startx = sc.x;

        // Mathf.Lerp clamps t to 1, so the last step lands exactly on the target even when
        // cinterval overshoots.
        while (cinterval < 1)
        {
            cinterval += Speed * Time.deltaTime;
            sc.x = Mathf.Lerp(startx, _maindval, cinterval);
            transform.localScale = sc;
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator bonusplay()
    {
        Vector3 sc = Bonus.localScale;

        float cinterval = 0;
        float startx = sc.x;

        // A positive target is not animated; the bonus bar is reset to 0 at once instead.
        if (_bonusdval <= 0)
        {
            while (cinterval < 1)
            {
                cinterval += Speed * Time.deltaTime;
                sc.x = Mathf.Lerp(startx, _bonusdval, cinterval);
                Bonus.localScale = sc;
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            sc = Bonus.localScale;
            sc.x = 0;
            Bonus.localScale = sc;
        }
    }

    void setVal(float mainDestVal, float bonusDestVal)
    {
        Vector3 sc = transform.localScale;
        sc.x = mainDestVal;
        transform.localScale = sc;

        sc = Bonus.localScale;
        sc.x = bonusDestVal;
        Bonus.localScale = sc;
    }
    #endregion
}
