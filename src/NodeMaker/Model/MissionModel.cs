/*
 * Plain data classes for missions. BaseObject gives each object a fresh GUID string Id, and Dice
 * rolls a chance against a shared generator. Mission stores a mission's text, funders,
 * backgrounds, thumbnail and node list.
 */
using System.Collections.Generic;
using System;
using Newtonsoft.Json;

namespace NodeMaker.Model
{
    public class BaseObject
    {
        private string _id;

        /// <summary>
        /// Every new object starts with a unique Id; assigning Id afterwards, for example during
        /// deserialization, replaces it.
        /// </summary>
        public BaseObject()
        {
            Id = System.Guid.NewGuid().ToString();
        }

        public string Id
        {
            get { return _id; }
            set
            {
                // Writes only when the value differs; there is no other side effect.
                if (_id != value)
                {
                    _id = value;
                }
            }
        }
    }

    public class Dice : BaseObject
    {
        private static System.Random random = new System.Random();

        public Dice()
        {
        }

        public MissionStatType DiceType { get; set; }

        public double Chance { get; set; }

        /// <summary>
        /// NextDouble lies in [0, 1), so a userChance of 0.3 succeeds about 30% of the time, 0
        /// never succeeds, and 1 or more always succeeds.
        /// </summary>
        public bool IsSucced(double userChance)
        {
            // One generator serves every roll, so rolls made close together stay independent.
            if (userChance > random.NextDouble())
            {
                return true;
            }

            return false;
        }

    }

    public class Mission : BaseObject
    {
        private bool isStoryMission;

        private ThumbnailVariation thumbnail;

        /// <summary>
        /// Lists and strings start empty rather than null, so a new Mission can be filled without
        /// null checks.
        /// </summary>
        private List<FunderType> funders = new List<FunderType>();

        private List<BackgroundType> backgrounds = new List<BackgroundType>();

        private List<Node> nodes = new List<Node>();

        private string headline = string.Empty;

        private string dialog = string.Empty;

        public Mission()
        {
        }

        public MissionStatType MissionType { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string Summary { get; set; }

        public int MinAgency { get; set; }

        public int MaxAgency { get; set; }


        public List<FunderType> Funders
        {
            get { return funders; }
            set { funders = value; }
        }

        public bool IsStoryMission
        {
            get { return isStoryMission; }
            set { isStoryMission = value; }
        }

        public List<BackgroundType> Backgrounds
        {
            get { return backgrounds; }
            set { backgrounds = value; }
        }
        public ThumbnailVariation Thumbnail
        {
            get { return thumbnail; }
            set { thumbnail = value; }
        }

        public string Headline
        {
            get { return headline; }
            set { headline = value; }
        }

        public string Dialog
        {
            get { return dialog; }
            set { dialog = value; }
        }

        public List<Node> Nodes
        {
            get { return nodes; }
            set { nodes = value; }
        }

        /// <summary>
        /// MissionID starts at -1 until it is assigned.
        /// </summary>
        private int _missionid = -1;
        public int MissionID { get { return _missionid; } set { _missionid = value; } }
    }
}
