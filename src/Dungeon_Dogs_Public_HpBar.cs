/*
 * Shows the party's combined health: each frame it sums the current hp of the four dogs held by
 * Dungeon_Dogs, maps the total to a 0–1 fill against MaxValue, and eases the Image toward it.
 */
using UnityEngine;
using UnityEngine.UI;


public class Dungeon_Dogs_Public_HpBar : MonoBehaviour
{
    [SerializeField]
    private float fillAmount;
    [SerializeField]
    private Image hpBar;

    [SerializeField]
    private Text hpText;

    private double lerpHp;

    public double MaxValue { get; set; }

    #region Hp Bar
    public float Value
    {

        set
        {

            fillAmount = Map(value, 0, (float)MaxValue, 0, 1);

        }

    }
    #endregion

    #region Update


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        UpdateBar();


    }




    #endregion

    #region Function
    private float CurHp() {

        // Reads indices 0 to 3 directly, so the dogs list must hold at least four entries, each
        // with a Dungeon_Dogs_Status, or this throws.
        float totalCurHp = (float)Dungeon_Dogs.instance.dogs[0].GetComponent<Dungeon_Dogs_Status>().curHp + (float)Dungeon_Dogs.instance.dogs[1].GetComponent<Dungeon_Dogs_Status>().curHp
            + (float)Dungeon_Dogs.instance.dogs[2].GetComponent<Dungeon_Dogs_Status>().curHp + (float)Dungeon_Dogs.instance.dogs[3].GetComponent<Dungeon_Dogs_Status>().curHp;

        return totalCurHp;
    }

    private void UpdateBar()
    {
        Value = CurHp();
        



        // A factor of deltaTime * 5 closes about 8 percent of the remaining gap per frame at 60
        // fps, so the bar glides toward the target.
        if (fillAmount != hpBar.fillAmount)
            hpBar.fillAmount = Mathf.Lerp(hpBar.fillAmount, fillAmount, Time.deltaTime * 5);
    }

    private float Map(float value, float inMin, float inMax, float outMin, float outMax)
    {

        return (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;

    }


    #endregion

}
