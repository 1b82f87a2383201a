/*
 * Builds the story book list with one entry per StoryDataJson story, taking title, lock text and
 * icon from the same index, then marks stories not yet obtained as locked. List_Story stays
 * index-aligned with StoryDataJson.instance.List_Storys, which Check_Story relies on.
 * storybook_icon needs at least as many sprites as there are stories.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UI_Popup_StoryBook : MonoBehaviour
{

    /// <summary>
    /// Single live instance; Awake destroys the GameObject of any later copy.
    /// </summary>
    public static UI_Popup_StoryBook instance;

    public GameObject m_Popup_Story;

    [Header("StoryBook")]
    public List<GameObject> List_Story;
    public GameObject prefab_Storybook;
    public Transform storybook_panel;
    public Sprite[] storybook_icon;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }else if (instance != null)
        {
            Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    public void Initialize_StoryBook()
    {
        // Starts a fresh list on each call, and each entry's id records its story index.
        List_Story = new List<GameObject>();
        for (int i = 0; i < StoryDataJson.instance.List_Storys.Count; i++)
        {
            GameObject go_storybook = Instantiate(prefab_Storybook);
            go_storybook.transform.SetParent(storybook_panel);
            go_storybook.transform.localScale = Vector3.one;

            go_storybook.GetComponent<StoryBookData>().id = i;
            go_storybook.GetComponent<StoryBookData>().title.text = StoryDataJson.instance.List_Storys[i].story_name;
            go_storybook.GetComponent<StoryBookData>().content.text = StoryDataJson.instance.List_Storys[i].story_lock_info;
            go_storybook.GetComponent<StoryBookData>().icon.sprite = storybook_icon[i];
            go_storybook.SetActive(true);

            List_Story.Add(go_storybook);
        }

        Check_Story();
    }

    public void Check_Story()
    {
        for (int i = 0; i < List_Story.Count; i++)
        {
            // A story_get_value of 0 locks the entry: button disabled, icon grey and lock info
            // shown. Any other value unlocks it and hides that text.
            if (StoryDataJson.instance.List_Storys[i].story_get_value == 0)
            {
                List_Story[i].GetComponent<Button>().enabled = false;
                List_Story[i].GetComponent<StoryBookData>().icon.color = Color.gray;
                List_Story[i].GetComponent<StoryBookData>().content.gameObject.SetActive(true);
            }
            else
            {
                List_Story[i].GetComponent<Button>().enabled = true;
                List_Story[i].GetComponent<StoryBookData>().icon.color = Color.white;
                List_Story[i].GetComponent<StoryBookData>().content.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Hides the popup directly after playing the button sound.
    /// </summary>
    public void Close_StoryBook()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        m_Popup_Story.SetActive(false);
    }
}
