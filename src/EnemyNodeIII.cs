/*
 * Node component holding three enemy transforms assigned in the inspector.
 */
using UnityEngine;

public class EnemyNodeIII : BaseNodeIII
{
    public Transform Enemy1;
    public Transform Enemy2;
    public Transform Enemy3;
	
}
