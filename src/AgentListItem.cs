/*
 * One row of the agent list. It shows an agent's icon, level and name, plus either the salary or a
 * send button depending on its list type, and opens the agent details screen when tapped. Before
 * opening, it copies every row's data, in the current display order, into AgentDetails and points
 * Selected at this agent, so the details screen steps through the list as sorted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AgentListItem : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler
{
    #region Properties
    /// <summary>
    /// Largest world-y movement between pointer down and click that still counts as a tap. For
    /// example, pressed at y 3.0 and clicked at 3.8 gives 0.8, which opens details; clicked at 4.5
    /// gives 1.5, which is ignored as a drag.
    /// </summary>
    const float _miny = 1f;

    public SendButtonAgentList ButtonSend;
    public RectTransform LevelUpObject;
    public Image Icon;
    public Text Level;
    public Text Name;
    public Text Salary;

    [HideInInspector]
    public AgentData Data;

    Animator _animator;
    AgentListItemType _itemtype;

    float _starty;
    bool _clicked;
    #endregion

    #region MonoBehaviour contract
    void Awake()
    {
        Data = null;

        _animator = GetComponent<Animator>();
    }
    #endregion
    
    #region Methods
    /// <summary>
    /// Keeps the list type set earlier; AgentListContent's sort methods rely on this overload.
    /// </summary>
    public void SetData(AgentData agentData)
    {
        SetData(agentData, _itemtype);
    }

    public void SetData(AgentData agentData, AgentListItemType itemType)
    {
        Data = agentData;
        _itemtype = itemType;

        setData();
    }

    void setData()
    {
        ButtonSend.SetData(Data);

        setType(_itemtype);
        setIcon(Data.Job);
        // The level-up marker needs experience at or above NextExp and a level below the cap. For
        // example, Exp 120 with NextExp 100 stays hidden at the cap.
        if (Data.Exp >= Data.NextExp && Data.Level < PlayerData.Settings.AgentLevelCap)
        {
            LevelUpObject.gameObject.SetActive(true);
        }
        else
        {
            LevelUpObject.gameObject.SetActive(false);
        }
        // Concatenating with string.Empty turns the numeric level into text.
        Level.text = string.Empty + Data.Level;
        Name.text = Data.GetCompleteName();
        Salary.text = "$" + Data.Salary;
    }

    void setType(AgentListItemType itemType)
    {
        switch (itemType)
        {
            case AgentListItemType.AgentList:
                ButtonSend.gameObject.SetActive(false);
                Salary.gameObject.SetActive(true);
                break;

            case AgentListItemType.SendMission:
                ButtonSend.gameObject.SetActive(true);
                Salary.gameObject.SetActive(false);
                break;

            default:
                break;
        }
    }

    void setIcon(AgentType agentType)
    {
        switch (agentType)
        {
            case AgentType.Hitman:
                Icon.sprite = PlayerData.ColorPreset.LethalitySprite;
                break;

            case AgentType.Swindler:
                Icon.sprite = PlayerData.ColorPreset.CharmSprite;
                break;

            case AgentType.Investigator:
                Icon.sprite = PlayerData.ColorPreset.BrainSprite;
                break;

            case AgentType.Infiltrator:
                Icon.sprite = PlayerData.ColorPreset.StealthSprite;
                break;

            default:
                break;
        }
    }
    #endregion

    #region MouseEvents
    public void OnPointerClick(PointerEventData eventData)
    {
        float disy = Mathf.Abs(transform.position.y - _starty);
        if ((!_clicked) && (disy <= _miny)) 
        { 
            StartCoroutine("click"); 
        }
    }

    IEnumerator click()
    {
        _clicked = true;
        StatePlayer.MusicManager.PlaySFX(SFXType.Button);
        _animator.Play("agentlist release");
        yield return new WaitForSeconds(0.26f);

        _animator.Play("normal");
        yield return new WaitForEndOfFrame();

        // setAgentDetails runs first, so the details screen opens with the list and selection
        // already set.
        setAgentDetails();
        if (_itemtype == AgentListItemType.AgentList) { StatePlayer.MainMenuManager.OpenAgentDetails(AgentDetailsState.PlayerAgents); }
        else { StatePlayer.MainMenuManager.OpenAgentDetails(AgentDetailsState.SendAgent); }

        _clicked = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animator.Play("normal");
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The start height recorded here is what OnPointerClick measures movement against.
        _starty = transform.position.y;
        _animator.Play("agentlist pressed");
    }
    #endregion

    /// <summary>
    /// Matches by first name, last name and Exp, not by reference. When several rows match, the
    /// last index wins; if none match, Selected keeps its previous value.
    /// </summary>
    void setAgentDetails()
    {
        List<AgentData> tmpList = new List<AgentData>();

        for (int i = 0; i < StatePlayer.MainMenuManager.AgentList.ListContent.Items.Count; i++)
        {
            AgentData data = StatePlayer.MainMenuManager.AgentList.ListContent.Items[i].Data;
            if (data.FirstName == Data.FirstName && data.LastName == Data.LastName && data.Exp == Data.Exp)
            {
                StatePlayer.MainMenuManager.AgentDetails.Selected = i;
            }

            tmpList.Add(data);
        }

        StatePlayer.MainMenuManager.AgentDetails.AgentList = tmpList;
    }
}
