/*
 * Node component marking the end of a branch, typed as success or failure.
 */
using UnityEngine;

public class EndNodeIII : BaseNodeIII
{
    public EndNodeTypeII Type;
}
