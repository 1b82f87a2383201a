/*
 * Each frame reads TotalDmg from the Dungeon_Dogs_Battle on m_Dogs, maps it to a 0–1 fill against
 * MaxValue, and eases the Image fill toward it at five times the frame delta, so the bar shows
 * that damage as a share of MaxValue.
 */
using UnityEngine;
using UnityEngine.UI;


public class Dungeon_Dps_Bar : MonoBehaviour
{
    [SerializeField]
    private float fillAmount;
    [SerializeField]
    private Image dpsBar;


    private double lerpHp;

    public double MaxValue { get; set; }

    public GameObject m_Dogs;

    #region Hp Bar
    public float Value
    {

        set
        {

            // A TotalDmg above MaxValue maps past 1.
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

    private void UpdateBar()
    {

        Value = (float)m_Dogs.GetComponent<Dungeon_Dogs_Battle>().TotalDmg;



        if (fillAmount != dpsBar.fillAmount)
            dpsBar.fillAmount = Mathf.Lerp(dpsBar.fillAmount, fillAmount, Time.deltaTime * 5);
    }

    private float Map(float value, float inMin, float inMax, float outMin, float outMax)
    {

        return (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;

    }


    #endregion

}
