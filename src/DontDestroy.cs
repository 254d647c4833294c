using UnityEngine;

//--------------------------------------------------------------------
//为了角色切换方便,部分对象不能随场景移除
public class DontDestroy : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        // Passing the component keeps its whole GameObject across scene loads.
        DontDestroyOnLoad(this);
	}
}
