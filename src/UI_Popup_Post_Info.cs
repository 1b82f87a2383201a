/*
 * Shows the detail of one mailbox post, with title, content and up to seven reward slots, and
 * claims it through TheBackend_Post. Initailze_Post_Info stores the post index and fills a fixed
 * pool of reward objects, and Get_Post_Reward later uses that index, so the two must run in that
 * order. Reward slots are taken from m_rewards by activation state, and the number left active
 * sets the panel height and position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_Popup_Post_Info : MonoBehaviour
{
    public static UI_Popup_Post_Info instance;

    public GameObject m_Popup_Post_info;

    public GameObject m_Popup_Post_Get_reward;
    public GameObject m_Popup_Post_Get_reward_panel;
    public Text t_title;
    public Text t_content;
    public Sprite[] s_reward_icon;
    
    public List<GameObject> m_rewards;

    /// <summary>
    /// Set by Initailze_Post_Info and sent to ReceiveAdminPost when the reward is claimed.
    /// </summary>
    private int post_index;
    private string post_item;
    private int post_count;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Close Popup for Click
    public void Close_Popup()
    {
        ExitManager.instance.ClosePopup();
    }

    public void Initailze_Post_Info(int index, string title, string content, string item_01, int item_01_count, string item_02, double item_02_count, string item_03, double item_03_count, string item_04, double item_04_count, string item_05, int item_05_count, string item_06, int item_06_count, string item_07, double item_07_count)
    {
        post_index = index;
        t_title.text = title;
        t_content.text = content;

        // All slots are hidden first so the pool starts empty for this post.
        for (int i = 0; i < m_rewards.Count; i++)
        {
            m_rewards[i].SetActive(false);
        }

        // A slot stays inactive when its count is not above zero, and GetPooled_PostReward then
        // hands the same object to the next reward, which overwrites it. Shown rewards therefore
        // fill the pool in order with no gaps.
        GameObject reward_01 = GetPooled_PostReward();
        if (item_01_count > 0)
        {
            reward_01.SetActive(true);
        }
        reward_01.GetComponent<PostRewardData>().t_reward_icon.sprite = s_reward_icon[0];
        // The first reward shows its int count as a whole number in red; the next three go through
        // ConvertValue and are black.
        reward_01.GetComponent<PostRewardData>().t_reward_value.text = item_01_count.ToString("F0");
        reward_01.GetComponent<PostRewardData>().t_reward_value.color = new Color32(215, 35, 35, 255);
        reward_01.GetComponent<PostRewardData>().LengthToIcon();

        GameObject reward_02 = GetPooled_PostReward();
        if (item_02_count > 0)
        {
            reward_02.SetActive(true);
        }
        reward_02.GetComponent<PostRewardData>().t_reward_icon.sprite = s_reward_icon[1];
        reward_02.GetComponent<PostRewardData>().t_reward_value.text = Value.ValueChange.ConvertValue(item_02_count.ToString("F0"));
        reward_02.GetComponent<PostRewardData>().t_reward_value.color = Color.black;
        reward_02.GetComponent<PostRewardData>().LengthToIcon();

        GameObject reward_03 = GetPooled_PostReward();
        if (item_03_count > 0)
        {
            reward_03.SetActive(true);
        }
        reward_03.GetComponent<PostRewardData>().t_reward_icon.sprite = s_reward_icon[2];
        reward_03.GetComponent<PostRewardData>().t_reward_value.text = Value.ValueChange.ConvertValue(item_03_count.ToString("F0"));
        reward_03.GetComponent<PostRewardData>().t_reward_value.color = Color.black;
        reward_03.GetComponent<PostRewardData>().LengthToIcon();

        GameObject reward_04 = GetPooled_PostReward();
        if (item_04_count > 0)
        {
            reward_04.SetActive(true);
        }
        reward_04.GetComponent<PostRewardData>().t_reward_icon.sprite = s_reward_icon[3];
        reward_04.GetComponent<PostRewardData>().t_reward_value.text = Value.ValueChange.ConvertValue(item_04_count.ToString("F0"));
        reward_04.GetComponent<PostRewardData>().t_reward_value.color = Color.black;
        reward_04.GetComponent<PostRewardData>().LengthToIcon();

        GameObject reward_05 = GetPooled_PostReward();
        if (item_05_count > 0)
        {
            reward_05.SetActive(true);
        }
        reward_05.GetComponent<PostRewardData>().t_reward_icon.sprite = s_reward_icon[4];
        // Unlike rewards 2 to 4, this int count is shown as a plain whole number.
        reward_05.GetComponent<PostRewardData>().t_reward_value.text = item_05_count.ToString("F0");
        reward_05.GetComponent<PostRewardData>().t_reward_value.color = Color.black;
        reward_05.GetComponent<PostRewardData>().LengthToIcon();

        GameObject reward_06 = GetPooled_PostReward();
        if (item_06_count > 0)
        {
            reward_06.SetActive(true);
        }
        reward_06.GetComponent<PostRewardData>().t_reward_icon.sprite = s_reward_icon[5];
        // The count here is a costume id shown as a name; Get_Costume_Name gives null for ids
        // outside 12000 to 12004.
        reward_06.GetComponent<PostRewardData>().t_reward_value.text = Get_Costume_Name(item_06_count);
        reward_06.GetComponent<PostRewardData>().t_reward_value.color = Color.black;
        reward_06.GetComponent<PostRewardData>().LengthToIcon_Costume();

        GameObject reward_07 = GetPooled_PostReward();
        if (item_07_count > 0)
        {
            reward_07.SetActive(true);
        }
        reward_07.GetComponent<PostRewardData>().t_reward_icon.sprite = s_reward_icon[6];
        // Shows a fixed two-line label at font size 25 instead of an amount.
        reward_07.GetComponent<PostRewardData>().t_reward_value.text = "3배 버프\n세트";
        reward_07.GetComponent<PostRewardData>().t_reward_value.fontSize = 25;
        reward_07.GetComponent<PostRewardData>().t_reward_value.color = Color.black;
        reward_07.GetComponent<PostRewardData>().LengthToIcon_Costume();

        int active_count = 0;
        for (int i = 0; i < m_rewards.Count; i++)
        {
            if (m_rewards[i].activeInHierarchy)
            {
                active_count++;
            }
        }
        // Up to 4 visible rewards use a panel 200 high at y 0, 5 or 6 use 280 at y -37, and 7 use
        // 360 at y -77. For example, 5 rewards give 560 by 280. DOMoveY is called with zero
        // duration.
        if (active_count > 4 && active_count <= 6)
        {
            m_Popup_Post_Get_reward_panel.GetComponent<RectTransform>().sizeDelta = new Vector2(560f, 280f);
            m_Popup_Post_Get_reward_panel.transform.DOMoveY(-37f, 0f);
        }
        else if (active_count > 6)
        {
            m_Popup_Post_Get_reward_panel.GetComponent<RectTransform>().sizeDelta = new Vector2(560f, 360f);
            m_Popup_Post_Get_reward_panel.transform.DOMoveY(-77f, 0f);
        }
        else
        {
            m_Popup_Post_Get_reward_panel.GetComponent<RectTransform>().sizeDelta = new Vector2(560f, 200f);
            m_Popup_Post_Get_reward_panel.transform.DOMoveY(0f, 0f);
        }
    }

    public void Get_Post_Reward()
    {
        MainSoundManager.instance._UI_Btn_Sound();

        // Claims the post stored by the last Initailze_Post_Info call, opens the result popup
        // through ExitManager, then requests the post list again.
        TheBackend_Post.instance.ReceiveAdminPost(post_index);
        m_Popup_Post_Get_reward.SetActive(true);
        ExitManager.instance.InsertPopup(m_Popup_Post_Get_reward);

        TheBackend_Post.instance.Get_PostList();
    }

    public void Get_Post_Reward_Complete()
    {
        ExitManager.instance.ClosePopup();
    }

    // Pooling Post Reward
    GameObject GetPooled_PostReward()
    {
        // Returns the first inactive object in m_rewards, or null when all of them are active.
        for (int i = 0; i < m_rewards.Count; i++)
        {
            if (!m_rewards[i].activeInHierarchy)
            {
                return m_rewards[i];
            }
        }
        return null;
    }

    string Get_Costume_Name(int index)
    {
        // Ids 12000 to 12004 all give the same fixed name; any other id returns the initial null.
        string reward_costume_name = null;
        switch (index)
        {
            case 12000:
                return reward_costume_name = "박스 세트";
            case 12001:
                return reward_costume_name = "박스 세트";
            case 12002:
                return reward_costume_name = "박스 세트";
            case 12003:
                return reward_costume_name = "박스 세트";
            case 12004:
                return reward_costume_name = "박스 세트";
        }
        return reward_costume_name;
    }
}
