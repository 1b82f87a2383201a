/*
 * Deactivates its own GameObject whenever ActiveFalse is called; Start does nothing.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class EffectFalse : MonoBehaviour {
    
    // Use this for initialization
	void Start () {
		
	}

    public void ActiveFalse()
    {
        this.gameObject.SetActive(false);
    }
}
