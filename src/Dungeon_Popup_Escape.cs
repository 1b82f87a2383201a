using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
/// <summary>
/// Button target that forwards to the Dungeon_Escape singleton, so the prefab needs no scene
/// references.
/// </summary>
public class Dungeon_Popup_Escape : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    public void _Dungeon_Escape()
    {
        Dungeon_Escape.instance._Dungeon_Escape();
    }

    public void _Close_Escape()
    {
        Dungeon_Escape.instance._Close_Escape();
    }
}
