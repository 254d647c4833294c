/*
 * Logs two setup messages on the first Update only, while m_bDebugLog is true; m_InitDate stops
 * any repeat. The other lifecycle methods are empty.
 */
using UnityEngine;

public class TrainPlayer : MonoBehaviour {
	private const string LOG_SCOP = "TrainPlayer";
	private bool m_InitDate = false;
	private bool m_bDebugLog = true;

	// Use this for initialization
	protected void Start () {
	}

	protected void OnDestroy () {
	}
	
	void Awake () {

	}
	
	void Update () {
		if(false == m_InitDate){
			if(m_bDebugLog)
				Debug.Log ("TrainPlayerUpdate: get train effect ui");		
			if(m_bDebugLog)
				Debug.Log ("TrainPlayerUpdate: load table");		
			m_InitDate = true;
		}
	}
	
	void OnGUI(){

	}
}
