/*
 * Keeps one reachable instance in the static instance field: the first Awake claims it, and any
 * later copy destroys its own GameObject.
 */
using BackEnd;
using Firebase.Analytics;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class AcheivementManager : MonoBehaviour
{
    public static AcheivementManager instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
               
    }

    public void GetAcheviement_Stage(int stage)
    {

    }
}
