using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the effect object for a block item; it has no behaviour of its own.
/// </summary>
public class BlockItemData : MonoBehaviour
{
    public GameObject GetEffect;

    // Start is called before the first frame update
    void Start()
    {

    }
}
