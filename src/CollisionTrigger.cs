using UnityEngine;

//--------------------------------------------------------------------------------------------------------------
public class CollisionTrigger : MonoBehaviour {

    

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //-----------------------------------------------------------------------------------------------------------
    void OnTriggerEnter(Collider Other)
    {
    }


    //-----------------------------------------------------------------------------------------------------------
    void OnTriggerStay(Collider Other)
    {
    }

    //-----------------------------------------------------------------------------------------------------------
    void OnTriggerExit(Collider Other)
    {
    }
}
