/*
 * Each frame reads curHp from the Dungeon_Dogs_Status on m_Dogs, maps it to a 0–1 fill against
 * MaxValue, and eases the Image's fill toward that target.
 */
using UnityEngine;
using UnityEngine.UI;


public class Dungeon_Dogs_Individual_HpBar : MonoBehaviour
{
    [SerializeField] private float fillAmount;
    [SerializeField] private Image hpBar;

    private double lerpHp;

    public double MaxValue { get; set; }

    public GameObject m_Dogs;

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

    private void UpdateBar()
    {

        Value = (float)m_Dogs.GetComponent<Dungeon_Dogs_Status>().curHp;



        if (fillAmount != hpBar.fillAmount)
            hpBar.fillAmount = Mathf.Lerp(hpBar.fillAmount, fillAmount, Time.deltaTime * 5);
    }

    /// <summary>
    /// Linear remap: curHp 50 with MaxValue 200 gives (50 - 0) * (1 - 0) / (200 - 0) + 0 = 0.25.
    /// </summary>
    private float Map(float value, float inMin, float inMax, float outMin, float outMax)
    {

        return (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;

    }


    #endregion

}
