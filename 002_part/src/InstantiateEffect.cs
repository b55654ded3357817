/*
 * Spawns two particle effects as children of this object on request, then destroys each once its
 * particle system stops being alive or when this component is disabled.
 */
using UnityEngine;

public class InstantiateEffect : MonoBehaviour {

	public GameObject ParticlePrefab;
	public GameObject ParticlePrefab2;

	private GameObject emitter;
	private GameObject emitter2;

	void Start () {
		
	}

	void Update () {
	
		if (emitter != null && !emitter.GetComponent<ParticleSystem>().IsAlive()) {
			Destroy(emitter);
		}

		if (emitter2 != null && !emitter2.GetComponent<ParticleSystem>().IsAlive()) {
			Destroy(emitter2);
		}

	}

	public void InstatiateNow() {
		// Each call replaces both stored references, so only the latest pair is checked in Update
		// and OnDisable.
		emitter = Instantiate (ParticlePrefab, transform.position, transform.rotation);
		emitter.transform.parent = transform;

		emitter2 = Instantiate (ParticlePrefab2, transform.position, transform.rotation);
		emitter2.transform.parent = transform;
	}

	public void OnDisable()
	{
		if(emitter)
		{
			Destroy(emitter);
		}

		if(emitter2)
		{
			Destroy(emitter2);
		}
	}

}
