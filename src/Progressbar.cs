/*
 * Draws mission progress as a fill bar with evenly spaced node markers. LoadProgressNodes builds
 * the nodes and colors the fill. SetActiveNode then animates the fill from its current width to
 * the target node over ProgressInterval seconds, marks the node it left as done and the target as
 * current. SkipPlaying jumps straight to that end state. The nodes must be loaded before any other
 * call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Progressbar : MonoBehaviour 
{
    public Animator TProgressNode;
    public RectTransform Fill;
    public float ProgressInterval = 1f;
    public bool IsPlaying;
    public int CurrentNode;

    private MissionStatType _missiontype;
    private List<Animator> _pnodes;

    private int _destnode;
    
    // Load progress nodes based on stat requirements
    public void LoadProgressNodes(int nodeCount, MissionStatType missionType)
    {
        // Set stat type
        _missiontype = missionType;

        // Reset Progress
        CurrentNode = 0;

        // Load new nodes, in place of the nodes of an earlier load
        if (_pnodes != null)
            foreach (Animator node in _pnodes) Destroy(node.gameObject);
        _pnodes = new List<Animator>();
        // Nodes are spread evenly along the bar: with 5 nodes the anchors sit at 0, 0.25, 0.5,
        // 0.75 and 1. A single node sits at 0.
        for(int i = 0;i < nodeCount;i ++)
        {
            Animator obj = Instantiate(TProgressNode);
            // Nodes are parented to the bar, so their anchors are fractions of its width.
            obj.transform.SetParent(transform);
            RectTransform rt = obj.GetComponent<RectTransform>();
            float x = nodeCount > 1 ? (float)i / (nodeCount - 1) : 0f;
            rt.anchoredPosition = new Vector2(0f, .5f);
            rt.anchorMin = new Vector2(x, .5f);
            rt.anchorMax = new Vector2(x, .5f);
            _pnodes.Add(obj);
            
        }

        // Set color
        setColor(Fill);
    }

    // End current node
    public void EndNode()
    {
        // Marks the node at CurrentNode as done, without moving the fill or changing CurrentNode.
        StartCoroutine("endnode", _pnodes[CurrentNode]);
    }

    /// <summary>
    /// The node takes the mission color 0.1 s into its done animation. The last wait only delays
    /// the end of the coroutine.
    /// </summary>
    private IEnumerator endnode(Animator node)
    {
        node.Play("node done");
        yield return new WaitForSeconds(.1f);
        setColor(node.transform);
        yield return new WaitForSeconds(.233f);
    }
    
    // Start progress until reaching target node
    public void SetActiveNode(int activeNode)
    {
        StopCoroutine("activatenode");
        StartCoroutine("activatenode", activeNode);
    }

    private IEnumerator activatenode(int destNode)
    {
        IsPlaying = true;
        // When already on destNode, only the node is marked current again.
        _destnode = destNode;
        if (CurrentNode != destNode)
        {
            // The node being left plays its done animation while the fill moves.
            StartCoroutine("endnode", _pnodes[CurrentNode]);

            float startsx = Fill.localScale.x;
            float cursx = startsx;
            // The fill scale is the node's fraction of the bar: node 2 of 5 gives 2 / 4 = 0.5,
            // which matches that node's anchor.
            float endsx = _destnode / (_pnodes.Count - 1f);
            float cint = 0f;

            // cint goes from 0 to 1 over ProgressInterval seconds. Lerp clamps, so the last frame
            // lands exactly on endsx.
            while (cint < 1f)
            {
                yield return new WaitForEndOfFrame();
                cint += Time.deltaTime / ProgressInterval;
                cursx = Mathf.Lerp(startsx, endsx, cint);
                Vector3 tscale = Fill.transform.localScale;
                tscale.x = cursx;
                Fill.transform.localScale = tscale;
            }
        }

        // Current Node
        CurrentNode = _destnode;
        // The target is marked current whether or not the fill had to move.
        _pnodes[CurrentNode].Play("node current");
        IsPlaying = false;
    }

    /// <summary>
    /// Stops the fill animation and any node coroutines, then sets the state activatenode would end
    /// in: the old node done, the fill at the target width, and the target marked current.
    /// </summary>
    public void SkipPlaying()
    {
        if (IsPlaying)
        {
            StopAllCoroutines();
            StartCoroutine("endnode", _pnodes[CurrentNode]);
            // The same fraction as in activatenode: _destnode 3 with 4 nodes gives 3 / 3 = 1.
            float endsx = _destnode / (_pnodes.Count - 1f);
            Vector3 tscale = Fill.transform.localScale;
            tscale.x = endsx;
            Fill.transform.localScale = tscale;

            // Current Node
            CurrentNode = _destnode;
            _pnodes[CurrentNode].Play("node current");

            IsPlaying = false;
        }
    }

    private IEnumerator skip()
    {
        if (IsPlaying)
        {
            yield return StartCoroutine("endnode", _pnodes[CurrentNode]);
            float endsx = _destnode / (_pnodes.Count - 1f);
            Vector3 tscale = Fill.transform.localScale;
            tscale.x = endsx;
            Fill.transform.localScale = tscale;
            
            // Current Node
            CurrentNode = _destnode;
            _pnodes[CurrentNode].Play("node current");
        }
    }

    /// <summary>
    /// Only the Image on the given object is tinted, and an object without one is left unchanged.
    /// Main missions override the stat color.
    /// </summary>
    private void setColor(Transform imageObj)
    {
        Image img = imageObj.GetComponent<Image>();
        if (img != null)
        {
            if (StatePlayer.IsMainMission)
            {
                img.color = PlayerData.ColorPreset.MainMissionColor;
            }
            else
            {
                switch (_missiontype)
                {
                    case MissionStatType.Brain:
                        img.color = PlayerData.ColorPreset.BrainColor;
                        break;
                    case MissionStatType.Charm:
                        img.color = PlayerData.ColorPreset.CharmColor;
                        break;
                    case MissionStatType.Lethality:
                        img.color = PlayerData.ColorPreset.LethalityColor;
                        break;
                    case MissionStatType.Stealth:
                        img.color = PlayerData.ColorPreset.StealthColor;
                        break;
                    default:
                        break;
                }
            }
            
        }
    }
}
