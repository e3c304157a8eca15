/*
 * Controls the agent list panel. It fills the list content for a given mode, plays the show and
 * close animations, and clears the rows whenever the panel is disabled. SetState spawns rows
 * through AgentListContent and toggles the total counter and the salary column for the mode.
 * OnDisable despawns every row, so SetState must be called again after each reopening to fill the
 * list.
 */
using UnityEngine;
using System.Collections;

public class AgentListBehaviour : MonoBehaviour 
{
    #region Properties
    public AgentListItemType State;
    public AgentListContent ListContent;
    public TotalAgentList TotalObject;

    [HideInInspector]
    public Animator Animator;

    /// <summary>
    /// World position captured in Init and restored at the end of close.
    /// </summary>
    Vector3 _defpos;
    #endregion

    #region MonoBehaviour contract
    void Awake()
    {
        Init();
    }

    void OnDisable()
    {
        StopAllCoroutines();

        // Rows are destroyed on every disable, including the one at the end of close.
        ListContent.DespawnItems();
    }
    #endregion

    #region Methods
    public void Init()
    {
        Animator = GetComponent<Animator>();
        _defpos = transform.position;
    }

    public void SetState(AgentListItemType state)
    {
        State = state;

        ListContent.SpawnItems(State);

        switch (State)
        {
            case AgentListItemType.AgentList:
                TotalObject.gameObject.SetActive(true);
                
                ListContent.HeaderSalary.gameObject.SetActive(true);
                break;

            case AgentListItemType.SendMission:
                TotalObject.gameObject.SetActive(true);

                // Send mode hides the salary header, matching AgentListItem, which hides the
                // salary text on rows of that type.
                ListContent.HeaderSalary.gameObject.SetActive(false);
                break;

            default:
                break;
        }
    }
    #endregion

    #region Methods
    public void Show()
    {
        // The object is activated first because Unity cannot start a coroutine on an inactive
        // GameObject.
        gameObject.SetActive(true);

        StartCoroutine("show");
    }

    IEnumerator show()
    {
        Animator.Play("list show");
        yield return new WaitForSeconds(0.2f);
    }

    public void Close()
    {
        StartCoroutine("close");
    }

    IEnumerator close()
    {
        Animator.Play("list close");
        yield return new WaitForSeconds(0.2f);

        // After the close animation the panel is parked at (1000, 1000), keeping its z, while the
        // animator holds the empty state for five frames. It then returns to _defpos before being
        // deactivated, so the next Show starts at its saved position.
        transform.position = new Vector3(1000f, 1000f, transform.position.z);

        Animator.Play("empty");
        for (int i = 0; i < 5; i++) { yield return new WaitForEndOfFrame(); }

        transform.position = _defpos;
        gameObject.SetActive(false);
    }
    #endregion

    void setObject(bool value)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(value);
        }
    }
}
