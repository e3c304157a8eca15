/*
 * Wraps an act or split node so its text can be switched between male and female wording. The
 * constructor reads the node's text once and builds both variants by replacing every tag from
 * GenderTagList.Tags. SetState later writes the chosen variant back into the node.
 */
using UnityEngine;

public class GenderNodeIII
{
    public BaseNodeIII Node;

    private AgentGender _state;
    private string _originaltext;
    private string _maletext;
    private string _femaletext;
    public GenderNodeIII(BaseNodeIII node)
    {
        Node = node;
        ActNodeIII anode = Node.GetComponent<ActNodeIII>();
        SplitNodeIII snode = Node.GetComponent<SplitNodeIII>();

        if (anode != null)
        {
            _originaltext = ((ActNodeIII)Node).Text;
        }
        else if (snode != null)
        {
            _originaltext = ((SplitNodeIII)Node).Caption;
        }

        _maletext = _originaltext;
        _femaletext = _originaltext;

        // Replacements run in list order on the running string, so a replacement value that
        // contains a later tag is replaced again.
        foreach (var tag in GenderTagList.Tags)
        {
            _maletext = _maletext.Replace(tag.Tag, tag.MaleValue);
            _femaletext = _femaletext.Replace(tag.Tag, tag.FemaleValue);
        }

    }

    public void SetState(AgentGender gender)
    {
        _state = gender;

        // Each call starts from the stored original, so repeated calls never stack replacements; a
        // gender other than Male or Female restores the untouched text.
        string txt = _originaltext;

        switch (_state)
        {
            case AgentGender.Female:
                txt = _femaletext;
                break;
            case AgentGender.Male:
                txt = _maletext;
                break;
            default:
                break;
        }

        ActNodeIII anode = Node.GetComponent<ActNodeIII>();
        SplitNodeIII snode = Node.GetComponent<SplitNodeIII>();

        if (anode != null)
        {
            ((ActNodeIII)Node).Text = txt;
        }
        else if (snode != null)
        {
            ((SplitNodeIII)Node).Caption = txt;
        }
    }
}
