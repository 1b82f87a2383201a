/*
 * Runs three timed multipliers, speed, attack and gold, whose remaining seconds sit in Buffs_Time
 * slots 0, 1 and 2 and whose rates sit in m_buffSpeed, m_buffAtk and m_buffGold. Initialize_Buff
 * restores saved rates and times through Buy_Buff, then lets Update count each timer down every
 * frame. Update mirrors each timer into UserDataJson and drops a buff to rate 1 when its timer
 * reaches zero. Buy_Buff and Buy_All_Buff start or extend timers, refresh the icon and texts and
 * save at once, and SaveTime also saves every 60 s. The battle code reads the rates through the
 * static instance, dividing attack waits by the speed rate and multiplying damage by the attack
 * rate.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Value;

public class BuffSystem : MonoBehaviour
{
    public static BuffSystem instance;

    public GameObject[] Buffs;
    /// <summary>
    /// Remaining seconds per buff: slot 0 is speed, 1 is attack, 2 is gold. The array is created in
    /// Start, so Buy_Buff, Buy_All_Buff and Initialize_Buff must run after Start because they index
    /// it.
    /// </summary>
    public float[] Buffs_Time;
    
    [Header("Buff_Speed")]
    public Image buff_Icon_Speed;
    public Sprite[] buff_Sprite_Speed;
    public Text buff_Speed_Rate_Text;
    public Text buff_Speed_Time_Text;
    /// <summary>
    /// Speed rate in use. Buy_Buff sets it to the bought rate, and Update sets it to 1 when the
    /// timer ends; attack and gold follow the same rule.
    /// </summary>
    public int m_buffSpeed;
    [Header("Buff_Atk")]
    public Image buff_Icon_Atk;
    public Sprite[] buff_Sprite_Atk;
    public Text buff_Atk_Rate_Text;
    public Text buff_Atk_Time_Text;
    public int m_buffAtk;
    [Header("Buff_Gold")]
    public Image buff_Icon_Gold;
    public Sprite[] buff_Sprite_Gold;
    public Text buff_Gold_Rate_Text;
    public Text buff_Gold_Time_Text;
    public int m_buffGold;
    [Header("Buff Popup")]
    public Transform popup_panel;
    public GameObject prefab_Popup_Buff;
    public GameObject m_Popup_Buff;
    public GameObject prefab_Popup_Buff_Confirm;
    public GameObject m_Popup_Buff_Confirm;

    /// <summary>
    /// Keeps Update idle until Initialize_Buff has restored the saved timers.
    /// </summary>
    private bool buffStart;

    /// <summary>
    /// The first instance to wake becomes the singleton, and any later one destroys its own
    /// GameObject.
    /// </summary>
    private void Awake()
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
    

    void Start()
    {
        Buffs_Time = new float[3];
    }

    public void Initialize_Buff()
    {
        // Saved seconds are cast from float to int, so fractions are dropped: 12.7 s left is
        // restored as 12. Whether that time is added or replaces the current timer depends on
        // whether the current rate equals the saved one. Each of the three calls saves the user
        // JSON.
        Buy_Buff((int)eBuffType.eBuffType_Speed, UserDataJson.instance.userData.user_buff_speed_rate, (int)UserDataJson.instance.userData.user_buff_speed);
        Buy_Buff((int)eBuffType.eBuffType_Atk, UserDataJson.instance.userData.user_buff_atk_rate, (int)UserDataJson.instance.userData.user_buff_atk);
        Buy_Buff((int)eBuffType.eBuffType_Item, UserDataJson.instance.userData.user_buff_gold_rate, (int)UserDataJson.instance.userData.user_buff_gold);
        // Starts the autosave chain. SaveTime schedules itself again every time it runs.
        Invoke("SaveTime", 60f);
        buffStart = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (buffStart)
        {
            // A running timer loses the frame time, and the remainder goes into the save data so
            // the next save keeps it. The label shows whole seconds.
            if (Buffs_Time[0] > 0)
            {
                Buffs_Time[0] -= Time.deltaTime;
                UserDataJson.instance.userData.user_buff_speed = Buffs_Time[0];
                buff_Speed_Time_Text.text = $"{ValueChange.ConvertTimeString((int)Buffs_Time[0])}";
            }
            else if (Buffs_Time[0] <= 0)
            {
                // This branch runs on every frame while the buff is off. It clamps the timer to 0,
                // greys the icon and texts, and writes rate 1 to both the field and the save data.
                // The rate label shows a grey x2 while off.
                Buffs_Time[0] = 0;
                buff_Icon_Speed.sprite = buff_Sprite_Speed[0];
                buff_Speed_Time_Text.text = $"Off";
                buff_Speed_Time_Text.color = Color.gray;
                buff_Speed_Rate_Text.text = "x2";
                buff_Speed_Rate_Text.color = Color.gray;
                m_buffSpeed = 1;
                UserDataJson.instance.userData.user_buff_speed = Buffs_Time[0];
                UserDataJson.instance.userData.user_buff_speed_rate = m_buffSpeed;
            }

            // Same countdown and switch-off for attack in slot 1, and below for gold in slot 2.
            if (Buffs_Time[1] > 0)
            {
                Buffs_Time[1] -= Time.deltaTime;
                UserDataJson.instance.userData.user_buff_atk = Buffs_Time[1];
                buff_Atk_Time_Text.text = $"{ValueChange.ConvertTimeString((int)Buffs_Time[1])}";
            }
            else if (Buffs_Time[1] <= 0)
            {
                Buffs_Time[1] = 0;
                buff_Icon_Atk.sprite = buff_Sprite_Atk[0];
                buff_Atk_Time_Text.text = $"Off";
                buff_Atk_Time_Text.color = Color.gray;
                buff_Atk_Rate_Text.text = "x2";
                buff_Atk_Rate_Text.color = Color.gray;
                m_buffAtk = 1;
                UserDataJson.instance.userData.user_buff_atk = Buffs_Time[1];
                UserDataJson.instance.userData.user_buff_atk_rate = m_buffAtk;
            }

            if (Buffs_Time[2] > 0)
            {
                Buffs_Time[2] -= Time.deltaTime;
                UserDataJson.instance.userData.user_buff_gold = Buffs_Time[2];
                buff_Gold_Time_Text.text = $"{ValueChange.ConvertTimeString((int)Buffs_Time[2])}";
            }
            else if (Buffs_Time[2] <= 0)
            {
                Buffs_Time[2] = 0;
                buff_Icon_Gold.sprite = buff_Sprite_Gold[0];
                buff_Gold_Time_Text.text = $"Off";
                buff_Gold_Time_Text.color = Color.gray;
                buff_Gold_Rate_Text.text = "x2";
                buff_Gold_Rate_Text.color = Color.gray;
                m_buffGold = 1;
                UserDataJson.instance.userData.user_buff_gold = Buffs_Time[2];
                UserDataJson.instance.userData.user_buff_gold_rate = m_buffGold;
            }

            // Up arrow sets every timer to 1200 s, and Down arrow subtracts 1150 s from each. A
            // timer under 1150 s goes negative, and the next frame's off branch clamps it to 0 and
            // turns that buff off.
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                for (int i = 0; i < Buffs_Time.Length; i++)
                {
                    Buffs_Time[i] = 1200;
                }
            }

            if(Input.GetKeyDown(KeyCode.DownArrow))
            {
                for (int i = 0; i < Buffs_Time.Length; i++)
                {
                    Buffs_Time[i] -= 1150;
                }
            }
        }
    }

    /// <summary>
    /// Saves, then schedules itself again, so once started it repeats every 60 s.
    /// </summary>
    public void SaveTime()
    {
        UserDataJson.instance.SaveUserJson();
        Invoke("SaveTime", 60f);
    }

    /// <summary>
    /// Sets all three buffs to rate 3. A buff already at 3 has get_time added, and any other has
    /// its timer replaced. With speed at 3 and 100 s left, get_time 600 gives 700; at rate 2 with
    /// 100 s left it gives 600.
    /// </summary>
    public void Buy_All_Buff(int get_time)
    {
        for (int i = 0; i < Buffs_Time.Length; i++)
        {
            switch (i)
            {
                case 0:
                    if (m_buffSpeed == 3)
                    {
                        Buffs_Time[i] += get_time;
                    }
                    else
                    {
                        Buffs_Time[i] = get_time;
                    }
                    break;
                case 1:
                    if (m_buffAtk == 3)
                    {
                        Buffs_Time[i] += get_time;
                    }
                    else
                    {
                        Buffs_Time[i] = get_time;
                    }
                    break;
                case 2:
                    if (m_buffGold == 3)
                    {
                        Buffs_Time[i] += get_time;
                    }
                    else
                    {
                        Buffs_Time[i] = get_time;
                    }
                    break;
            }
        }

        // The rates are raised only after the loop, because the loop compares against the old
        // rates.
        m_buffSpeed = 3;
        buff_Speed_Rate_Text.text = "x" + m_buffSpeed.ToString();
        buff_Speed_Rate_Text.color = Color.white;
        buff_Speed_Time_Text.color = Color.white;
        buff_Icon_Speed.sprite = buff_Sprite_Speed[1];
        UserDataJson.instance.userData.user_buff_speed = Buffs_Time[0];
        UserDataJson.instance.userData.user_buff_speed_rate = m_buffSpeed;

        m_buffAtk = 3;
        buff_Atk_Rate_Text.text = "x" + m_buffAtk.ToString();
        buff_Atk_Rate_Text.color = Color.white;
        buff_Atk_Time_Text.color = Color.white;
        buff_Icon_Atk.sprite = buff_Sprite_Atk[1];
        UserDataJson.instance.userData.user_buff_atk = Buffs_Time[1];
        UserDataJson.instance.userData.user_buff_atk_rate = m_buffAtk;

        m_buffGold = 3;
        buff_Gold_Rate_Text.text = "x" + m_buffGold.ToString();
        buff_Gold_Rate_Text.color = Color.white;
        buff_Gold_Time_Text.color = Color.white;
        buff_Icon_Gold.sprite = buff_Sprite_Gold[1];
        UserDataJson.instance.userData.user_buff_gold = Buffs_Time[2];
        UserDataJson.instance.userData.user_buff_gold_rate = m_buffGold;

        UserDataJson.instance.SaveUserJson();
    }

    /// <summary>
    /// Buys one buff by slot. The same rate as the current one extends the timer, while a different
    /// rate replaces it, so switching from x2 to x3 drops any leftover x2 time. An index other than
    /// 0, 1 or 2 changes nothing but still saves.
    /// </summary>
    public void Buy_Buff(int index, int rate, int get_time)
    {
        switch (index)
        {
            case 0:
                if (m_buffSpeed == rate)
                {
                    Buffs_Time[index] += get_time;
                }
                else
                {
                    Buffs_Time[index] = get_time;
                }
                m_buffSpeed = rate;
                buff_Speed_Rate_Text.text = "x" + m_buffSpeed.ToString();
                buff_Speed_Rate_Text.color = Color.white;
                buff_Speed_Time_Text.color = Color.white;
                // Sprite 1 is the active icon, and sprite 0, set by Update, is the off icon.
                buff_Icon_Speed.sprite = buff_Sprite_Speed[1];
                UserDataJson.instance.userData.user_buff_speed = Buffs_Time[0];
                UserDataJson.instance.userData.user_buff_speed_rate = m_buffSpeed;
                break;

            case 1:
                if (m_buffAtk == rate)
                {
                    Buffs_Time[index] += get_time;
                }
                else
                {
                    Buffs_Time[index] = get_time;
                }
                m_buffAtk = rate;
                buff_Atk_Rate_Text.text = "x" + m_buffAtk.ToString();
                buff_Atk_Rate_Text.color = Color.white;
                buff_Atk_Time_Text.color = Color.white;
                buff_Icon_Atk.sprite = buff_Sprite_Atk[1];
                UserDataJson.instance.userData.user_buff_atk = Buffs_Time[1];
                UserDataJson.instance.userData.user_buff_atk_rate = m_buffAtk;
                break;

            case 2:
                if (m_buffGold == rate)
                {
                    Buffs_Time[index] += get_time;
                }
                else
                {
                    Buffs_Time[index] = get_time;
                }
                m_buffGold = rate;
                buff_Gold_Rate_Text.text = "x" + m_buffGold.ToString();
                buff_Gold_Rate_Text.color = Color.white;
                buff_Gold_Time_Text.color = Color.white;
                buff_Icon_Gold.sprite = buff_Sprite_Gold[1];
                UserDataJson.instance.userData.user_buff_gold = Buffs_Time[2];
                UserDataJson.instance.userData.user_buff_gold_rate = m_buffGold;
                break;
        }
        UserDataJson.instance.SaveUserJson();
    }

    /// <summary>
    /// Opens the buff offer only when that slot's timer has run out, so a request for a running
    /// buff is ignored. type indexes Buffs_Time, so it must be 0 to 2.
    /// </summary>
    public void _Popup_Open_Ads_Buff(int type)
    {
        if (Buffs_Time[type] <= 0)
        {
            // The popup is created once under popup_panel, reset to the panel's origin and unit
            // scale, then reused on later opens.
            if (m_Popup_Buff == null)
            {
                m_Popup_Buff = Instantiate(prefab_Popup_Buff);
                m_Popup_Buff.transform.SetParent(popup_panel);
                m_Popup_Buff.transform.localPosition = Vector3.zero;
                m_Popup_Buff.transform.localScale = Vector3.one;
            }
            m_Popup_Buff.SetActive(true);
            m_Popup_Buff.GetComponent<UI_AdsBuff>().Insert_AdsData(type);
            ExitManager.instance.InsertPopup(m_Popup_Buff);
        }
    }

    /// <summary>
    /// Same create-once-and-reuse pattern for the confirm popup, with no timer check.
    /// </summary>
    public void _Popup_Open_AdsConfirm()
    {
        if (m_Popup_Buff_Confirm == null)
        {
            m_Popup_Buff_Confirm = Instantiate(prefab_Popup_Buff_Confirm);
            m_Popup_Buff_Confirm.transform.SetParent(popup_panel);
            m_Popup_Buff_Confirm.transform.localPosition = Vector3.zero;
            m_Popup_Buff_Confirm.transform.localScale = Vector3.one;
        }
        m_Popup_Buff_Confirm.SetActive(true);
        ExitManager.instance.InsertPopup(m_Popup_Buff_Confirm);
    }
}
