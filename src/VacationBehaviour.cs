/*
 * Puts one vacation's VacationData on a scene object for other code.
 */
using UnityEngine;

public class VacationBehaviour : MonoBehaviour 
{
	public VacationData Data;
}
