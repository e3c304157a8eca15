/*
 * Mission with a funder, fame and money rewards; the default progress target is one.
 */
using UnityEngine;

public class CollectiveMission : BaseMission {
	public FunderBehaviour Funder;
	public int FameReward, MoneyReward;
	
	public virtual int GetMaxProgress(){
		return 1;
	}
}
