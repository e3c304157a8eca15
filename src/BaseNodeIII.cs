/*
 * Empty component base that the act, split, end, enemy and funder nodes derive from.
 */
using UnityEngine;

public class BaseNodeIII : MonoBehaviour
{
	
}
