/*
 * Drives a UI Image fill from the HP of the first monster in MapMonsterManager.curMonsterList.
 * Each frame, that HP is mapped from 0..MaxValue to a 0..1 target, and the displayed fill eases
 * toward it.
 */
using UnityEngine;
using UnityEngine.UI;
public class MonsterHpBar : MonoBehaviour
{
    [SerializeField] private float fillAmount;
    [SerializeField] private Image hpBar;
    private double lerpHp;

    public double MaxValue { get; set; }

    public float Value
    {
        set
        {
            fillAmount = Map(value, 0, (float)MaxValue, 0, 1);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        UpdateBar();
    }

    private void UpdateBar()
    {
        Value = (float)MapMonsterManager.instance.curMonsterList[0].GetComponent<MonsterStatus>().m_Hp;

        if (fillAmount != hpBar.fillAmount)
        {
            // With t = deltaTime * 5, each frame closes about 5*dt of the remaining gap. At 60 fps
            // that is roughly 8%, so the bar drains smoothly rather than jumping.
            hpBar.fillAmount = Mathf.Lerp(hpBar.fillAmount, fillAmount, Time.deltaTime * 5f);
        }
    }

    /// <summary>
    /// This is a linear remap. With inMin 0 and outMin 0, an HP of 250 out of a MaxValue of 1000
    /// gives 0.25. MaxValue has to be set to a nonzero value before the bar updates.
    /// </summary>
    private float Map(float value, float inMin, float inMax, float outMin, float outMax)
    {
        return (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;
    }
}
