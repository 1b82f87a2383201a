/*
 * Holds the parts of the costume panel's upgrade button and moves the price icon left as the price
 * text gets longer.
 */
using UnityEngine;
using UnityEngine.UI;
using CostumeStats;

public class UI_Costume_UpgradeButton : MonoBehaviour
{
    public GameObject NonUpgrade_Btn;
    public GameObject Upgrade_Btn;
    public Text Upgrade_Value;
    public Text Upgrade_Price;
    public Image Upgrade_Price_Icon;
    public double m_Price;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void TextLengthToIcon()
    {
        int count = Upgrade_Price.text.Length;
        string str = Upgrade_Price.text;
        // Lengths 2 and 3 put the icon at x -40 and -55, and lengths 5 and 6 both put it at -65.
        // Lengths of 1, 4 or more than 6 leave the icon where it is.
        switch(count){
            case 2:
            Upgrade_Price_Icon.transform.localPosition = new Vector2(-40f, 0f);
            break;
            case 3:
            Upgrade_Price_Icon.transform.localPosition = new Vector2(-55f, 0f);
            break; 
            case 5:
            Upgrade_Price_Icon.transform.localPosition = new Vector2(-65f, 0f);
            break;
            case 6:
            Upgrade_Price_Icon.transform.localPosition = new Vector2(-65f, 0f);
            break;
        }
    }
}
