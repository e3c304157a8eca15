/*
 * Story step component carrying display text and the events it triggers.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActNodeIII : BaseNodeIII
{
    [HideInInspector]
    public string Text;

    public List<EventIII> Events;
}
