/*
 * Drives a health bar image from the hp held in DaengDaengScript.instance. Every frame it maps
 * m_dogsHp from 0..MaxValue onto a 0..1 target, eases the image fill toward that target and tweens
 * the bar colour by threshold. The first instance is kept in the static field, and any later copy
 * destroys its own object in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DaengHpBar : MonoBehaviour {

    #region singleton
    public static DaengHpBar instance;

    [SerializeField]
    public float fillAmount;
    double lerpHp = 0;
    [SerializeField]
    Image hpBar;

    public double MaxValue { get; set; }
    public float Value
    {
        set
        {
            // Stores only the mapped target, not the drawn fill: with MaxValue 1, an hp of 0.3
            // becomes 0.3.
            fillAmount = Map(value, 0, (float)MaxValue, 0, 1);

        }
    }
    public GameObject warning;

   
    #endregion singleton
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(gameObject);
        }
    }
    // Use this for initialization
    void Start () {
        MaxValue = 1;
	}

	// Update is called once per frame
	void Update()
    {
        UpdateBar();
    }   

    void UpdateBar()
    {
        Value = (float)DaengDaengScript.instance.m_dogsHp;
        if (fillAmount != hpBar.fillAmount)
        {
            // Closes about 5×deltaTime of the remaining gap each frame, so the drawn fill trails
            // the target smoothly.
            hpBar.fillAmount = Mathf.Lerp(hpBar.fillAmount, fillAmount, Time.deltaTime * 5);            
        }
        if (fillAmount < 0.2f)
        {
            // 색깔 Red
            hpBar.DOColor(new Color32(255, 50, 50, 255), 0.5f);

        }
        else if (fillAmount >= 0.2f && fillAmount < 0.5f)
        {
            //색깔 Yellow
            hpBar.DOColor(new Color32(255, 200, 0, 255), 0.5f);
        }
        else if (fillAmount >= 0.5)
        {
            //색깔 Green
            hpBar.DOColor(new Color32(90, 255, 90, 255), 0.5f);
        }
    }

    float Map(float value, float inMin, float inMax, float outMin, float outMax)
    {
        return (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;
    }
}
