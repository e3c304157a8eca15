/*
 * Builds and orders the rows of the agent list. SpawnItems clones one row per player agent under
 * this transform and sorts them by level, highest first; DespawnItems destroys them. Sorting never
 * moves row objects. Each sort method copies the rows' AgentData into a list, reorders it with an
 * in-place exchange sort, and writes it back row by row through the one-argument SetData, which
 * keeps each row's list type. SortBy also shows the arrow only on the active column header and
 * turns it to show the direction.
 */
using UnityEngine;
using System.Collections.Generic;

public class AgentListContent : MonoBehaviour 
{
    #region Properties
    /// <summary>
    /// Template row cloned once per agent.
    /// </summary>
    public AgentListItem TItem;
    public AgentListHeader HeaderLevel;
    public AgentListHeader HeaderJob;
    public AgentListHeader HeaderName;
    public AgentListHeader HeaderSalary;

    /// <summary>
    /// Rows in display order; the sort methods write agents[i] into Items[i].
    /// </summary>
    public List<AgentListItem> Items;
    #endregion

    public void SpawnItems(AgentListItemType itemType)
    {
        // The list is replaced, not cleared; existing row objects are only removed by
        // DespawnItems.
        Items = new List<AgentListItem>();

        foreach (AgentData agent in PlayerData.PlayerAgent)
        {
            AgentListItem tmp = Instantiate(TItem);
            tmp.transform.SetParent(transform);
            tmp.transform.localPosition = Vector2.zero;
            tmp.SetData(agent, itemType);
            Items.Add(tmp);
        }

        // A freshly spawned list always opens sorted by level, descending, with the level arrow
        // showing.
        SortBy(AgentListSortingTarget.Level, SortingType.Descending);
    }

    public void DespawnItems()
    {
        // Each pass removes and destroys the head row, and i-- cancels the loop increment, so i
        // stays 0 until the list is empty. If an exception is logged, the decrement is skipped and
        // i moves on.
        for (int i = 0; i < Items.Count; i++)
        {
            try
            {
                GameObject tmp = Items[0].gameObject;
                Items.RemoveAt(0);
                Destroy(tmp);
                i--;
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        // An empty list is assigned afterwards regardless of what the loop left.
        Items = new List<AgentListItem>();
    }

    List<AgentData> getUnselectedAgents()
    {
        List<AgentData> unselectedAgents = new List<AgentData>();

        for (int i = 0; i < PlayerData.PlayerAgent.Count; i++)
        {
            bool selected = false;
            for (int j = 0; j < StatePlayer.SelectedAgents.Count; j++)
            {
                if (i == StatePlayer.SelectedAgents[j])
                {
                    selected = true;
                    break;
                }
            }

            if (!selected) { unselectedAgents.Add(PlayerData.PlayerAgent[i]); }
        }

        return unselectedAgents;
    }

    public void SortBy(AgentListSortingTarget sortingTarget, SortingType sortingType)
    {
        AgentListHeader tmpHeader = null;

        switch (sortingTarget)
        {
            case AgentListSortingTarget.Level:
                HeaderLevel.Arrow.gameObject.SetActive(true);
                HeaderJob.Arrow.gameObject.SetActive(false);
                HeaderName.Arrow.gameObject.SetActive(false);
                HeaderSalary.Arrow.gameObject.SetActive(false);

                sortByLevel(sortingType);
                tmpHeader = HeaderLevel;
                break;

            case AgentListSortingTarget.Job:
                HeaderLevel.Arrow.gameObject.SetActive(false);
                HeaderJob.Arrow.gameObject.SetActive(true);
                HeaderName.Arrow.gameObject.SetActive(false);
                HeaderSalary.Arrow.gameObject.SetActive(false);

                sortByJob(sortingType);
                tmpHeader = HeaderJob;
                break;

            case AgentListSortingTarget.Name:
                HeaderLevel.Arrow.gameObject.SetActive(false);
                HeaderJob.Arrow.gameObject.SetActive(false);
                HeaderName.Arrow.gameObject.SetActive(true);
                HeaderSalary.Arrow.gameObject.SetActive(false);

                sortByName(sortingType);
                tmpHeader = HeaderName;
                break;

            case AgentListSortingTarget.Salary:
                HeaderLevel.Arrow.gameObject.SetActive(false);
                HeaderJob.Arrow.gameObject.SetActive(false);
                HeaderName.Arrow.gameObject.SetActive(false);
                HeaderSalary.Arrow.gameObject.SetActive(true);

                sortBySalary(sortingType);
                tmpHeader = HeaderSalary;
                break;

            default:
                break;
        }

        // Descending turns the arrow 180 degrees about z; ascending resets it to 0.
        if (sortingType == SortingType.Descending)
        {
            tmpHeader.Arrow.transform.localEulerAngles = new Vector3(0, 0, 180);
        }
        else
        {
            tmpHeader.Arrow.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Orders rows by GetCompleteName using string.CompareTo, which compares by the current
    /// culture. For each position i, every later name that should come first is swapped into i.
    /// After that pass, i holds the smallest (ascending) or largest (descending) remaining name;
    /// equal names are never swapped.
    /// </summary>
    void sortByName(SortingType sortingType)
    {
        List<AgentData> agents = new List<AgentData>();
        foreach (AgentListItem item in Items)
        {
            agents.Add(item.Data);
        }

        for (int i = 0; i < agents.Count - 1; i++)
        {
            for (int j = i + 1; j < agents.Count; j++)
            {
                string x = agents[i].GetCompleteName();
                string y = agents[j].GetCompleteName();
                if ((sortingType == SortingType.Ascending) && y.CompareTo(x) < 0)
                {
                    AgentData tmp = agents[i];
                    agents[i] = agents[j];
                    agents[j] = tmp;
                }
                else
                {
                    if ((sortingType == SortingType.Descending) && y.CompareTo(x) > 0)
                    {
                        AgentData tmp = agents[i];
                        agents[i] = agents[j];
                        agents[j] = tmp;
                    }
                }
            }
        }

        // Writing back through SetData refreshes each row's texts, icon and send button in the new
        // order.
        for (int i = 0; i < agents.Count; i++)
        {
            Items[i].SetData(agents[i]);
        }
    }

    /// <summary>
    /// Orders by the Job enum's underlying value and breaks ties by Level in the same direction.
    /// For example, ascending with Job equal and levels 3 at i and 2 at j: 2 &lt; 3, so the pair
    /// swaps.
    /// </summary>
    void sortByJob(SortingType sortingType)
    {
        List<AgentData> agents = new List<AgentData>();
        foreach (AgentListItem item in Items)
        {
            agents.Add(item.Data);
        }

        for (int i = 0; i < agents.Count - 1; i++)
        {
            for (int j = i + 1; j < agents.Count; j++)
            {
                if (sortingType == SortingType.Ascending)
                {
                    if ((agents[j].Job < agents[i].Job) || ((agents[j].Job == agents[i].Job) && (agents[j].Level < agents[i].Level)))
                    {
                        AgentData tmp = agents[i];
                        agents[i] = agents[j];
                        agents[j] = tmp;

                        continue;
                    }
                }

                if (sortingType == SortingType.Descending)
                {
                    if ((agents[j].Job > agents[i].Job) || ((agents[j].Job == agents[i].Job) && (agents[j].Level > agents[i].Level)))
                    {
                        AgentData tmp = agents[i];
                        agents[i] = agents[j];
                        agents[j] = tmp;
                    }
                }
            }
        }

        for (int i = 0; i < agents.Count; i++)
        {
            Items[i].SetData(agents[i]);
        }
    }

    /// <summary>
    /// Same exchange sort keyed on Level. Descending on levels [2, 5, 3]: i=0 swaps with the 5,
    /// giving [5, 2, 3]; i=1 swaps with the 3, giving [5, 3, 2]. Equal levels keep no guaranteed
    /// relative order.
    /// </summary>
    void sortByLevel(SortingType sortingType)
    {
        List<AgentData> agents = new List<AgentData>();
        foreach (AgentListItem item in Items)
        {
            agents.Add(item.Data);
        }

        for (int i = 0; i < agents.Count - 1; i++)
        {
            for (int j = i + 1; j < agents.Count; j++)
            {
                if ((sortingType == SortingType.Ascending) && (agents[j].Level < agents[i].Level))
                {
                    AgentData tmp = agents[i];
                    agents[i] = agents[j];
                    agents[j] = tmp;
                }
                else
                {
                    if ((sortingType == SortingType.Descending) && (agents[j].Level > agents[i].Level))
                    {
                        AgentData tmp = agents[i];
                        agents[i] = agents[j];
                        agents[j] = tmp;
                    }
                }
            }
        }

        for (int i = 0; i < agents.Count; i++)
        {
            Items[i].SetData(agents[i]);
        }
    }

    /// <summary>
    /// Same exchange sort keyed on Salary; pairs with equal salaries are never swapped.
    /// </summary>
    void sortBySalary(SortingType sortingType)
    {
        List<AgentData> agents = new List<AgentData>();
        foreach (AgentListItem item in Items)
        {
            agents.Add(item.Data);
        }

        for (int i = 0; i < agents.Count - 1; i++)
        {
            for (int j = i + 1; j < agents.Count; j++)
            {
                if ((sortingType == SortingType.Ascending) && (agents[j].Salary < agents[i].Salary))
                {
                    AgentData tmp = agents[i];
                    agents[i] = agents[j];
                    agents[j] = tmp;
                }
                else
                {
                    if ((sortingType == SortingType.Descending) && (agents[j].Salary > agents[i].Salary))
                    {
                        AgentData tmp = agents[i];
                        agents[i] = agents[j];
                        agents[j] = tmp;
                    }
                }
            }
        }

        for (int i = 0; i < agents.Count; i++)
        {
            Items[i].SetData(agents[i]);
        }
    }
}    
