/*
 * Shows a confirm popup, either plain or with a reward line of icon and amount, and closes it
 * through ExitManager. The reward variant picks the sprite, icon size and number format by type.
 * LengthToIcon then shifts the icon left according to the text length so the icon and the amount
 * stay side by side.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Popup_Confirm : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake to run; any later copy destroys its own GameObject, so this field
    /// keeps pointing at the first one.
    /// </summary>
    public static UI_Popup_Confirm instance;

    public GameObject m_Popup_Confirm;

    [Header("Ads Reward")]
    public Text m_Popup_Confirm_Value;
    public GameObject m_Popup_Confirm_Value_Icon;
    public Sprite[] reward_Icons;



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

    // Confirm Popup Open
    public void _Open_Confirm()
    {
        m_Popup_Confirm.SetActive(true);
        ExitManager.instance.InsertPopup(m_Popup_Confirm);
    }

    // Confirm Popup Open to Reward
    public void _Open_Confirm_to_Reward(int type, double reward)
    {
        // Type 0 shows the amount as a plain whole number, and types 1 and 2 pass it through
        // Value.ValueChange.ConvertValue. Any other type leaves the sprite, size and text as the
        // last call set them, and the popup still opens.
        switch (type)
        {
            case 0:
                m_Popup_Confirm_Value_Icon.GetComponent<Image>().sprite = reward_Icons[0];
                m_Popup_Confirm_Value_Icon.GetComponent<RectTransform>().sizeDelta = new Vector2(58f, 58f);
                m_Popup_Confirm_Value.text = reward.ToString("F0");
                break;
            case 1:
                m_Popup_Confirm_Value_Icon.GetComponent<Image>().sprite = reward_Icons[1];
                m_Popup_Confirm_Value_Icon.GetComponent<RectTransform>().sizeDelta = new Vector2(58f, 58f);
                m_Popup_Confirm_Value.text = Value.ValueChange.ConvertValue(reward.ToString("F0"));
                break;
            case 2:
                m_Popup_Confirm_Value_Icon.GetComponent<Image>().sprite = reward_Icons[2];
                m_Popup_Confirm_Value_Icon.GetComponent<RectTransform>().sizeDelta = new Vector2(54f, 52.5f);
                m_Popup_Confirm_Value.text = Value.ValueChange.ConvertValue(reward.ToString("F0"));
                break;
        }
        // Must follow the text assignment, since the icon position is taken from the new text
        // length.
        LengthToIcon();
        m_Popup_Confirm.SetActive(true);
        ExitManager.instance.InsertPopup(m_Popup_Confirm);
    }

    // Confirm Popup Close
    public void _Close_Confirm()
    {
        ExitManager.instance.ClosePopup();
    }

    // Count Length to Icon (Confirm Popup)
    void LengthToIcon()
    {
        // Lengths 1 to 6 map to x offsets from -55 to -95. For example, type 0 with reward 1500
        // gives "1500", which is length 4, so x is -80. Any other length leaves the icon where it
        // was.
        switch (m_Popup_Confirm_Value.text.Length)
        {
            case 1:
                m_Popup_Confirm_Value_Icon.transform.localPosition = new Vector2(-55f, 0);
                break;
            case 2:
                m_Popup_Confirm_Value_Icon.transform.localPosition = new Vector2(-60f, 0);
                break;
            case 3:
                m_Popup_Confirm_Value_Icon.transform.localPosition = new Vector2(-70f, 0);
                break;
            case 4:
                m_Popup_Confirm_Value_Icon.transform.localPosition = new Vector2(-80f, 0);
                break;
            case 5:
                m_Popup_Confirm_Value_Icon.transform.localPosition = new Vector2(-85f, 0);
                break;
            case 6:
                m_Popup_Confirm_Value_Icon.transform.localPosition = new Vector2(-95f, 0);
                break;
        }
    }
}
