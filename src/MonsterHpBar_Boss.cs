/*
 * Shows the boss's HP on a UI Image fill. Each frame, MapMonsterManager.m_Boss's m_Hp is mapped
 * from 0..MaxValue to a 0..1 target, and the visible fill eases toward it.
 */
using UnityEngine;
using UnityEngine.UI;
public class MonsterHpBar_Boss : MonoBehaviour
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
        // When MonsterStatus.Condition_StatusDown_Boss lowers the boss's max HP, it also updates
        // MaxValue, so the ratio keeps the shrunken maximum.
        Value = (float)MapMonsterManager.instance.m_Boss.GetComponent<MonsterStatus>().m_Hp;

        if (fillAmount != hpBar.fillAmount)
        {
            hpBar.fillAmount = Mathf.Lerp(hpBar.fillAmount, fillAmount, Time.deltaTime * 5f);
        }
    }

    private float Map(float value, float inMin, float inMax, float outMin, float outMax)
    {
        // With inMin 0, an HP of 3000 out of a MaxValue of 12000 maps to 0.25, which is a
        // quarter-filled bar.
        return (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;
    }
}
