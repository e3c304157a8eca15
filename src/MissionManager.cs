/*
 * Runs one mission scene as a node-by-node story. Awake registers the component in StatePlayer;
 * Start's coroutine loads the mission and then sets State to Idle, and while State is Idle, Update
 * hands the front of _currentnodes to a handler. Each handler moves State off Idle while it works
 * and returns to Idle once it has queued the next nodes: split nodes wait for a button choice and
 * a stat roll, act nodes play events and text, funder nodes test affection, and end nodes finish
 * the run. Success or failure stores a BattleReport that GoToMenu later reads to pick the next
 * scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NodeMaker.Model;

public class MissionManager : MonoBehaviour {
	public FieldMission Mission;
	public LoadingObject LoadingObject;
	public AutoText MissionLog;
	public Progressbar MissionProgressbar;
	public MBackgroundBehaviour MissionBackground;
	public MissionTitle MissionTitle;
	public MissionStats MissionStats;
	public StaticScrollbarArea ScrollAreaForButton;
	public MissionState State;

	/// <summary>
	/// Team totals of each stat, rebuilt by UpdatePlayerStats from active agents plus item buffs;
	/// split-node odds are computed from them.
	/// </summary>
	public int PlayerStealth;
	public int PlayerBrain;
	public int PlayerCharm;
	public int PlayerLethality;
	
	public List<AgentBehaviour> Agents;
	public List<EnemyBehaviour> Enemies;
	public List<ButtonChoice> MissionButtons;
	public List<RectTransform> ContinueButtons;

	/// <summary>
	/// Index of the current top-level node in Mission.Nodes, which is also the progress bar's
	/// position.
	/// </summary>
	protected int _cnid;
	/// <summary>
	/// Nodes waiting to be played; more than one entry means a set of split choices.
	/// </summary>
	protected List<BaseNodeIII> _currentnodes;
	/// <summary>
	/// First name of the last agent hit by a random-agent event, put in place of the [_recentdied]
	/// placeholder in act text.
	/// </summary>
	protected string _recentname;
	/// <summary>
	/// Set when an agent dies during an act; the next leaf transition then stops for a
	/// continue-or-abort choice.
	/// </summary>
	protected bool _nodefailflag;
	/// <summary>
	/// Stat of the last split roll; random-agent events target the living agent weakest in it.
	/// </summary>
	protected AgentStatType _lastroll;

	/// <summary>
	/// Music and analytics prefabs are instantiated only when none is registered yet. State starts
	/// at None so Update plays nothing before loading finishes.
	/// </summary>
	private void Awake(){
		StatePlayer.MissionManager=this;
		if(StatePlayer.MusicManager==null){
			var mm= Resources.Load<MusicManager>("MusicManager"); 
			Instantiate(mm);
		}
		if(StatePlayer.Analytics==null){
			var am= Resources.Load<AnalyticsManager>("AnalyticsManager"); 
			Instantiate(am);
		}
		State=MissionState.None;
	}
	
	private void Start () {
		print("sdsf: "+PlayerData.MainMissionManager.CurrentMission);
		StartCoroutine("fstart");		
	}
	private void OnDestroy(){
		StatePlayer.MissionManager=null;
	}
	/// <summary>
	/// State stays None while the mission is built and the loading screen closes; the value
	/// CloseLoading returns is used as the seconds to wait.
	/// </summary>
	private IEnumerator fstart(){
		State=MissionState.None;
		StartMission();
		yield return new WaitForSeconds(LoadingObject.CloseLoading());
		State=MissionState.Idle;
		StatePlayer.MusicManager.PlayBGM(BGMType.SpyJazz);
	}

	/// <summary>
	/// Agents are assigned before stats are summed so the totals reflect this team, and both happen
	/// before the nodes are built.
	/// </summary>
	public void StartMission() {
		_recentname=string.Empty;
		_nodefailflag=false;
		_lastroll=AgentStatType.None;

		UpdatePlayerAgents();
		UpdatePlayerStats();
		LoadMission();
	}

	/// <summary>
	/// Main missions clone the prefab held by MainMissionManager; side missions build a
	/// FieldMission from node data looked up by the selected mission's ID and then take that
	/// mission's saved data. The first node queued is Mission.Nodes[0].
	/// </summary>
	public void LoadMission(){
		if(StatePlayer.IsMainMission){
			Mission=Instantiate(PlayerData.MainMissionManager.CurrentMission).GetComponent<FieldMission>();
		}else{
			string id=PlayerData.MissionData[StatePlayer.SelectedMission].ID;
			NodeMaker.Model.Mission mission= MissionUtility.GetMissionFromList(id);
			Mission= new GameObject(mission.Title, typeof(FieldMission)).GetComponent<FieldMission>();
			Mission.CreateFromData(mission);
		}
		if(Mission!=null){
			if(!StatePlayer.IsMainMission){
				Mission.SetData(PlayerData.MissionData[StatePlayer.SelectedMission]);
			}
			Mission.GenerateMissionNodes();
			MissionProgressbar.LoadProgressNodes(Mission.Nodes.Count, Mission.StatType);
			MissionProgressbar.SetActiveNode(_cnid);
			MissionBackground.Stop();
			MissionBackground.SetBackground(MissionUtility.GetMissionBackground(Mission.Data.SelectedBG));
			MissionTitle.SetMission(Mission);

			updateGenderNode();
		}

		_cnid=0;
		_currentnodes=new List<BaseNodeIII>();
		_currentnodes.Add(Mission.Nodes[_cnid]);
	}

	/// <summary>
	/// Polled every frame but only acts in Idle; each handler leaves Idle at once, so a node starts
	/// a single time.
	/// </summary>
	private void Update(){
		if(State==MissionState.Idle){
			if(_currentnodes!=null && _currentnodes.Count>0){
				playNode();
			}
		}
	}
	
	/// <summary>
	/// Dispatches by component on the first queued node; a node with none of these four components
	/// leaves State Idle and is retried every frame.
	/// </summary>
	protected void playNode(){
		if(_currentnodes[0].GetComponent<EndNodeIII>()!=null){
			playendnode();
		}else if(_currentnodes[0].GetComponent<SplitNodeIII>()!=null){
			// Several queued nodes are an act's children offered as alternative choices; both
			// branches start the same coroutine.
			if(_currentnodes.Count>1){
				playSplitNodeII();
			}else{
				playSplitNodeI();
			}
		}else if(_currentnodes[0].GetComponent<ActNodeIII>()!=null){
			playActNode();
		}else if(_currentnodes[0].GetComponent<FunderNodeIII>()!=null){
			playFunderNode();
		}
	}	
	
	protected void playendnode(){
		EndNodeIII node= _currentnodes[0].GetComponent<EndNodeIII>();
		
		if(node.Type==EndNodeTypeII.MissionSuccess){
			MissionSuccess();
		}else{
			MissionFailed();				
		}
	}
	
	
	protected void playSplitNodeI(){
		StopCoroutine("playsplitnodeII");
		StartCoroutine("playsplitnodeII");
	}
	protected void playSplitNodeII(){
		StopCoroutine("playsplitnodeII");
		StartCoroutine("playsplitnodeII");
	}
	/// <summary>
	/// Fills one button per queued split node with its success chance and blanks the rest, so nodes
	/// beyond the button count go unshown. State stays Playing until a button calls CheckSplitNode.
	/// </summary>
	private IEnumerator playsplitnodeII(){
		State=MissionState.Playing;
		StatePlayer.MusicManager.PlaySFX(SFXType.Glitch);
		for(int i=0;i<MissionButtons.Count;i++){
			if(i<_currentnodes.Count){
				var splitnode= _currentnodes[i].GetComponent<SplitNodeIII>();
				MissionButtons[i].Set(splitnode, getNodeProbability(splitnode));
			}else{
				MissionButtons[i].Set((SplitNodeIII)null);
			}
		}
		ScrollAreaForButton.gameObject.SetActive(false);
		yield return new WaitForEndOfFrame();
		MissionLog.UpdateScroll();
	}
	
	/// <summary>
	/// Called by a choice button. The roll draws 0 to 99 and succeeds below the chance, so a chance
	/// of 70 passes on 70 of the 100 values. The chosen node's success or failure act replaces all
	/// queued choices.
	/// </summary>
	public void CheckSplitNode(SplitNodeIII splitNode){
		bool rollsuccess=false;
		foreach(ButtonChoice child in MissionButtons){
			child.Set((SplitNodeIII)null);
		}
		ScrollAreaForButton.gameObject.SetActive(true);

		_lastroll=splitNode.TargetStat;

		if( (Random.Range(0,100)) < getNodeProbability(splitNode) ){
			rollsuccess=true;
		}else{
			rollsuccess=false;
		}
		
		_currentnodes= new List<BaseNodeIII>();
		if(rollsuccess){
			_currentnodes.Add(splitNode.SuccessAct);
		}else{
			_currentnodes.Add(splitNode.FailedAct);
		}

		UpdatePlayerStats();
		State=MissionState.Idle;
	}

	/// <summary>
	/// The first main mission always returns 100. Otherwise the mission's minimum for the target
	/// stat is scaled by the node's percentage, floored to 1, and the chance is the team total as a
	/// percentage of it, clamped to 1 to 99. Example: MinBrain 40 and Probability 50 give 20; team
	/// Brain 15 gives 75. A node with no target stat returns 100, which the roll can't miss.
	/// </summary>
	protected virtual int getNodeProbability(SplitNodeIII node){
		if(StatePlayer.IsMainMission && PlayerData.MainMissionManager.ActiveMission==0){
			return 100;
		}
		int probability=1;
		int playerstat=0;
		int minstat=0;
		switch(node.TargetStat){
		case AgentStatType.Brain:
			playerstat=PlayerBrain;
			minstat=(int)((float)Mission.Data.MinBrain * (float)node.Probability / 100f);
			break;
		case AgentStatType.Charm:
			playerstat=PlayerCharm;
			minstat=(int)((float)Mission.Data.MinCharm * (float)node.Probability / 100f);
			break;
		case AgentStatType.Lethality:
			playerstat=PlayerLethality;
			minstat=(int)((float)Mission.Data.MinLethality * (float)node.Probability / 100f);
			break;
		case AgentStatType.Stealth:
			playerstat=PlayerStealth;
			minstat=(int)((float)Mission.Data.MinStealth * (float)node.Probability / 100f);
			break;
		}
		if(node.TargetStat==AgentStatType.None){
			probability=100;
		}else{
			minstat=Mathf.Max(minstat, 1);
			probability=(int)(((float)playerstat*100f)/(float)minstat);
			probability= Mathf.Clamp(probability, 1, 99);
		}
		return probability;
	}
	
	protected void playActNode(){
		StopCoroutine("playactnode");
		StartCoroutine("playactnode");
	}
	/// <summary>
	/// Plays the node's events, then its text, and waits a frame before polling until log, agents
	/// and enemies are all done. With no living agent the run ends as a failure; otherwise
	/// goToNextNode picks the next step.
	/// </summary>
	private IEnumerator playactnode(){
		State=MissionState.Playing;

		var actnode= _currentnodes[0].GetComponent<ActNodeIII>();
		playEvent(actnode.Events);

		string message=actnode.Text.Replace("[_recentdied]", _recentname);
		MissionLog.Play(message);
		yield return new WaitForEndOfFrame();
		
		bool isplaying= MissionLog.IsPlaying || checkAgentIsPlaying() || checkEnemyIsPlaying();
		while(isplaying){
			yield return new WaitForEndOfFrame();
			isplaying= MissionLog.IsPlaying || checkAgentIsPlaying() || checkEnemyIsPlaying();
		}
		if(getActiveAgentID().Count>0){
			goToNextNode();
		}else{
			_currentnodes= new List<BaseNodeIII>();
			message="No agent left";
			MissionLog.Play(message);
			while(MissionLog.IsPlaying){
				yield return new WaitForEndOfFrame();
			}
			MissionFailed();
		}
	}
	/// <summary>
	/// Random-agent events hit the living agent weakest in the last rolled stat, or a random living
	/// one when no stat was rolled; a death also advances an incomplete achievement and sets the
	/// fail flag. Other non-negative targets are cast to an enemy type: Enter takes the first empty
	/// enemy slot, any other event the enemy getActEnemy picks.
	/// </summary>
	protected void playEvent(List<EventIII> events){
		foreach(EventIII ev in events){
			if(ev.Target==EventTargetIII.RandomAgent){
				int id= getAgentIDWithSmallestStat(_lastroll);
				if(id>=0){
					Agents[id].PlayEvent(ev.Type);
					_recentname=Agents[id].Data.FirstName;
					
					if(ev.Type==EventTypeIII.Die){
						if(PlayerData.AchievementManager.Achievements[AchID.CasketBudget].Status==AchievementStatus.Incomplete){
							PlayerData.AchievementManager.Achievements[AchID.CasketBudget].CurrentProgress++;
							SaveGameManager.SaveAchievement();
							StatePlayer.AchievementNotification.ShowAchievements();
						}
						_nodefailflag=true;
					}
				}
			}else if(((int)ev.Target)>=0){
				EnemyType type=(EnemyType)ev.Target;
				int id=-1;
				if(ev.Type==EventTypeIII.Enter){
					id= getNullEnemy();
				}else{
					id= getActEnemy(type);
				}
				if(id>=0 && id<Enemies.Count){
					Enemies[id].SetEnemy(type);
					Enemies[id].PlayEvent(ev.Type);
				}
			}
		}
	}
	
	/// <summary>
	/// Resolves at once without player input.
	/// </summary>
	protected void playFunderNode(){
		State=MissionState.Playing;
		var funderNode= _currentnodes[0].GetComponent<FunderNodeIII>();
		
		checkFunderNode(funderNode);
	}
	/// <summary>
	/// LessThan and MoreThan compare strictly; a missing funder or any other condition counts as
	/// unfulfilled and takes the UnfulfilledAct branch.
	/// </summary>
	protected void checkFunderNode(FunderNodeIII funderNode){
		bool isFulfilled=false;
		foreach(ButtonChoice child in MissionButtons){
			child.Set((SplitNodeIII)null);
		}
		ScrollAreaForButton.gameObject.SetActive(true);
		
		FunderData fd= funderNode.GetFunderData();
		if(fd!=null){
			switch(funderNode.Condition){
			case FunderAffectionCondition.LessThan:
				isFulfilled=(fd.Affection<funderNode.Affection)?true:false;
				break;
			case FunderAffectionCondition.MoreThan:
				isFulfilled=(fd.Affection>funderNode.Affection)?true:false;
				break;
			}
		}
		_currentnodes= new List<BaseNodeIII>();
		if(isFulfilled){
			_currentnodes.Add(funderNode.FulfilledAct);
		}else{
			_currentnodes.Add(funderNode.UnfulfilledAct);
		}
		
		State=MissionState.Idle;
	}
	
	/// <summary>
	/// When an agent died in this act and the act has no children, progress pauses for the continue
	/// and abort buttons instead of moving on; ContinueMission clears the flag and calls back here.
	/// </summary>
	protected void goToNextNode(){
		if(_nodefailflag && _currentnodes[0].transform.childCount<=0){
			playFailFlagNode();
		}else{
			StopCoroutine("gotonextnode");
			StartCoroutine("gotonextnode");
		}
	}
	/// <summary>
	/// An act with children queues all of them. A leaf act ends the current stage: idle enemies
	/// leave, then either the last top-level node finishes the mission or _cnid advances while
	/// living agents walk and the background scrolls until the progress bar stops. With 4 top-level
	/// nodes, a leaf reached at _cnid 3 ends in success.
	/// </summary>
	private IEnumerator gotonextnode(){
		State=MissionState.None;
		var currentnode= _currentnodes[0].GetComponent<ActNodeIII>();
		_currentnodes= new List<BaseNodeIII>();
		if(currentnode.transform.childCount>0){
			for(int i=0;i<currentnode.transform.childCount;i++){
				var temp= currentnode.transform.GetChild(i).GetComponent<BaseNodeIII>();
				if(temp!=null){
					_currentnodes.Add(temp);
				}
			}
		}else{
			yield return StartCoroutine("exitenemies");
			if(_cnid>=Mission.Nodes.Count-1){
				MissionSuccess();
			}else{
				_cnid++;
				_currentnodes.Add(Mission.Nodes[_cnid]);
				List<int> activeagent= getActiveAgentID();
				foreach(int id in activeagent){
					Agents[id].PlayEvent(EventTypeIII.Walk);
				}
				MissionBackground.Play();
				MissionProgressbar.SetActiveNode(_cnid);
				while(MissionProgressbar.IsPlaying){
					yield return new WaitForEndOfFrame();
				}
				MissionBackground.Stop();
				foreach(int id in activeagent){
					Agents[id].PlayEvent(EventTypeIII.Idle);
				}
				yield return new WaitForSeconds(0.5f);
			}
		}
		yield return new WaitForEndOfFrame();
		State=MissionState.Idle;
	}
	/// <summary>
	/// Builds an Exit event per idle enemy, with its type as the target, and waits until every
	/// animation has finished.
	/// </summary>
	private IEnumerator exitenemies(){
		List<EventIII> exitevents= new List<EventIII>();
		for(int i=0;i<Enemies.Count;i++){
			if(Enemies[i].State==EnemyState.Idle){
				EventIII ev= new EventIII();
				ev.Target=(EventTargetIII)Enemies[i].Type;
				ev.Type=EventTypeIII.Exit;
				exitevents.Add(ev);
			}
		}
		playEvent(exitevents);
		yield return new WaitForEndOfFrame();
		bool isplaying= MissionLog.IsPlaying || checkAgentIsPlaying() || checkEnemyIsPlaying();
		while(isplaying){
			yield return new WaitForEndOfFrame();
			isplaying= MissionLog.IsPlaying || checkAgentIsPlaying() || checkEnemyIsPlaying();
		}
	}
	/// <summary>
	/// An agent in state None counts as still animating, and any one such agent makes the result
	/// true.
	/// </summary>
	protected bool checkAgentIsPlaying(){
		bool isplaying=false;
		foreach(AgentBehaviour child in Agents){
			isplaying= isplaying || child.State==AgentState.None;
		}
		return isplaying;
	}
	protected bool checkEnemyIsPlaying(){
		bool isplaying=false;
		foreach(EnemyBehaviour child in Enemies){
			isplaying= isplaying || child.State==EnemyState.None;
		}
		return isplaying;
	}
	/// <summary>
	/// Living agents are those whose state orders after Die in AgentState; the values returned are
	/// indices into Agents.
	/// </summary>
	protected List<int> getActiveAgentID(){
		List<int> ids= new List<int>();
		for(int i=0;i<Agents.Count;i++){
			if(Agents[i].State>AgentState.Die){
				ids.Add(i);
			}
		}
		return ids;
	}
	/// <summary>
	/// Linear scan keeping the first lowest value, so ties go to the earlier agent; returns -1 when
	/// none is alive. Example: active agents 0, 2 and 3 with Stealth 5, 3 and 3 give 2.
	/// </summary>
	protected int getAgentIDWithSmallestStat(AgentStatType statType){
		int id=-1;
		List<int> agents= getActiveAgentID();
		
		if(agents.Count>0){
			if(statType==AgentStatType.None){
				id= agents[Random.Range(0, agents.Count)];
			}else{
				int smallid=0;
				for(int i=1;i<agents.Count;i++){
					int small= agents[smallid];
					int candidate=agents[i];
					int smallerstat=0;
					int candidatestat=0;
					switch(statType){
					case AgentStatType.Brain:
						smallerstat=Agents[small].Data.Stat.Brain;
						candidatestat=Agents[candidate].Data.Stat.Brain;
						break;
					case AgentStatType.Charm:
						smallerstat=Agents[small].Data.Stat.Charm;
						candidatestat=Agents[candidate].Data.Stat.Charm;
						break;
					case AgentStatType.Lethality:
						smallerstat=Agents[small].Data.Stat.Lethality;
						candidatestat=Agents[candidate].Data.Stat.Lethality;
						break;
					case AgentStatType.Stealth:
						smallerstat=Agents[small].Data.Stat.Stealth;
						candidatestat=Agents[candidate].Data.Stat.Stealth;
						break;
		
					}
					if(candidatestat<smallerstat){
						smallid=i;
					}
				}
				id=agents[smallid];
			}
		}
		return id;
	}
	/// <summary>
	/// First slot in the Null state, or -1 when every slot is taken.
	/// </summary>
	protected int getNullEnemy(){
		int id=-1;
		for(int i=0;i<Enemies.Count;i++){
			if(Enemies[i].State==EnemyState.Null){
				id=i;
				break;
			}
		}
		return id;
	}
	/// <summary>
	/// Prefers the first idle enemy of the requested type, then falls back to the first enemy that
	/// isn't idle; -1 only when all are idle with other types.
	/// </summary>
	protected int getActEnemy(EnemyType enemyType){
		int id=-1;
		for(int i=0;i<Enemies.Count;i++){
			if(Enemies[i].Type==enemyType && Enemies[i].State==EnemyState.Idle){
				id=i;
				break;
			}
		}
		if(id<0){
			for(int i=0;i<Enemies.Count;i++){
				if( Enemies[i].State!=EnemyState.Idle){
					id=i;
					break;
				}
			}
		}
		return id;
	}
	/// <summary>
	/// Slot i shows the i-th selected agent; a missing, negative or out-of-range index empties the
	/// slot through Set(null).
	/// </summary>
	protected void UpdatePlayerAgents(){
		for(int i=0;i<Agents.Count;i++){
			if(i<StatePlayer.SelectedAgents.Count && StatePlayer.SelectedAgents[i]>=0 && StatePlayer.SelectedAgents[i]<PlayerData.PlayerAgent.Count){
				AgentData ad= PlayerData.PlayerAgent[StatePlayer.SelectedAgents[i]];
				Agents[i].Set(ad);
				Agents[i].PlayEvent(EventTypeIII.Idle);
			}else{
				Agents[i].Set(null);
			}
		}
	}
	/// <summary>
	/// Counts agents whose object is active in the hierarchy and that have data and a job: base
	/// stats plus each item's buff to its stat. Stealth 4 and 6 with one +2 Stealth item give
	/// PlayerStealth 12.
	/// </summary>
	public void UpdatePlayerStats(){
		PlayerStealth=0;
		PlayerBrain=0;
		PlayerCharm=0;
		PlayerLethality=0;
		foreach(AgentBehaviour agent in Agents){
			if(agent.gameObject.activeInHierarchy && agent.Data!=null && agent.Data.Job!=AgentType.None){
				PlayerStealth+=agent.Data.Stat.Stealth;
				PlayerBrain+=agent.Data.Stat.Brain;
				PlayerCharm+=agent.Data.Stat.Charm;
				PlayerLethality+=agent.Data.Stat.Lethality;
				foreach(ItemData item in agent.Data.Items){
					switch(item.BuffType){
					case AgentStatType.Stealth:
						PlayerStealth+=item.BuffAmount;
						break;
					case AgentStatType.Brain:
						PlayerBrain+=item.BuffAmount;
						break;
					case AgentStatType.Charm:
						PlayerCharm+=item.BuffAmount;
						break;
					case AgentStatType.Lethality:
						PlayerLethality+=item.BuffAmount;
						break;
					}
				}
			}
		}
		MissionStats.UpdateStats();
		updateGenderNode();
	}
	/// <summary>
	/// Passes Male when any living agent is male, else Female; with no living agent nothing is set.
	/// </summary>
	protected void updateGenderNode(){
		if(Mission!=null){
			List<int> ids= getActiveAgentID();
			if(ids.Count>0){
				bool hasMale=false;
				foreach(int id in ids){
					if(Agents[id].Data.Gender==AgentGender.Male){
						hasMale=true;
						break;
					}
				}
				if(hasMale){
					Mission.SetGenderNode(AgentGender.Male);
				}else{
					Mission.SetGenderNode(AgentGender.Female);
				}
			}
		}
		
	}
	
	protected void playFailFlagNode(){
		StartCoroutine("playfailflag");
	}
	/// <summary>
	/// Shows the continue buttons 0.1 seconds apart, then sits in Waiting, which Update ignores,
	/// until ContinueMission or AbortMission runs.
	/// </summary>
	private IEnumerator playfailflag(){
		State=MissionState.None;
		foreach(RectTransform rt in ContinueButtons){
			rt.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.1f);
		}
		ScrollAreaForButton.gameObject.SetActive(false);
		State=MissionState.Waiting;
	}
	/// <summary>
	/// Hides the buttons and clears the fail flag before goToNextNode, so that call advances
	/// normally.
	/// </summary>
	public void ContinueMission(){
		StopCoroutine("continuemission");
		StartCoroutine("continuemission");
	}
	private IEnumerator continuemission(){
		foreach(RectTransform rt in ContinueButtons){
			rt.gameObject.SetActive(false);
		}
		ScrollAreaForButton.gameObject.SetActive(true);
		_nodefailflag=false;
		yield return new WaitForEndOfFrame();
		goToNextNode();
	}
	public void AbortMission(){
		foreach(RectTransform rt in ContinueButtons){
			rt.gameObject.SetActive(false);
		}
		ScrollAreaForButton.gameObject.SetActive(true);
		MissionFailed();
	}
	
	/// <summary>
	/// StopAllCoroutines cancels any node coroutine still running, so the ending takes over from
	/// whatever step called it.
	/// </summary>
	public void MissionSuccess(){
		StopAllCoroutines();
		StartCoroutine("missionsuccess");
	}
	/// <summary>
	/// Waits for the log to finish plus one second before entering GameOver and building the
	/// report.
	/// </summary>
	private IEnumerator missionsuccess(){
		State=MissionState.None;
		MissionLog.Play("Mission success");
		MissionProgressbar.EndNode();
		while(MissionLog.IsPlaying){
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(1f);
		MissionLog.Finish();
		State=MissionState.GameOver;
		generateBattleReport(true);
	}
	
	public void MissionFailed(){
		StopAllCoroutines();
		StartCoroutine("missionfailed");
	}
	private IEnumerator missionfailed(){
		State=MissionState.None;
		MissionLog.Play("Mission failed");
		MissionProgressbar.EndNode();
		while(MissionLog.IsPlaying){
			yield return new WaitForEndOfFrame();
		}

		yield return new WaitForSeconds(1f);
		MissionLog.Finish();
		State=MissionState.GameOver;
		generateBattleReport(false);
	}
	
	/// <summary>
	/// Builds totals, not deltas. Money adds the reward on success; fame adds it only on success
	/// below the agency level cap and is held to GetFameCap. Heat grows by level times MLevelToHeat
	/// times a factor of 0.3 to 0.6 on success or 1 to 1.3 on failure, capped at MaxHeat; level 5,
	/// rate 10 and factor 0.4 add 20.
	/// </summary>
	protected void generateBattleReport(bool isWin){
		BattleReport report= new BattleReport();
		
		report.IsMissionSucceed=isWin;
		report.TotalMoney=PlayerData.Money;
		if(report.IsMissionSucceed){
			report.TotalMoney+=Mission.Data.MoneyReward;
		}
		
		if(report.IsMissionSucceed && PlayerData.Agency.CurrentLevel<PlayerData.Agency.AgencyLevelCap){
			print("reportfame1: "+PlayerData.Agency.Fame);
			report.TotalFame=(PlayerData.Agency.Fame+Mission.Data.FameReward);
			report.TotalFame= Mathf.Min(report.TotalFame, PlayerData.Agency.GetFameCap());
		}else{
			report.TotalFame=PlayerData.Agency.Fame;
		}
		print("reportfame2: "+report.TotalFame);
		float heatrandom= (report.IsMissionSucceed)?Random.Range(0.3f, 0.6f):Random.Range(1, 1.3f);
		report.TotalHeat=PlayerData.Heat+(int)(Mission.Data.Level*PlayerData.Settings.MLevelToHeat*heatrandom);
		report.TotalHeat=Mathf.Min(report.TotalHeat, PlayerData.MaxHeat);
		
		// Each mission with a funder yields an entry, so one funder can appear more than once:
		// this mission's funder gains FunderInc on success, all other entries lose FunderDec, and
		// every total is clamped to the settings' range.
		report.FunderTotalAffection=new List<FunderTotalAffectionBR>();
		foreach( MissionData md in PlayerData.MissionData){
			if(md.FunderID>=0){
				FunderData fd=null;
				foreach( FunderData f in PlayerData.FunderData){
					if(f.ID==md.FunderID){
						fd=f.Clone();
						break;
					}
				}
				if(fd!=null){
					FunderTotalAffectionBR ftadmp= new FunderTotalAffectionBR(md.FunderID);
					if(ftadmp.ID==Mission.Data.FunderID && report.IsMissionSucceed){
						ftadmp.TotalAffection=fd.Affection+(int)PlayerData.Settings.FunderInc;
					}else{
						ftadmp.TotalAffection=fd.Affection-(int)PlayerData.Settings.FunderDec;
					}
					ftadmp.TotalAffection= Mathf.Clamp(ftadmp.TotalAffection, (int)PlayerData.Settings.FunderMinAffection, (int)PlayerData.Settings.FunderMaxAffection);
					report.FunderTotalAffection.Add(ftadmp);
				}
			}
		}
		
		// One experience gain, scaled by 0.75 to 1.25, applies to every survivor. A dead agent is
		// marked -1; a survivor below the level cap gets Exp plus the gain, held to NextExp, and
		// at the cap or on failure keeps its Exp. Agent state is read from the slot index, while
		// the entry records the PlayerAgent index.
		int expinc= (int)(Mission.Data.Level*PlayerData.Settings.MLevelToExp*Random.Range(0.75f, 1.25f));
		report.AgentTotalExp=new List<AgentTotalExpBR>();
		for(int i=0;i<StatePlayer.SelectedAgents.Count;i++){
			if(StatePlayer.SelectedAgents[i]>=0){
				AgentTotalExpBR ateb= new AgentTotalExpBR(StatePlayer.SelectedAgents[i]);
				if(Agents[i].State==AgentState.Die){
					ateb.TotalExp=-1;
				}else if(Agents[i].State>AgentState.Die){
					if(report.IsMissionSucceed){
						ateb.TotalExp=(int)PlayerData.PlayerAgent[ateb.Order].Exp+expinc;
						if(PlayerData.PlayerAgent[ateb.Order].Level<PlayerData.Settings.AgentLevelCap){
							ateb.TotalExp=(int)Mathf.Min(ateb.TotalExp, PlayerData.PlayerAgent[ateb.Order].NextExp);
						}else{
							ateb.TotalExp=(int)PlayerData.PlayerAgent[ateb.Order].Exp;
						}
					}else{
						ateb.TotalExp=(int)PlayerData.PlayerAgent[ateb.Order].Exp;
					}
				}
				report.AgentTotalExp.Add(ateb);
			}
		}
		
		// Side-mission wins pass a headline and speech text on through StatePlayer.
		if(!StatePlayer.IsMainMission && report.IsMissionSucceed && Mission.NewsHeadline!=null && Mission.NewsHeadline!=string.Empty){
			StatePlayer.NewsHeadline=Mission.NewsHeadline;
		}
		if(!StatePlayer.IsMainMission && report.IsMissionSucceed && Mission.DialogSource!=null){
			StatePlayer.MissionSpeech=Mission.DialogSource.text;
		}
		// MainMissionManager.UpdateProgress reads this report's success flag for field missions.
		StatePlayer.BattleReport=report.Clone();
	}
	
	public void GoToMenu(){
		StartCoroutine("gotomenu");
	}
	/// <summary>
	/// The outro loads only after a won main mission whose index is already at or past the end of
	/// the story list; otherwise the menu loads.
	/// </summary>
	private IEnumerator gotomenu(){
		State=MissionState.None;
		yield return new WaitForSeconds(this.LoadingObject.ShowLoading());
		
		StatePlayer.LastState=PlayerState.InGame;
		if(StatePlayer.BattleReport.IsMissionSucceed && StatePlayer.IsMainMission && PlayerData.MainMissionManager.ActiveMission>=PlayerData.MainMissionManager.Missions.Count){
			Application.LoadLevel("Outro");
		}else{
			Application.LoadLevel("PrototypeMenu");
		}
	}
}
