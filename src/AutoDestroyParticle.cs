using UnityEngine;

public class AutoDestroyParticle : MonoBehaviour {
	
	private ParticleSystem[] AllParticleSystem;
	
	// Use this for initialization
	void Start () {
		AllParticleSystem =  gameObject.GetComponentsInChildren<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Destroys the object once no child particle system is alive; with none, on the first
		// Update.
		for (int i=0; i<AllParticleSystem.Length; ++i) {
			if ( AllParticleSystem[i].IsAlive() ) {
				return;
			}
        }
		
		Destroy(gameObject);
	}
}
