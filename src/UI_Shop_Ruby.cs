/*
 * Ruby pack row. It shows the base and bonus amounts, hides the bonus badge when the bonus is 0,
 * shrinks fonts for long numbers and prefixes the price. A click forwards the index to Buy_Check
 * without a balance check.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Shop_Ruby : MonoBehaviour
{
    public ShopData Data_Ruby;

    public Image Ruby_Icon;

    #region TestField

    [Header("TextField")]
    public Text Ruby_Value;
    public GameObject m_Ruby_Value_Bonus;
    public Text Ruby_Value_Bonus;
    public Text Ruby_Price;

    private string Ruby_Price_Form;

    #endregion

    // Start is called before the first frame update
    void Start()
    {

    }

    public void Init_Data()
    {
        //데이터 초기화
        Ruby_Value.text = Data_Ruby.shop_get_ruby.ToString();
        Ruby_Value_Bonus.text = Data_Ruby.shop_get_ruby_bonus.ToString();

        // Compares the formatted text, so a bonus of 0 hides the badge; nothing here shows it
        // again, so it stays hidden if the row is refilled.
        if(Ruby_Value_Bonus.text == "0")
        {
            m_Ruby_Value_Bonus.SetActive(false);
        }

        // Five characters (e.g. 12000) get size 27 and six get 23; other lengths keep the prefab
        // size.
        if (Ruby_Value.text.Length == 5)
        {
            Ruby_Value.GetComponent<Text>().fontSize = 27;
        }
        else if (Ruby_Value.text.Length == 6)
        {
            Ruby_Value.GetComponent<Text>().fontSize = 23;
        }

        Ruby_Price_Form = Ruby_Price.text;
        Ruby_Price.text = Ruby_Price_Form + string.Format("{0:N0}", Data_Ruby.shop_price);

        // The length includes the prefix and separators, so with a one-character prefix, 33000
        // becomes 7 characters and shrinks.
        if (Ruby_Price.text.Length > 6)
            Ruby_Price.GetComponent<Text>().fontSize = 27; 

    }

    public void _Buy_Ruby()
    {
        MainSoundManager.instance._UI_Btn_Sound();

        UI_ShopList.instance.Buy_Check(Data_Ruby.index);
    }

}
