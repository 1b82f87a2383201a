using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HP bar for one monster that eases toward the monster's current HP share every frame.
/// </summary>
public class Dungeon_Monster_Individual_HpBar : MonoBehaviour
{
    
    [SerializeField] private float fillAmount;

    [SerializeField] private Image hpBar;

    public GameObject m_Monster;

    private double lerpHp;

    // 최대 수치
    public double MaxValue { get; set; }

    // 수치 조정
    public float Value
    {
        set
        {
            
            // MaxValue must be set above 0 before use; at 0 the division gives infinity or NaN.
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

        //현재 체력값으로 선형보간하여 이미지가 잘려지는 모습을 보임(구현할때는 딜레이가 들어감)
        Value = (float)m_Monster.GetComponent<Dungeon_Monster_Status>().m_curHP;

        if (fillAmount != hpBar.fillAmount)
        {

            // Moves 5 × deltaTime of the remaining gap each frame, so the bar shrinks smoothly
            // instead of jumping.
            hpBar.fillAmount = Mathf.Lerp(hpBar.fillAmount, fillAmount, Time.deltaTime * 5f); //체력이 서서히 줄어듬

        }

    }

    // 매핑
    private float Map(float value, float inMin, float inMax, float outMin, float outMax)
    {

        // Linear remap; for example, 250 HP with a max of 1000 maps to 0.25.
        return (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;

    }

}
