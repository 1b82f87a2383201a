/*
 * Positions a reward icon to the left of its value text, moving it further left as the text gets
 * longer. Each public method reads the text's current length, picks a fixed x offset from a switch
 * and sets y to zero, so call it after the text is set; both write the same icon, so the last call
 * wins.
 */
using UnityEngine;
using UnityEngine.UI;

public class PostRewardData : MonoBehaviour
{
    public Image t_reward_icon;
    public Text t_reward_value;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// With a decimal point, lengths 4 to 6 give -65, -75 and -85; without one, up to 2 characters
    /// give -50 and 3 to 5 give -60, -65 and -75. Other lengths leave the icon unmoved, so "12.5"
    /// gives -65 but "1.5" changes nothing.
    /// </summary>
    public void LengthToIcon()
    {
        // 取得數字的位數(Length)，並使用Switch來判斷要進行的動作
        int length = t_reward_value.text.Length;

        if (t_reward_value.text.Contains("."))
        {
            switch (length)
            {
                case 4:
                    t_reward_icon.transform.localPosition = new Vector2(-65, 0);
                    break;
                case 5:
                    t_reward_icon.transform.localPosition = new Vector2(-75, 0);
                    break;
                case 6:
                    t_reward_icon.transform.localPosition = new Vector2(-85, 0);
                    break;
            }
        }
        else
        {
            switch (length)
            {
                case 0:
                case 1:
                case 2:
                    t_reward_icon.transform.localPosition = new Vector2(-50, 0);
                    break;
                case 3:
                    t_reward_icon.transform.localPosition = new Vector2(-60, 0);
                    break;
                case 4:
                    t_reward_icon.transform.localPosition = new Vector2(-65, 0);
                    break;
                case 5:
                    t_reward_icon.transform.localPosition = new Vector2(-75, 0);
                    break;
            }
        }
    }

    /// <summary>
    /// Ignores decimal points: up to 2 characters give -65, 3 gives -70, then each character from 4
    /// to 8 moves the icon 10 further left (-75 to -115); longer text leaves it unmoved.
    /// </summary>
    public void LengthToIcon_Costume()
    {
        // 取得數字的位數(Length)，並使用Switch來判斷要進行的動作
        int length = t_reward_value.text.Length;
        switch (length)
        {
            case 0:
            case 1:
            case 2:
                t_reward_icon.transform.localPosition = new Vector2(-65, 0);
                break;
            case 3:
                t_reward_icon.transform.localPosition = new Vector2(-70, 0);
                break;
            case 4:
                t_reward_icon.transform.localPosition = new Vector2(-75, 0);
                break;
            case 5:
                t_reward_icon.transform.localPosition = new Vector2(-85, 0);
                break;
            case 6:
                t_reward_icon.transform.localPosition = new Vector2(-95, 0);
                break;
            case 7:
                t_reward_icon.transform.localPosition = new Vector2(-105, 0);
                break;
            case 8:
                t_reward_icon.transform.localPosition = new Vector2(-115, 0);
                break;
        }
    }
}
