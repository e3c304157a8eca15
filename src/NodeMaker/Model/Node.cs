/*
 * Tree node of a mission story, and its conversion into Unity scene objects. A Node links onward
 * through Options, a single Child, and NodeSuccess/NodeFailed outcomes decided by NodeDice.
 * ConvertToActNode and the two split converters recurse through that tree. They create an
 * ActNodeIII, SplitNodeIII or EndNodeIII GameObject for each step and parent it under the object
 * built for its parent, so the scene hierarchy mirrors the tree. RefreshGuid and
 * FindRemoveChildNode walk the same four links.
 */
using NodeMaker.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NodeMaker.Model
{
    public class Node : BaseObject
    {
        private int level;

        private NodeType nodeType;

        /// <summary>
        /// Starts as an empty list; the Events getter also replaces a null with a new list.
        /// </summary>
        private List<EventIII> events = new List<EventIII>();

        private MissionStatusEnum missionStatus;

        private string description = string.Empty;

        private List<Node> options = new List<Node>();

        private Node nodeSuccess;

        private Node nodeFailed;

        /// <summary>
        /// Arah hasil ini sukses atau gagal
        /// </summary>
        private SucceedType succeedType = SucceedType.None;

        public Node()
        {
        }
        /// <summary>
        /// Follow-on node, converted to a nested ActNodeIII GameObject.
        /// </summary>
        public Node Child { get; set; }
        public int Level
        {
            get { return level; }
            set
            {
                level = value;
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
            }
        }

        public List<Node> Options
        {
            get
            {
                return options;
            }
            set
            {
                options = value;
            }
        }

        public NodeType NodeType
        {
            get { return nodeType; }
            set
            {
                nodeType = value;
            }
        }

        /// <summary>
        /// Roll data for a split: Chance becomes the split node's Probability, and DiceType becomes
        /// its target stat.
        /// </summary>
        public Dice NodeDice { get; set; }

        /// <summary>
        /// For Knot Node
        /// </summary>
        public Node NodeFailed
        {
            get { return nodeFailed; }
            set { nodeFailed = value; }
        }

        /// <summary>
        /// For Knot Node
        /// </summary>
        public Node NodeSuccess
        {
            get { return nodeSuccess; }
            set { nodeSuccess = value; }
        }


        /// <summary>
        /// Untuk EndNode
        /// </summary>
        public MissionStatusEnum MissionStatus
        {
            get { return missionStatus; }
            set
            {
                missionStatus = value;
            }
        }

        public SucceedType SucceedType
        {
            get { return succeedType; }
            set
            {
                succeedType = value;
            }
        }

        public List<EventIII> Events
        {
            get
            {
                // Recreates the list if it was set to null, so callers always get a list.
                if (events == null)
                {
                    events = new List<EventIII>();
                }
                return events;
            }
            set
            {
                events = value;
            }
        }

        /// <summary>
        /// Gives this node, and every node reachable through Child, Options, NodeFailed and
        /// NodeSuccess, a new Id, depth first.
        /// </summary>
        public void RefreshGuid()
        {
            Id = System.Guid.NewGuid().ToString();

            if (Child != null) Child.RefreshGuid();

            if (options != null)
                foreach (var item in options)
                    item.RefreshGuid();

            if (NodeFailed != null) NodeFailed.RefreshGuid();

            if (NodeSuccess != null) NodeSuccess.RefreshGuid();
        }

        /// <summary>
        /// Searches the subtree under node and detaches the first link whose target has the given
        /// id. A matching option is removed from the list; a matching success, failed or child link
        /// is set to null.
        /// </summary>
        private void FindRemoveChildNode(Node node, string id)
        {
            if (node.Options != null && node.Options.Count > 0)
            {
                var opt = node.Options.Where(x => x.Id == id).FirstOrDefault();
                // Returning here only ends this level; a match removed by a recursive call does
                // not stop the caller from checking its remaining options and other links.
                if (opt != null)
                {
                    node.Options.Remove(opt);
                    return;
                }
                else
                {
                    foreach (var item in node.Options)
                    {
                        FindRemoveChildNode(item, id);
                    }
                }

            }

            if (node.NodeSuccess != null)
            {
                if (node.NodeSuccess.Id == id)
                {
                    node.RemoveNodeSuccess();
                    return;
                }
                else
                {
                    FindRemoveChildNode(node.NodeSuccess, id);
                }
            }

            if (node.NodeFailed != null)
            {
                if (node.NodeFailed.Id == id)
                {
                    node.RemoveNodeFailed();
                    return;
                }
                else
                {
                    FindRemoveChildNode(node.NodeFailed, id);
                }
            }

            if (node.Child != null)
            {
                if (node.Child.Id == id)
                {
                    node.Child = null;
                    return;
                }
                else
                {
                    FindRemoveChildNode(node.Child, id);
                }
            }

        }

        public void RemoveNodeSuccess()
        {
            NodeSuccess = null;
        }


        public void RemoveNodeFailed()
        {
            nodeFailed = null;
        }

        /// <summary>
        /// Separator for descriptions of the form "act text|split caption", used by
        /// ConvertOneSplitNode.
        /// </summary>
        readonly string[] _nodesplitter = new string[] { "|" };

        /// <summary>
        /// Fills an existing ActNodeIII from this node. The act shares this node's Events list and
        /// takes Description as its text, then gains split, child and end-node children.
        /// </summary>
        internal void ConvertToActNode(ActNodeIII newNode)
        {
            // Assigns the same list instance, so later changes through one are seen by the other.
            newNode.Events = Events;
            newNode.Text = Description;
            // Options take precedence over the dice. With any option, each option becomes its own
            // split node and NodeDice on this node is ignored; only without options does a dice
            // produce a single split.
            if (Options != null && options.Count >= 1)
            {
                foreach (var item in options)
                {
                    ConvertSplitNode(item, newNode);
                }
            }
            else if (NodeDice != null)
            {
                // Passes this node itself, so its own Description, dice and outcomes feed the one
                // split.
                ConvertOneSplitNode(this, newNode);
            }

            if (Child != null)
            {
                // The child is built fully before being parented, and sits beside the split nodes
                // under the same act.
                var nchild = new GameObject("node child", typeof(ActNodeIII)).GetComponent<ActNodeIII>();
                Child.ConvertToActNode(nchild);
                nchild.transform.parent = newNode.transform;
            }
            // Win and Failed add an end marker under the act; any other status adds none.
            if (MissionStatus == MissionStatusEnum.Win)
            {
                var wNode = new GameObject("Win Node", typeof(EndNodeIII)).GetComponent<EndNodeIII>();
                wNode.Type = EndNodeTypeII.MissionSuccess;
                wNode.transform.parent = newNode.transform;

            }
            else if (MissionStatus == MissionStatusEnum.Failed)
            {
                var fNode = new GameObject("Failed Node", typeof(EndNodeIII)).GetComponent<EndNodeIII>();
                fNode.Type = EndNodeTypeII.MissionFailed;
                fNode.transform.parent = newNode.transform;
            }
        }

        /// <summary>
        /// Builds one split node from an act whose Description holds both act text and caption,
        /// replacing the act's text with the first part.
        /// </summary>
        private void ConvertOneSplitNode(Node nodeSplitLama, BaseNodeIII Parent)
        {
            var newNode = new GameObject("splitnode", typeof(SplitNodeIII)).GetComponent<SplitNodeIII>();

            var anode = Parent.GetComponent<ActNodeIII>();
            // Example: "Open the door|Pick the lock" gives act text "Open the door" and caption
            // "Pick the lock". Without a bar, the whole text stays on the act and the caption is
            // empty; text after a second bar is dropped.
            string[] descriptions = nodeSplitLama.Description.Split(_nodesplitter, StringSplitOptions.None);
            anode.Text = descriptions.Length > 0 ? descriptions[0] : string.Empty;
            newNode.Caption = descriptions.Length > 1 ? descriptions[1] : string.Empty;

            if (nodeSplitLama.NodeDice != null)
            {
                // Chance is scaled by 200 and truncated toward zero; for example, 0.25 gives 50
                // and 0.333 gives 66.
                newNode.Probability = (int)(nodeSplitLama.NodeDice.Chance * 200);

                // Stats map one to one; an unlisted dice type leaves TargetStat at its default.
                switch (nodeSplitLama.NodeDice.DiceType)
                {
                    case MissionStatType.Brain:
                        newNode.TargetStat = AgentStatType.Brain;
                        break;
                    case MissionStatType.Stealth:
                        newNode.TargetStat = AgentStatType.Stealth;
                        break;
                    case MissionStatType.Charm:
                        newNode.TargetStat = AgentStatType.Charm;
                        break;
                    case MissionStatType.Lethality:
                        newNode.TargetStat = AgentStatType.Lethality;
                        break;
                    default:
                        break;
                }

                // Each outcome is converted recursively into its own ActNodeIII, linked as
                // SuccessAct or FailedAct, and parented under the split.
                if (nodeSplitLama.NodeSuccess != null)
                {
                    var sukses = new GameObject("Node Sukses", typeof(ActNodeIII)).GetComponent<ActNodeIII>();
                    nodeSplitLama.NodeSuccess.ConvertToActNode(sukses);
                    newNode.SuccessAct = sukses;
                    sukses.transform.parent = newNode.transform;
                }

                if (nodeSplitLama.NodeFailed != null)
                {
                    var fail = new GameObject("Node Failed", typeof(ActNodeIII)).GetComponent<ActNodeIII>();
                    nodeSplitLama.NodeFailed.ConvertToActNode(fail);
                    newNode.FailedAct = fail;
                    fail.transform.parent = newNode.transform;
                }

            }

            // The split goes under the ActNodeIII found on Parent, so Parent must carry one.
            newNode.transform.parent = anode.transform;
        }

        /// <summary>
        /// Builds one split node for an option: its Description becomes the caption unchanged, and
        /// its dice and outcomes convert exactly as in ConvertOneSplitNode.
        /// </summary>
        private void ConvertSplitNode(Node nodeSplitLama, BaseNodeIII Parent)
        {
            var newNode = new GameObject("splitnode", typeof(SplitNodeIII)).GetComponent<SplitNodeIII>();

            newNode.Caption = nodeSplitLama.Description;
            // An option without a dice yields a split with only a caption, a Probability of 0 and
            // no outcome acts.
            if (nodeSplitLama.NodeDice != null)
            {
                newNode.Probability = (int)(nodeSplitLama.NodeDice.Chance * 200);

                switch (nodeSplitLama.NodeDice.DiceType)
                {
                    case MissionStatType.Brain:
                        newNode.TargetStat = AgentStatType.Brain;
                        break;
                    case MissionStatType.Stealth:
                        newNode.TargetStat = AgentStatType.Stealth;
                        break;
                    case MissionStatType.Charm:
                        newNode.TargetStat = AgentStatType.Charm;
                        break;
                    case MissionStatType.Lethality:
                        newNode.TargetStat = AgentStatType.Lethality;
                        break;
                    default:
                        break;
                }

                if (nodeSplitLama.NodeSuccess != null)
                {
                    var sukses = new GameObject("Node Sukses", typeof(ActNodeIII)).GetComponent<ActNodeIII>();
                    nodeSplitLama.NodeSuccess.ConvertToActNode(sukses);
                    newNode.SuccessAct = sukses;
                    sukses.transform.parent = newNode.transform;
                }

                if (nodeSplitLama.NodeFailed != null)
                {
                    var fail = new GameObject("Node Failed", typeof(ActNodeIII)).GetComponent<ActNodeIII>();
                    nodeSplitLama.NodeFailed.ConvertToActNode(fail);
                    newNode.FailedAct = fail;
                    fail.transform.parent = newNode.transform;
                }

            }

            // Parented last, after its outcome children are attached, under the given parent's
            // transform.
            newNode.transform.parent = Parent.transform;
        }
    }
}
