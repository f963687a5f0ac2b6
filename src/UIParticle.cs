/*
 * Caches the ParticleSystem on _Particle in Start; playParticle and stopParticle start or stop it
 * and log, so Start must have run first.
 */
using UnityEngine;

public class UIParticle : MonoBehaviour {

    public GameObject _Particle;
    ParticleSystem _ps;
	void Start () {
        _ps = _Particle. transform.GetComponent<ParticleSystem>( );
	}
	
	void Update () {
	
	}

    public void playParticle() {
        _ps.Play();
        Debug.Log("playParticle");
    }

    public void stopParticle() {
        _ps.Stop();
        Debug.Log("stopParticle");
    }


}
