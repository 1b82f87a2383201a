/*
 * Calculates what it costs to raise a dog's transcendence level and shows that cost, abbreviated,
 * in a text label. It then moves the price icon to sit left of the text, and swaps the button
 * sprite depending on whether the Soulstone balance covers the cost. Init_Data must run first:
 * Check_LevelUpAble compares against the price it stores, and LengthToIcon measures the label it
 * writes.
 */
using Value;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;




public class Info_Transcendence_Data : MonoBehaviour
{
    /// <summary>
    /// Second input to the cost formula, alongside the dog's current transcendence level.
    /// </summary>
    public int m_sLv;
    public Text t_Price;
    public Image price_icon;
    public double price;
    public Image btn_Image;
    public Sprite[] btn_sprite;



    public void Init_Data(int dogIndex)
    {
        // dogIndex must be a valid position in dogDataList, or this line throws before anything is
        // shown.
        price = ValueCalculation.CalculationGold_Transcendence_LevelUp(DogDataJson.instance.dogDataList[dogIndex].ch_transcendence_level, m_sLv);
        // "F0" rounds to a whole number with no group separators before ConvertValue shortens it,
        // so 1234.6 is passed in as "1235".
        t_Price.text = ValueChange.ConvertValue(price.ToString("F0"));

        LengthToIcon();
    }

    public void Check_LevelUpAble()
    {
        // Uses the price from the last Init_Data call; before any call price is 0, so any balance
        // counts as enough.
        if (UserDataScript.instance.Soulstone >= price)
        {
            // btn_sprite needs at least two entries: index 0 when affordable, index 1 when not.
            btn_Image.sprite = btn_sprite[0];
        }
        else
        {
            btn_Image.sprite = btn_sprite[1];
        }
    }



    public void LengthToIcon()
    {
        // Counts every character of the displayed text, including a dot.
        int priceLength = t_Price.text.Length;
        string checkDot = t_Price.text;

        if (checkDot.Contains("."))
        {
            // Longer text pushes the icon further left, e.g. "12.5" (4 characters) puts it at x =
            // -50; lengths outside 4–6 leave it where it was.
            switch (priceLength)
            {
                case 4: price_icon.transform.localPosition = new Vector2(-50f, 0f); break;
                case 5: price_icon.transform.localPosition = new Vector2(-55f, 0f); break;
                case 6: price_icon.transform.localPosition = new Vector2(-65f, 0f); break;

            }
        }
        else
        {
            // Without a dot, "999" (3 characters) gives x = -45; lengths outside 1–3 leave the
            // icon unmoved.
            switch (priceLength)
            {
                case 1: price_icon.transform.localPosition = new Vector2(-35f, 0f); break;
                case 2: price_icon.transform.localPosition = new Vector2(-40f, 0f); break;
                case 3: price_icon.transform.localPosition = new Vector2(-45f, 0f); break;
            }
        }
    }
}
