using UnityEngine;
using DG;
using DG.Tweening;


/// <summary>
/// Puts the shadow one unit above the block once at start, at z -0.01 so it draws in front.
/// </summary>
public class DaengShadow : MonoBehaviour {
    

    

    public GameObject block;

	// Use this for initialization
	void Start () {
        Vector3 blockPos = block.transform.position;

        // A zero-length tween sets the position at once.
        this.transform.DOMove(new Vector3(blockPos.x, blockPos.y+1, -0.01f), 0);
    }	

	// Update is called once per frame
	void Update () {
		
	}


}
