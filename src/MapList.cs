using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a list of map objects with no behaviour of its own.
/// </summary>
public class MapList : MonoBehaviour
{
    public List<GameObject> maps;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
