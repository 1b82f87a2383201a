using UnityEngine;

/// <summary>
/// Deactivates any object tagged "MAP" that enters its trigger.
/// </summary>
public class MapStageFalse : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "MAP")
        {
            collision.gameObject.SetActive(false);
        }
    }
}
