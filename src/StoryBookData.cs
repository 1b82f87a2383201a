/*
 * Stores a story entry's id, icon and texts; OpenCutoon hands the id to
 * UI_Cutoon.Initialze_Cutoon.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryBookData : MonoBehaviour
{
    public int id;

    public Image icon;
    public Text title;
    public Text content;
    void Start()
    {
        
    }

    public void OpenCutoon()
    {
        UI_Cutoon.instance.Initialze_Cutoon(id);
    }
}
