/*
 * Fills a guide popup's text fields from one of seven GuideTextJson arrays picked by id. It also
 * offers handlers to move its scroll object to a fixed local position and to close the popup
 * through ExitManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Popup_GuideData : MonoBehaviour
{
    /// <summary>
    /// Holds the last id passed to Initialize_Text, including ids that match no case.
    /// </summary>
    int page = 0;
    public List<Text> content;

    public GameObject scroll;

    void Start()
    {
    }

    /// <summary>
    /// Ids 0 to 6 select Guide_Text_01 to Guide_Text_07, and each content[i] takes entry i of that
    /// array. The chosen array therefore needs at least content.Count entries: for example, five
    /// text fields read entries 0 to 4. Any other id changes no text.
    /// </summary>
    public void Initialize_Text(int id)
    {
        page = id;

        switch (id)
        {
            case 0:
                for (int i = 0; i < content.Count; i++)
                {
                    content[i].text = GuideTextJson.instance.Guide_Text_01[i];
                }

                break;
            case 1:
                for (int i = 0; i < content.Count; i++)
                {
                    content[i].text = GuideTextJson.instance.Guide_Text_02[i];
                }

                break;
            case 2:
                for (int i = 0; i < content.Count; i++)
                {
                    content[i].text = GuideTextJson.instance.Guide_Text_03[i];
                }

                break;
            case 3:
                for (int i = 0; i < content.Count; i++)
                {
                    content[i].text = GuideTextJson.instance.Guide_Text_04[i];
                }

                break;
            case 4:
                for (int i = 0; i < content.Count; i++)
                {
                    content[i].text = GuideTextJson.instance.Guide_Text_05[i];
                }

                break;
            case 5:
                for (int i = 0; i < content.Count; i++)
                {
                    content[i].text = GuideTextJson.instance.Guide_Text_06[i];
                }

                break;
            case 6:
                for (int i = 0; i < content.Count; i++)
                {
                    content[i].text = GuideTextJson.instance.Guide_Text_07[i];
                }

                break;
        }
    }

    public void Scroll_Set()
    {
        // With no scroll object assigned the method does nothing; otherwise it places the object
        // at local position (0, -5000).
        if (scroll != null)
        {
            scroll.transform.localPosition = new Vector2(0f, -5000f);
        }
        else
        {
            return;
        }
    }

    public void Close_GuideTap()
    {
        ExitManager.instance.ClosePopup();
    }
}
