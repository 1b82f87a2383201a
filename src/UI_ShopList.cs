/*
 * Builds and runs an in-game shop popup. Initialization creates entries for five categories from
 * prefab and sprite arrays paired with ShopDataJson rows, places them in panels, and keeps them in
 * lists whose index order later code relies on. Opening toggles the popup with DOTween slides
 * coordinated through GameManager.CurUI and a delay gate, and while it is open Update counts down
 * three ad cooldowns. Buy_Check routes a shop index by its numeric range to a store purchase, a
 * rewarded ad or a confirm popup; the Buy_Complete methods grant rewards, update purchase counts,
 * save JSON and write analytics and server logs. Ad cooldowns compare server time with start times
 * saved in AdsTimeJson, and Initialize_ShopList must run before opening or buying because both
 * index the lists it fills.
 */
using BackEnd;
using DG.Tweening;
using Firebase.Analytics;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Value;

public class UI_ShopList : MonoBehaviour
{
    /// <summary>
    /// Singleton reference assigned in Awake; other scripts reach the shop and its Buy_Complete
    /// methods through it.
    /// </summary>
    public static UI_ShopList instance;

    [Header("UI")]
    public GameObject m_UI_Shop;
    /// <summary>
    /// Two icons for the shop button: index 1 is shown while the shop is open and index 0 after it
    /// closes.
    /// </summary>
    public Sprite[] m_UI_Icons;
    public Image m_UI_Icon;
    public GameObject m_UI_Text;

    [Header("Shop_Category")]
    public GameObject[] m_Shop_Categorys;
    public GameObject[] m_Shop_Categorys_Panel;
    public Text[] m_Shop_Category_Names;

    [Header("Shop_Category_01_EventPackage")]
    public GameObject m_prefab_EventPackage;
    public Transform m_Panel_EventPackage;
    /// <summary>
    /// Filled by Initialize_ShopList and then sorted by shop_grade, so its order can differ from
    /// List_Shop_01_Event_Package; purchase updates find entries by shop_name for that reason.
    /// </summary>
    public List<GameObject> m_List_EventPacakge;
    public Sprite[] m_Sprite_EventPackage;

    [Header("Shop_Category_02_Package")]
    public GameObject m_prefab_Package;
    public Transform m_Panel_Package;
    /// <summary>
    /// Never sorted, so an entry's index equals its ShopDataJson row index, which lets purchase
    /// code use item_index minus 120000 for both.
    /// </summary>
    public List<GameObject> m_List_Pacakge;
    public Sprite[] m_Sprite_Package;

    [Header("Shop_Category_03_Ruby")]
    public GameObject m_prefab_Ruby;
    public GameObject m_prefab_Ads_Ruby;
    /// <summary>
    /// Each panel holds two entries side by side; entry i goes to panel i / 2.
    /// </summary>
    public Transform[] m_Panel_Ruby;
    /// <summary>
    /// Scratch position for the entry being placed: x is -10 for even indices and 305 for odd ones.
    /// </summary>
    Vector2 m_Pos_Ruby;
    /// <summary>
    /// Index 0 is the rewarded-ad entry with a UI_Shop_Ads component; Update and the cooldown
    /// refresh read it directly.
    /// </summary>
    public List<GameObject> m_List_Ruby;
    public Sprite[] m_Sprite_Ruby;

    [Header("Shop_Category_04_Items")]
    public GameObject m_prefab_Item;
    public GameObject m_prefab_Ads_Item;
    public Transform[] m_Panel_Item;
    Vector2 m_Pos_Item;
    /// <summary>
    /// Indices 0 and 1 are ad entries (UI_Shop_Ads) and indices 2 onward are UI_Shop_Items;
    /// Update_Get_Gold_Value, Buy_Check_04_Item and Update depend on this layout.
    /// </summary>
    public List<GameObject> m_List_Item;
    public Sprite[] m_Sprite_Item;

    [Header("Shop_Category_05_Premium")]
    public GameObject m_prefab_Premium;
    public Transform[] m_Panel_Premium;
    Vector2 m_Pos_Premium;
    public List<GameObject> m_List_Premium;
    public Sprite[] m_Sprite_Premium;
    public Sprite[] m_Sprite_Premium_Price;

    bool bPress;
    int pType;

    /// <summary>
    /// Ruby total shared by Buy_Costume and the Buy_Complete methods; Buy_Costume only adds to it,
    /// so callers zero it before a purchase.
    /// </summary>
    int Get_Ruby;
    /// <summary>
    /// Set while the shop is shown; Update only ticks the ad cooldowns when it is true.
    /// </summary>
    private bool isShop;

    #region 싱글톤
    /// <summary>
    /// The first instance claims the singleton; any later copy destroys its own GameObject so
    /// instance keeps pointing at the first.
    /// </summary>
    private void Awake()
    {
        if (UI_ShopList.instance == null)
        {
            UI_ShopList.instance = this;
        }
        else if (UI_ShopList.instance != null)
        {
            Destroy(gameObject);
        }
    }
    #endregion
    #region 업데이트
    private void Update()
    {
        if (isShop)
        {
            // Three identical blocks cover the ruby ad (m_List_Ruby[0]) and the gold and key ads
            // (m_List_Item[0] and [1]): subtract the frame time, refresh the time text, clamp at 0
            // once it crosses zero, and when already at 0 put back the fixed label. Example:
            // cooldown 0.01 with a 0.016 s frame gives -0.006, which is clamped to 0; the next
            // frame takes the else branch.
            if (m_List_Ruby[0].GetComponent<UI_Shop_Ads>().Ads_Cooltime > 0)
            {
                m_List_Ruby[0].GetComponent<UI_Shop_Ads>().Ads_Cooltime -= Time.deltaTime;
                m_List_Ruby[0].GetComponent<UI_Shop_Ads>().Update_TimeText();
                if (m_List_Ruby[0].GetComponent<UI_Shop_Ads>().Ads_Cooltime <= 0)
                {
                    m_List_Ruby[0].GetComponent<UI_Shop_Ads>().Ads_Cooltime = 0;
                }
            }
            else if (m_List_Ruby[0].GetComponent<UI_Shop_Ads>().Ads_Cooltime <= 0)
            {
                m_List_Ruby[0].GetComponent<UI_Shop_Ads>().Ads_Price.text = "무료루비";
            }

            if (m_List_Item[0].GetComponent<UI_Shop_Ads>().Ads_Cooltime > 0)
            {
                m_List_Item[0].GetComponent<UI_Shop_Ads>().Ads_Cooltime -= Time.deltaTime;
                m_List_Item[0].GetComponent<UI_Shop_Ads>().Update_TimeText();
                if (m_List_Item[0].GetComponent<UI_Shop_Ads>().Ads_Cooltime <= 0)
                {
                    m_List_Item[0].GetComponent<UI_Shop_Ads>().Ads_Cooltime = 0;
                }
            }
            else if (m_List_Item[0].GetComponent<UI_Shop_Ads>().Ads_Cooltime <= 0)
            {
                m_List_Item[0].GetComponent<UI_Shop_Ads>().Ads_Price.text = "무료골드";
            }

            if (m_List_Item[1].GetComponent<UI_Shop_Ads>().Ads_Cooltime > 0)
            {
                m_List_Item[1].GetComponent<UI_Shop_Ads>().Ads_Cooltime -= Time.deltaTime;
                m_List_Item[1].GetComponent<UI_Shop_Ads>().Update_TimeText();
                if (m_List_Item[1].GetComponent<UI_Shop_Ads>().Ads_Cooltime <= 0)
                {
                    m_List_Item[1].GetComponent<UI_Shop_Ads>().Ads_Cooltime = 0;
                }
            }
            else if (m_List_Item[1].GetComponent<UI_Shop_Ads>().Ads_Cooltime <= 0)
            {
                m_List_Item[1].GetComponent<UI_Shop_Ads>().Ads_Price.text = "무료열쇠";
            }
        }
    }
    #endregion
    #region 팝업 이벤트
    /// <summary>
    /// 상점 팝업 생성
    /// </summary>
    public void Initialize_ShopList()
    {
        #region EventPackage
        // Event entries are created inactive and unparented so the list can be sorted before any
        // of them reaches the panel.
        for (int i = 0; i < m_Sprite_EventPackage.Length; i++)
        {
            GameObject temp_item = Instantiate(m_prefab_EventPackage);
            temp_item.GetComponent<Image>().sprite = m_Sprite_EventPackage[i];

            // Sprite i is paired with data row i, so this loop needs List_Shop_01_Event_Package to
            // have at least as many rows as there are sprites.
            temp_item.GetComponent<UI_Shop_EventPackage>().Data_EventPackage = ShopDataJson.instance.List_Shop_01_Event_Package[i];
            temp_item.GetComponent<UI_Shop_EventPackage>().Init_Data();
            temp_item.SetActive(false);

            m_List_EventPacakge.Add(temp_item);
        }

        // Orders entries by shop_grade, highest first; equal grades compare as 0 and List.Sort is
        // not stable, so their relative order is not fixed. Example: grades 1, 3, 2 become 3, 2,
        // 1.
        m_List_EventPacakge.Sort((GameObject A, GameObject B) =>
        {
            if (A.GetComponent<UI_Shop_EventPackage>().Data_EventPackage.shop_grade
            > B.GetComponent<UI_Shop_EventPackage>().Data_EventPackage.shop_grade)
            {
                return -1;
            }
            if (A.GetComponent<UI_Shop_EventPackage>().Data_EventPackage.shop_grade
            < B.GetComponent<UI_Shop_EventPackage>().Data_EventPackage.shop_grade)
            {
                return 1;
            }
            return 0;
        });

        // Parenting in sorted order makes the panel's child order, and so the on-screen order,
        // follow grade.
        for (int i = 0; i < m_List_EventPacakge.Count; i++)
        {
            m_List_EventPacakge[i].SetActive(true);
            m_List_EventPacakge[i].transform.SetParent(m_Panel_EventPackage);
            // Scale is reset after SetParent because re-parenting keeps the world transform, which
            // can leave a changed local scale.
            m_List_EventPacakge[i].transform.localScale = Vector3.one;
        }
        #endregion

        #region Package
        // Packages are parented as they are created and never sorted, so m_List_Pacakge keeps the
        // ShopDataJson order.
        for (int i = 0; i < m_Sprite_Package.Length; i++)
        {
            GameObject temp_item = Instantiate(m_prefab_Package);
            temp_item.transform.SetParent(m_Panel_Package);
            temp_item.transform.localScale = Vector3.one;
            temp_item.GetComponent<Image>().sprite = m_Sprite_Package[i];

            temp_item.GetComponent<UI_Shop_Package>().Data_Package = ShopDataJson.instance.List_Shop_02_Package[i];
            temp_item.GetComponent<UI_Shop_Package>().Init_Data();

            temp_item.SetActive(true);

            m_List_Pacakge.Add(temp_item);
        }
        #endregion

        #region Ruby (즉시 구매 가능한 루비, ADS (무료))
        // Two columns, two entries per panel. Example: i = 3 goes to m_Panel_Ruby[1] at x = 305,
        // and i = 4 goes to m_Panel_Ruby[2] at x = -10.
        for (int i = 0; i < m_Sprite_Ruby.Length; i++)
        {
            switch (i)
            {
                case 0:
                case 2:
                case 4:
                    m_Pos_Ruby = new Vector2(-10, 0);
                    break;
                case 1:
                case 3:
                case 5:
                    m_Pos_Ruby = new Vector2(305, 0);
                    break;
                default:
                    break;
            }

            // Entry 0 is the rewarded-ad ruby bound to ad slot 0; its price text shows the
            // remaining seconds or the free label, and the remaining time also seeds Ads_Cooltime
            // for Update to count down.
            if (i == 0)
            {
                GameObject temp_item = Instantiate(m_prefab_Ads_Ruby);
                temp_item.transform.SetParent(m_Panel_Ruby[i / 2]);
                temp_item.transform.localScale = Vector3.one;
                temp_item.transform.localPosition = m_Pos_Ruby;

                temp_item.GetComponent<UI_Shop_Ads>().Data_Ads = ShopDataJson.instance.List_Shop_03_Ruby[i];
                temp_item.GetComponent<UI_Shop_Ads>().Ads_Icon.sprite = m_Sprite_Ruby[i];

                // Each Get_AdsTime call fetches server time again, so the text and the cooldown
                // below come from separate server calls.
                int ads_time = (int)Get_AdsTime(0);

                if (ads_time <= 0)
                {
                    temp_item.GetComponent<UI_Shop_Ads>().Ads_Price.text = "무료루비";
                }
                else if (ads_time > 0)
                {
                    temp_item.GetComponent<UI_Shop_Ads>().Ads_Price.text = ((int)Get_AdsTime(0)).ToString();
                }
                temp_item.GetComponent<UI_Shop_Ads>().Ads_Cooltime = (int)Get_AdsTime(0);
                temp_item.GetComponent<UI_Shop_Ads>().Init_Data();
                m_List_Ruby.Add(temp_item);
            }
            else
            {
                GameObject temp_item = Instantiate(m_prefab_Ruby);
                temp_item.transform.SetParent(m_Panel_Ruby[i / 2]);
                temp_item.transform.localScale = Vector3.one;
                temp_item.transform.localPosition = m_Pos_Ruby;

                temp_item.GetComponent<UI_Shop_Ruby>().Data_Ruby = ShopDataJson.instance.List_Shop_03_Ruby[i];
                temp_item.GetComponent<UI_Shop_Ruby>().Ruby_Icon.sprite = m_Sprite_Ruby[i];
                temp_item.GetComponent<UI_Shop_Ruby>().Init_Data();
                m_List_Ruby.Add(temp_item);
            }
        }
        #endregion

        #region Items
        // Same two-column layout as the ruby section; entries 0 and 1 become ad entries built from
        // the ruby ad prefab, the rest item entries.
        for (int i = 0; i < m_Sprite_Ruby.Length; i++)
        {
            switch (i)
            {
                case 0:
                case 2:
                case 4:
                    m_Pos_Item = new Vector2(-10, 0);
                    break;
                case 1:
                case 3:
                case 5:
                    m_Pos_Item = new Vector2(305, 0);
                    break;
                default:
                    break;
            }

            if (i == 0 || i == 1)
            {
                GameObject temp_item = Instantiate(m_prefab_Ads_Ruby);
                temp_item.transform.SetParent(m_Panel_Item[i / 2]);
                temp_item.transform.localScale = Vector3.one;
                temp_item.transform.localPosition = m_Pos_Item;

                temp_item.GetComponent<UI_Shop_Ads>().Data_Ads = ShopDataJson.instance.List_Shop_04_Items[i];
                temp_item.GetComponent<UI_Shop_Ads>().Ads_Icon.sprite = m_Sprite_Item[i];

                // Entry 0 reads ad slot 1 and entry 1 reads ad slot 2, the same slots Update,
                // _Btn_Change_Category and Buy_Complete_04_Item use for them.
                switch (i)
                {
                    case 0:
                        int ads_time0 = (int)Get_AdsTime(1);
                        if (ads_time0 <= 0)
                        {
                            temp_item.GetComponent<UI_Shop_Ads>().Ads_Price.text = "무료골드";
                        }
                        else if (ads_time0 > 0)
                        {
                            temp_item.GetComponent<UI_Shop_Ads>().Ads_Price.text = ((int)Get_AdsTime(1)).ToString();
                        }
                        temp_item.GetComponent<UI_Shop_Ads>().Ads_Cooltime = (int)Get_AdsTime(1);
                        break;
                    case 1:
                        int ads_time1 = (int)Get_AdsTime(2);
                        if (ads_time1 <= 0)
                        {
                            temp_item.GetComponent<UI_Shop_Ads>().Ads_Price.text = "무료열쇠";
                        }
                        else if (ads_time1 > 0)
                        {
                            temp_item.GetComponent<UI_Shop_Ads>().Ads_Price.text = ((int)Get_AdsTime(2)).ToString();
                        }
                        temp_item.GetComponent<UI_Shop_Ads>().Ads_Cooltime = (int)Get_AdsTime(2);
                        break;
                }
                temp_item.GetComponent<UI_Shop_Ads>().Init_Data();
                m_List_Item.Add(temp_item);
            }
            else
            {
                // From index 2 on, entries carry UI_Shop_Items, which Buy_Check_04_Item reads its
                // prices from.
                GameObject temp_item = Instantiate(m_prefab_Item);
                temp_item.transform.SetParent(m_Panel_Item[i / 2]);
                temp_item.transform.localScale = Vector3.one;
                temp_item.transform.localPosition = m_Pos_Item;

                temp_item.GetComponent<UI_Shop_Items>().Data_Item = ShopDataJson.instance.List_Shop_04_Items[i];
                temp_item.GetComponent<UI_Shop_Items>().Item_Icon.sprite = m_Sprite_Item[i];
                temp_item.GetComponent<UI_Shop_Items>().Init_Data();
                m_List_Item.Add(temp_item);
            }
        }
        #endregion

        #region Premium
        // Premium entries use the same layout and reuse m_Pos_Item as their scratch position.
        for (int i = 0; i < m_Sprite_Premium.Length; i++)
        {
            switch (i)
            {
                case 0:
                case 2:
                case 4:
                    m_Pos_Item = new Vector2(-10, 0);
                    break;
                case 1:
                case 3:
                case 5:
                    m_Pos_Item = new Vector2(305, 0);
                    break;
                default:
                    break;
            }


            GameObject temp_item = Instantiate(m_prefab_Premium);
            temp_item.transform.SetParent(m_Panel_Premium[i / 2]);
            temp_item.transform.localScale = Vector3.one;
            temp_item.transform.localPosition = m_Pos_Item;

            temp_item.GetComponent<UI_Shop_Premium>().Data_Premium = ShopDataJson.instance.List_Shop_05_Premium[i];
            temp_item.GetComponent<UI_Shop_Premium>().Premium_Icon.sprite = m_Sprite_Premium[i];
            temp_item.GetComponent<UI_Shop_Premium>().Init_Data();
            m_List_Premium.Add(temp_item);
        }
        #endregion

        Get_AdsTime(0);
        Get_AdsTime(1);
        Get_AdsTime(2);

        GameManager.instance.m_Menu_UI.Add(m_UI_Shop);
    }

    /// <summary>
    /// 상점 팝업 오픈
    /// </summary>
    public void _Open_ShopList()
    {
        // The button sound plays even when the delay gate below rejects the press.
        MainSoundManager.instance._UI_Btn_Sound();

        // m_UI_DelayTime gates presses: nothing happens until it is 0 or less, and every accepted
        // press calls _UI_DelayTime afterwards.
        if (GameManager.instance.m_UI_DelayTime <= 0)
        {
            // Three cases: nothing open opens the shop, the shop already open closes it, and
            // another popup open closes that one and opens the shop.
            if (GameManager.instance.CurUI == null)
            {
                m_UI_Icon.sprite = m_UI_Icons[1];
                m_UI_Text.SetActive(false);
                m_UI_Shop.transform.DOKill();
                // DOKill stops any running slide first so two tweens don't fight; CurUI only
                // becomes the shop in OnComplete, so during the 0.2 s slide to y = -150 it is
                // still null.
                m_UI_Shop.transform.DOLocalMoveY(-150, 0.2f).OnComplete(_ActiveCurUI).SetEase(Ease.Linear);
                m_UI_Shop.SetActive(true);
                // Every open starts on category 0 and rewrites the gold amounts shown on the item
                // entries.
                _Btn_Change_Category(0);
                Update_Get_Gold_Value();
                isShop = true;
            }
            else if (GameManager.instance.CurUI != null)
            {
                if (GameManager.instance.CurUI == m_UI_Shop)
                {
                    m_UI_Icon.sprite = m_UI_Icons[0];
                    m_UI_Text.SetActive(true);
                    m_UI_Shop.transform.DOKill();
                    // A zero-length tween moves the popup offscreen, and its completion calls
                    // _Close_ShopList, which deactivates it.
                    m_UI_Shop.transform.DOLocalMoveY(-1500, 0).OnComplete(_Close_ShopList).SetEase(Ease.Linear);
                    GameManager.instance.CurUI = null;
                    isShop = false;
                }
                else
                {
                    m_UI_Icon.sprite = m_UI_Icons[1];
                    m_UI_Text.SetActive(false);
                    GameManager.instance.CurUI.transform.DOKill();
                    // The other popup is moved offscreen the same way and closed by
                    // GameManager._Close_UI when that tween completes.
                    GameManager.instance.CurUI.transform.DOLocalMoveY(-1500, 0).OnComplete(GameManager.instance._Close_UI);
                    m_UI_Shop.SetActive(true);
                    m_UI_Shop.transform.DOKill();
                    m_UI_Shop.transform.DOLocalMoveY(-150, 0.2f).OnComplete(_ActiveCurUI).SetEase(Ease.Linear);
                    _Btn_Change_Category(0);
                    Update_Get_Gold_Value();
                    isShop = true;
                }
            }

            GameManager.instance._UI_DelayTime();
        }
    }

    /// <summary>
    /// Completion handler of the closing tween; clearing isShop stops Update from ticking
    /// cooldowns.
    /// </summary>
    private void _Close_ShopList()
    {
        isShop = false;
        m_UI_Shop.SetActive(false);
    }

    /// <summary>
    /// Completion handler of the opening tween; from here on a second press closes the shop instead
    /// of reopening it.
    /// </summary>
    void _ActiveCurUI()
    {
        GameManager.instance.CurUI = m_UI_Shop;
    }

    /// <summary>
    /// 상점 팝업 특정 카테고리 오픈
    /// </summary>
    public void Open_Shop_Category(int category)
    {
        // _Open_ShopList selects category 0 when it opens the shop, so the requested category is
        // applied after it.
        _Open_ShopList();
        _Btn_Change_Category(category);
    }
    #endregion

    /// <summary>
    /// Compares the UTC server date with Shop_Day, Shop_Month and Shop_Year field by field: day
    /// first, then month, then year. Example: saved day 15 of month 3, server day 3 of month 4: 3
    /// &gt; 15 fails, 4 &gt; 3 passes, so ChangeItem runs. With the default 0 values any server
    /// date triggers it.
    /// </summary>
    private void DayChange()
    {
        int Day = PlayerPrefs.GetInt("Shop_Day", 0);
        int Month = PlayerPrefs.GetInt("Shop_Month", 0);
        int Year = PlayerPrefs.GetInt("Shop_Year", 0);

        // The server's utcTime, not the device clock, drives the comparison.
        BackendReturnObject BRO = Backend.Utils.GetServerTime();
        string time = BRO.GetReturnValuetoJSON()["utcTime"].ToString();
        DateTime lastChargeTime = DateTime.Parse(time);

        if (lastChargeTime.Day > Day)
        {
            ChangeItem();
        }
        else if (lastChargeTime.Month > Month)
        {
            ChangeItem();
        }
        else if (lastChargeTime.Year > Year)
        {
            ChangeItem();
        }
    }
    private void ChangeItem()
    {
        // Starts at index 1, so entry 0 keeps its count; each reset entry is refreshed on screen,
        // copied back into ShopDataJson and the JSON saved.
        for (int i = 1; i < m_List_Pacakge.Count; i++)
        {
            m_List_Pacakge[i].GetComponent<UI_Shop_Package>().Data_Package.shop_get_value = 0;
            m_List_Pacakge[i].GetComponent<UI_Shop_Package>().Update_Data();
            ShopDataJson.instance.List_Shop_02_Package[i].shop_get_value
                = m_List_Pacakge[i].GetComponent<UI_Shop_Package>().Data_Package.shop_get_value;
            ShopDataJson.instance.Save_Json_Shop();
        }
    }

    public void _Btn_Change_Category(int category)
    {
        // First every tab is shown unselected: sprite 0, label visible, panel hidden.
        for (int i = 0; i < m_Shop_Categorys.Length; i++)
        {
            m_Shop_Categorys[i].GetComponent<Image>().sprite = m_Shop_Categorys[i].GetComponent<UI_Shop_Category>().Shop_Category_Icon_Sprites[0];
            m_Shop_Category_Names[i].gameObject.SetActive(true);
            m_Shop_Categorys_Panel[i].SetActive(false);
        }
        // Selecting category 1 runs DayChange; categories 2 and 3 replace the frame-counted ad
        // cooldowns with values computed from server time.
        if (category == 1)
        {
            DayChange();
        }
        else if (category == 2 || category == 3)
        {
            m_List_Ruby[0].GetComponent<UI_Shop_Ads>().Ads_Cooltime = (int)Get_AdsTime(0);
            m_List_Item[0].GetComponent<UI_Shop_Ads>().Ads_Cooltime = (int)Get_AdsTime(1);
            m_List_Item[1].GetComponent<UI_Shop_Ads>().Ads_Cooltime = (int)Get_AdsTime(2);
        }
        // The chosen tab then gets sprite 1, hides its label and shows its panel; an index outside
        // the arrays fails here.
        m_Shop_Categorys[category].GetComponent<Image>().sprite = m_Shop_Categorys[category].GetComponent<UI_Shop_Category>().Shop_Category_Icon_Sprites[1];
        m_Shop_Category_Names[category].gameObject.SetActive(false);
        m_Shop_Categorys_Panel[category].SetActive(true);
    }
    public void Update_Get_Gold_Value()
    {
        // Ad gold comes from Calculation_Get_Ads_Gold, the key ad always shows 1, and ruby-bought
        // gold from Calculation_Get_Ruby_Gold; amounts are formatted with no decimals before
        // ValueChange.ConvertValue.
        m_List_Item[0].GetComponent<UI_Shop_Ads>().Ads_Value.text 
            = ValueChange.ConvertValue(ValueCalculation.Calculation_Get_Ads_Gold().ToString("F0"));
        m_List_Item[1].GetComponent<UI_Shop_Ads>().Ads_Value.text = 1.ToString();
        m_List_Item[2].GetComponent<UI_Shop_Items>().Item_Value.text 
            = ValueChange.ConvertValue(ValueCalculation.Calculation_Get_Ruby_Gold().ToString("F0"));
    }

    /// <summary>
    /// The range picks the category: below 120000 event packages, 120000–129999 packages, 130000s
    /// rubies, 140000s items, 150000 and above premium. Example: 140003 goes to Buy_Check_04_Item.
    /// </summary>
    public void Buy_Check(int shop_index)
    {
        if (shop_index < 120000)
        {
            Buy_Check_01_Event_Package(shop_index);
        }
        else if (shop_index >= 120000 && shop_index < 130000)
        {
            Buy_Check_02_Package(shop_index);
        }
        else if (shop_index >= 130000 && shop_index < 140000)
        {
            Buy_Check_03_Ruby(shop_index);
        }
        else if (shop_index >= 140000 && shop_index < 150000)
        {
            Buy_Check_04_Item(shop_index);
        }
        else if (shop_index >= 150000)
        {
            Buy_Check_05_Premium(shop_index);
        }
    }

    private void Buy_Check_01_Event_Package(int item_index)
    {
        // Store purchases go through the IAP component on this same GameObject.
        GetComponent<IAP>().Buy_Package_Costume(item_index);
    }

    private void Buy_Check_02_Package(int item_index)
    {
        GetComponent<IAP>().Buy_Package_Item(item_index);
    }

    private void Buy_Check_03_Ruby(int item_index)
    {
        // 130000 is the ad entry and shows a rewarded ad; 130001–130005 are store purchases; any
        // other index in the range does nothing.
        switch (item_index)
        {
            case 130000:
                ADX.instance.ShowRewardAds(130000);
                break;
            case 130001:
            case 130002:
            case 130003:
            case 130004:
            case 130005:
                GetComponent<IAP>().Buy_Cash_Ruby(item_index);
                break;
        }
    }

    private void Buy_Check_04_Item(int item_index)
    {
        // 140000 and 140001 are ads; 140002–140005 open the confirm popup with the price of
        // m_List_Item[item_index − 140000], e.g. 140004 reads m_List_Item[4].
        switch (item_index)
        {
            case 140000:
                ADX.instance.ShowRewardAds(140000);
                break;
            case 140001:
                ADX.instance.ShowRewardAds(140001);
                break;
            case 140002:
                UI_Shop_Buy.instance
                    .Open_Popup_Buy(item_index, m_List_Item[item_index - 140000].GetComponent<UI_Shop_Items>().Data_Item.shop_price);
                break;
            case 140003:
                UI_Shop_Buy.instance
                    .Open_Popup_Buy(item_index, m_List_Item[item_index - 140000].GetComponent<UI_Shop_Items>().Data_Item.shop_price);
                break;
            case 140004:
                UI_Shop_Buy.instance
                    .Open_Popup_Buy(item_index, m_List_Item[item_index - 140000].GetComponent<UI_Shop_Items>().Data_Item.shop_price);
                break;
            case 140005:
                UI_Shop_Buy.instance
                    .Open_Popup_Buy(item_index, m_List_Item[item_index - 140000].GetComponent<UI_Shop_Items>().Data_Item.shop_price);
                break;
        }
    }

    private void Buy_Check_05_Premium(int item_index)
    {
        // The entry index is item_index − 150000, so 150002 reads the price of m_List_Premium[2].
        UI_Shop_Buy.instance
            .Open_Popup_Buy(item_index, m_List_Premium[item_index - 150000].GetComponent<UI_Shop_Premium>().Data_Premium.shop_price);
    }

    /// <summary>
    /// Grants rewards after a completed event package store purchase. Get_Ruby starts at 0, holds
    /// what Buy_Costume adds for costumes already owned, and the table's rubies are added to it.
    /// </summary>
    public void Buy_Complete_01_Event_Package(int item_index)
    {
        // Product_Name is set per case and later used to find the purchased row and list entry by
        // name.
        string Product_Name = string.Empty;
        Get_Ruby = 0;
        switch (item_index)
        {
            // Each case grants one costume id with an 800-ruby refund per already-owned variant,
            // then adds the row's ruby plus bonus. Example: owned in two of four lists, row ruby
            // 1000 and bonus 200 gives 1600 + 1200 = 2800 gems.
            case 110000:
                Buy_Costume(10, 800);
                Get_Ruby += ShopDataJson.instance.List_Shop_01_Event_Package[0].shop_get_ruby
                    + ShopDataJson.instance.List_Shop_01_Event_Package[0].shop_get_ruby_bonus;
                UserDataScript.instance.Update_Add_Gem(Get_Ruby);
                UserDataScript.instance.Update_Add_Goldbone(ShopDataJson.instance.List_Shop_01_Event_Package[0].shop_get_bone);
                Product_Name = ShopDataJson.instance.List_Shop_01_Event_Package[0].shop_name;
                Parameter[] parameters1 = {
                        new Parameter("Product_Stage", UserDataScript.instance.m_Stage),
                        new Parameter("Product_Playtime", UserDataScript.instance.PlayTime)
                        };
                // Each package logs its own analytics event with the player's stage and play time.
                FirebaseAnalytics.LogEvent("Custom_Pakcage_Box", parameters1);
                break;
            case 110001:
                Buy_Costume(11, 800);
                Get_Ruby += ShopDataJson.instance.List_Shop_01_Event_Package[1].shop_get_ruby
                    + ShopDataJson.instance.List_Shop_01_Event_Package[1].shop_get_ruby_bonus;
                UserDataScript.instance.Update_Add_Gem(Get_Ruby);
                UserDataScript.instance.Update_Add_Goldbone(ShopDataJson.instance.List_Shop_01_Event_Package[1].shop_get_bone);
                Product_Name = ShopDataJson.instance.List_Shop_01_Event_Package[1].shop_name;
                Parameter[] parameters2 = {
                        new Parameter("Product_Stage", UserDataScript.instance.m_Stage),
                        new Parameter("Product_Playtime", UserDataScript.instance.PlayTime)
                        };
                FirebaseAnalytics.LogEvent("Custom_Pakcage_Ranger", parameters2);
                break;
            case 110002:
                Buy_Costume(9, 800);
                Get_Ruby += ShopDataJson.instance.List_Shop_01_Event_Package[2].shop_get_ruby
                    + ShopDataJson.instance.List_Shop_01_Event_Package[2].shop_get_ruby_bonus;
                UserDataScript.instance.Update_Add_Gem(Get_Ruby);
                UserDataScript.instance.Update_Add_Goldbone(ShopDataJson.instance.List_Shop_01_Event_Package[2].shop_get_bone);
                Product_Name = ShopDataJson.instance.List_Shop_01_Event_Package[2].shop_name;
                Parameter[] parameters3 = {
                        new Parameter("Product_Stage", UserDataScript.instance.m_Stage),
                        new Parameter("Product_Playtime", UserDataScript.instance.PlayTime)
                        };
                FirebaseAnalytics.LogEvent("Custom_Pakcage_TraditionalTown", parameters3);
                break;
            case 110003:
                Buy_Costume(12, 800);
                Get_Ruby += ShopDataJson.instance.List_Shop_01_Event_Package[3].shop_get_ruby
                    + ShopDataJson.instance.List_Shop_01_Event_Package[3].shop_get_ruby_bonus;
                UserDataScript.instance.Update_Add_Gem(Get_Ruby);
                UserDataScript.instance.Update_Add_Goldbone(ShopDataJson.instance.List_Shop_01_Event_Package[3].shop_get_bone);
                Product_Name = ShopDataJson.instance.List_Shop_01_Event_Package[3].shop_name;
                Parameter[] parameters4 = {
                        new Parameter("Product_Stage", UserDataScript.instance.m_Stage),
                        new Parameter("Product_Playtime", UserDataScript.instance.PlayTime)
                        };
                FirebaseAnalytics.LogEvent("Custom_Pakcage_Xmas", parameters4);
                break;
        }

        // The count is raised in the data table and in the sorted UI list separately, each matched
        // by shop_name; rows sharing a name are all counted.
        for (int i = 0; i < ShopDataJson.instance.List_Shop_01_Event_Package.Count; i++)
        {
            if (ShopDataJson.instance.List_Shop_01_Event_Package[i].shop_name == Product_Name)
            {
                ShopDataJson.instance.List_Shop_01_Event_Package[i].shop_get_value += 1;
            }
        }

        for (int i = 0; i < m_List_EventPacakge.Count; i++)
        {
            if (m_List_EventPacakge[i].GetComponent<UI_Shop_EventPackage>().Data_EventPackage.shop_name 
                == Product_Name)
            {
                m_List_EventPacakge[i].GetComponent<UI_Shop_EventPackage>()
                    .Data_EventPackage.shop_get_value += 1;
                m_List_EventPacakge[i].GetComponent<UI_Shop_EventPackage>().Update_Data();
            }
        }
        // Saves once, after both the data rows and the UI entries are updated.
        ShopDataJson.instance.Save_Json_Shop();

        UI_Notice.instance.Open_Notice_Popup("구매가 완료되었습니다");

        // F_First_Purchase in PlayerPrefs lets Custom_First_Purchase fire once while the flag
        // stays stored; Buy_Complete_02_Package checks and sets the same flag.
        if (PlayerPrefs.GetInt("F_First_Purchase", 0) == 0)
        {
            Parameter[] First_parameters = {
                        new Parameter("Product_Name", Product_Name),
                        new Parameter("Product_Stage", UserDataScript.instance.m_Stage),
                        new Parameter("Product_Time", UserDataScript.instance.PlayTime) };

            FirebaseAnalytics.LogEvent("Custom_First_Purchase", First_parameters);
            PlayerPrefs.SetInt("F_First_Purchase", 1);
        }

        // The server log records the product, the server UTC time and the purchase kind.
        BackendReturnObject BRO = Backend.Utils.GetServerTime();
        string time = BRO.GetReturnValuetoJSON()["utcTime"].ToString();

        Param param = new Param();
        param.Add("Product_Name", Product_Name);
        param.Add("Product_Buy_Time", time);
        param.Add("Product_Purchase", "InApp Purchase");
        Backend.GameInfo.InsertLog("Shop - Event Package", param);
    }

    public void Buy_Complete_02_Package(int item_index)
    {
        string Product_Name = string.Empty;
        Get_Ruby = 0;
        // Server time is read up front: its date becomes Shop_Day/Month/Year for 120001–120003,
        // which DayChange compares later, and its string goes into the log.
        BackendReturnObject BRO = Backend.Utils.GetServerTime();
        string time = BRO.GetReturnValuetoJSON()["utcTime"].ToString();
        DateTime getTime = DateTime.Parse(time);

        switch (item_index)
        {
            case 120000:
                // 120000 is the only package that grants a costume, so it adds with += onto the
                // refund Buy_Costume left; the other cases assign Get_Ruby directly.
                Buy_Costume(1, 100);
                Get_Ruby += ShopDataJson.instance.List_Shop_02_Package[0].shop_get_ruby
                    + ShopDataJson.instance.List_Shop_02_Package[0].shop_get_ruby_bonus;
                UserDataScript.instance.Update_Add_Gem(Get_Ruby);
                UserDataScript.instance.Update_Add_Goldbone(ShopDataJson.instance.List_Shop_02_Package[0].shop_get_bone);
                Product_Name = ShopDataJson.instance.List_Shop_02_Package[0].shop_name;

                Parameter[] parameters = {
                        new Parameter("Product_Stage", UserDataScript.instance.m_Stage),
                        new Parameter("Product_Playtime", UserDataScript.instance.PlayTime)
                        };
                FirebaseAnalytics.LogEvent("Custom_Pakcage_Starter", parameters);

                break;
            case 120001:
                Get_Ruby = ShopDataJson.instance.List_Shop_02_Package[1].shop_get_ruby
                    + ShopDataJson.instance.List_Shop_02_Package[1].shop_get_ruby_bonus;
                UserDataScript.instance.Update_Add_Gem(Get_Ruby);
                UserDataScript.instance.Update_Add_GoldKey(ShopDataJson.instance.List_Shop_02_Package[1].shop_get_key);
                UserDataScript.instance.Update_Add_Goldbone(ShopDataJson.instance.List_Shop_02_Package[1].shop_get_bone);
                PlayerPrefs.SetInt("Shop_Day", getTime.Day);
                PlayerPrefs.SetInt("Shop_Month", getTime.Month);
                PlayerPrefs.SetInt("Shop_Year", getTime.Year);
                Product_Name = ShopDataJson.instance.List_Shop_02_Package[1].shop_name;

                Parameter[] parameters1 = {
                        new Parameter("Product_Stage", UserDataScript.instance.m_Stage),
                        new Parameter("Product_Playtime", UserDataScript.instance.PlayTime)
                        };
                FirebaseAnalytics.LogEvent("Custom_Pakcage_Superman", parameters1);
                break;
            case 120002:
                Get_Ruby = ShopDataJson.instance.List_Shop_02_Package[2].shop_get_ruby
                    + ShopDataJson.instance.List_Shop_02_Package[2].shop_get_ruby_bonus;
                BuffSystem.instance.Buy_All_Buff(86400);
                UserDataScript.instance.Update_Add_Gem(Get_Ruby);
                PlayerPrefs.SetInt("Shop_Day", getTime.Day);
                PlayerPrefs.SetInt("Shop_Month", getTime.Month);
                PlayerPrefs.SetInt("Shop_Year", getTime.Year);
                Product_Name = ShopDataJson.instance.List_Shop_02_Package[2].shop_name;

                Parameter[] parameters2 = {
                        new Parameter("Product_Stage", UserDataScript.instance.m_Stage),
                        new Parameter("Product_Playtime", UserDataScript.instance.PlayTime)
                        };
                FirebaseAnalytics.LogEvent("Custom_Pakcage_Buff_24H", parameters2);
                break;
            case 120003:
                Get_Ruby = ShopDataJson.instance.List_Shop_02_Package[3].shop_get_ruby
                    + ShopDataJson.instance.List_Shop_02_Package[3].shop_get_ruby_bonus;
                BuffSystem.instance.Buy_All_Buff(28800);
                UserDataScript.instance.Update_Add_Gem(Get_Ruby);
                PlayerPrefs.SetInt("Shop_Day", getTime.Day);
                PlayerPrefs.SetInt("Shop_Month", getTime.Month);
                PlayerPrefs.SetInt("Shop_Year", getTime.Year);
                Product_Name = ShopDataJson.instance.List_Shop_02_Package[3].shop_name;

                Parameter[] parameters3 = {
                        new Parameter("Product_Stage", UserDataScript.instance.m_Stage),
                        new Parameter("Product_Playtime", UserDataScript.instance.PlayTime)
                        };
                FirebaseAnalytics.LogEvent("Custom_Pakcage_Buff_08H", parameters3);
                break;
        }

        // Because the package list keeps ShopDataJson order, item_index − 120000 indexes both
        // (120002 → 2); the count is raised on the UI entry, then copied to the data row before
        // saving.
        m_List_Pacakge[item_index - 120000].GetComponent<UI_Shop_Package>().Data_Package.shop_get_value += 1;
        m_List_Pacakge[item_index - 120000].GetComponent<UI_Shop_Package>().Update_Data();
        ShopDataJson.instance.List_Shop_02_Package[item_index - 120000].shop_get_value
            = m_List_Pacakge[item_index - 120000].GetComponent<UI_Shop_Package>().Data_Package.shop_get_value;
        ShopDataJson.instance.Save_Json_Shop();

        UI_Notice.instance.Open_Notice_Popup("구매가 완료되었습니다");
        if (PlayerPrefs.GetInt("F_First_Purchase", 0) == 0)
        {
            Parameter[] First_parameters = {
                        new Parameter("Product_Name", Product_Name),
                        new Parameter("Product_Stage", UserDataScript.instance.m_Stage),
                        new Parameter("Product_Time", UserDataScript.instance.PlayTime) };

            FirebaseAnalytics.LogEvent("Custom_First_Purchase", First_parameters);
            PlayerPrefs.SetInt("F_First_Purchase", 1);
        }

        Param param = new Param();
        param.Add("Product_Name", Product_Name);
        param.Add("Product_Buy_Time", time);
        param.Add("Product_Purchase", "InApp Purchase");
        Backend.GameInfo.InsertLog("Shop - Package", param);
    }

    public void Buy_Complete_03_Ruby(int item_index)
    {
        string Product_Name = string.Empty;
        string Product_Purchase = string.Empty;
        switch (item_index)
        {
            case 130000:
                // Saves the server time as the start of ad slot 0's cooldown, so the following
                // Get_AdsTime returns about 900 and the countdown restarts; the reward is 1 ticket
                // and 25 gems shown in a reward popup.
                BackendReturnObject BRO = Backend.Utils.GetServerTime();
                string time = BRO.GetReturnValuetoJSON()["utcTime"].ToString();
                AdsTimeJson.instance.List_AdsCooltime[0].ads_cooltime = time;
                AdsTimeJson.instance.SaveAdsTimeJson();
                m_List_Ruby[0].GetComponent<UI_Shop_Ads>().Ads_Cooltime = (int)Get_AdsTime(0);
                UserDataScript.instance.Update_Add_Ticket(1);
                UserDataScript.instance.Update_Add_Gem(25);
                UI_Popup_Confirm.instance._Open_Confirm_to_Reward(0, 25);
                Product_Name = "Ads Ruby";
                Product_Purchase = "Ads";
                break;
            case 130001:
                // Cash rubies assign Get_Ruby directly from the row's ruby plus bonus, so no
                // earlier value carries over.
                Get_Ruby = ShopDataJson.instance.List_Shop_03_Ruby[1].shop_get_ruby
                   + ShopDataJson.instance.List_Shop_03_Ruby[1].shop_get_ruby_bonus;
                UserDataScript.instance.Update_Add_Gem(Get_Ruby);
                Product_Name = "Ruby_700";
                Product_Purchase = "Ruby";
                break;
            case 130002:
                Get_Ruby = ShopDataJson.instance.List_Shop_03_Ruby[2].shop_get_ruby
                   + ShopDataJson.instance.List_Shop_03_Ruby[2].shop_get_ruby_bonus;
                UserDataScript.instance.Update_Add_Gem(Get_Ruby);
                Product_Name = "Ruby_1500";
                Product_Purchase = "Ruby";
                break;
            case 130003:
                Get_Ruby = ShopDataJson.instance.List_Shop_03_Ruby[3].shop_get_ruby
                   + ShopDataJson.instance.List_Shop_03_Ruby[3].shop_get_ruby_bonus;
                UserDataScript.instance.Update_Add_Gem(Get_Ruby);
                Product_Name = "Ruby_3200";
                Product_Purchase = "Ruby";
                break;
            case 130004:
                Get_Ruby = ShopDataJson.instance.List_Shop_03_Ruby[4].shop_get_ruby
                   + ShopDataJson.instance.List_Shop_03_Ruby[4].shop_get_ruby_bonus;
                UserDataScript.instance.Update_Add_Gem(Get_Ruby);
                Product_Name = "Ruby_12000";
                Product_Purchase = "Ruby";
                break;
            case 130005:
                Get_Ruby = ShopDataJson.instance.List_Shop_03_Ruby[5].shop_get_ruby
                   + ShopDataJson.instance.List_Shop_03_Ruby[5].shop_get_ruby_bonus;
                UserDataScript.instance.Update_Add_Gem(Get_Ruby);
                Product_Name = "Ruby_25000";
                Product_Purchase = "Ruby";
                break;
        }
        // The ad path already opened a reward popup, so only store purchases get the completion
        // notice.
        if (item_index != 130000)
        {
            UI_Notice.instance.Open_Notice_Popup("구매가 완료되었습니다");
        }
        // A separate server call supplies the log timestamp for every case.
        BackendReturnObject BRO2 = Backend.Utils.GetServerTime();
        string time2 = BRO2.GetReturnValuetoJSON()["utcTime"].ToString();

        Param param = new Param();
        param.Add("Product_Name", Product_Name);
        param.Add("Product_Buy_Time", time2);
        param.Add("Product_Purchase", Product_Purchase);
        Backend.GameInfo.InsertLog("Shop - Ruby", param);
    }

    public void Buy_Complete_04_Item(int item_index)
    {
        string Product_Name = string.Empty;
        string Product_Purchase = string.Empty;
        switch (item_index)
        {
            case 140000:
                BackendReturnObject BRO = Backend.Utils.GetServerTime();
                string time = BRO.GetReturnValuetoJSON()["utcTime"].ToString();
                // The gold ad uses slot 1 and the key ad slot 2, restarting their 900-second
                // cooldowns the same way as the ruby ad.
                AdsTimeJson.instance.List_AdsCooltime[1].ads_cooltime = time;
                AdsTimeJson.instance.SaveAdsTimeJson();
                m_List_Item[0].GetComponent<UI_Shop_Ads>().Ads_Cooltime = (int)Get_AdsTime(1);
                // Gold is calculated once so the granted amount and the amount shown in the popup
                // match.
                double GetGold = ValueCalculation.Calculation_Get_Ads_Gold();
                UserDataScript.instance.Update_Add_Ticket(1);
                UserDataScript.instance.Update_Add_Gold(GetGold);
                UI_Popup_Confirm.instance._Open_Confirm_to_Reward(1, GetGold);
                Product_Name = "Ads_Gold";
                Product_Purchase = "Ads";
                break;
            case 140001:
                BackendReturnObject BRO2 = Backend.Utils.GetServerTime();
                string time2 = BRO2.GetReturnValuetoJSON()["utcTime"].ToString();
                AdsTimeJson.instance.List_AdsCooltime[2].ads_cooltime = time2;
                AdsTimeJson.instance.SaveAdsTimeJson();
                m_List_Item[1].GetComponent<UI_Shop_Ads>().Ads_Cooltime = (int)Get_AdsTime(2);
                UserDataScript.instance.Update_Add_Ticket(1);
                UserDataScript.instance.Update_Add_GoldKey(1);
                UI_Popup_Confirm.instance._Open_Confirm_to_Reward(2, 1);
                Product_Name = "Ads_Key";
                Product_Purchase = "Ads";
                break;
            case 140002:
                UserDataScript.instance.Update_Add_Gold(ValueCalculation.Calculation_Get_Ruby_Gold());
                Product_Name = "Gold";
                Product_Purchase = "Ruby";
                break;
            case 140003:
                BuffSystem.instance.Buy_Buff((int)eBuffType.eBuffType_Speed, 3, 1800);
                Product_Name = "Buff_X3_Speed";
                Product_Purchase = "Ruby";
                break;
            case 140004:
                BuffSystem.instance.Buy_Buff((int)eBuffType.eBuffType_Atk, 3, 1800);
                Product_Name = "Buff_X3_Atk";
                Product_Purchase = "Ruby";
                break;
            case 140005:
                BuffSystem.instance.Buy_Buff((int)eBuffType.eBuffType_Item, 3, 1800);
                Product_Name = "Buff_X3_Gold";
                Product_Purchase = "Ruby";
                break;
        }

        // Both ad cases show a reward popup instead of the completion notice.
        if (item_index != 140000 && item_index != 140001)
        {
            UI_Notice.instance.Open_Notice_Popup("구매가 완료되었습니다");
        }

        BackendReturnObject BRO3 = Backend.Utils.GetServerTime();
        string time3 = BRO3.GetReturnValuetoJSON()["utcTime"].ToString();

        Param param = new Param();
        param.Add("Product_Name", Product_Name);
        param.Add("Product_Buy_Time", time3);
        param.Add("Product_Purchase", Product_Purchase);
        Backend.GameInfo.InsertLog("Shop - Item", param);
    }

    public void Buy_Complete_05_Premium(int item_index)
    {
        string Product_Name = string.Empty;
        string Product_Purchase = string.Empty;
        switch (item_index)
        {
            // Premium rewards are fixed amounts in code, not read from ShopDataJson, and no
            // purchase counts are kept.
            case 150000:
                UserDataScript.instance.Update_Add_GoldKey(5);
                Product_Name = "Key_5";
                Product_Purchase = "Ruby";
                break;
            case 150001:
                UserDataScript.instance.Update_Add_GoldKey(15);
                Product_Name = "Key_15";
                Product_Purchase = "Ruby";
                break;
            case 150002:
                UserDataScript.instance.Update_Add_GoldKey(1);
                Product_Name = "Key_1";
                Product_Purchase = "Ticket";
                break;
            case 150003:
                UserDataScript.instance.Update_Add_Gem(150);
                Product_Name = "Ruby_150";
                Product_Purchase = "Ticket";
                break;
            case 150004:
                UserDataScript.instance.Update_Add_Gem(450);
                Product_Name = "Ruby_450";
                Product_Purchase = "Ticket";
                break;
            case 150005:
                UserDataScript.instance.Update_Add_Gem(990);
                Product_Name = "Ruby_990";
                Product_Purchase = "Ticket";
                break;
        }
        UI_Notice.instance.Open_Notice_Popup("구매가 완료되었습니다");
        BackendReturnObject BRO = Backend.Utils.GetServerTime();
        string time = BRO.GetReturnValuetoJSON()["utcTime"].ToString();

        Param param = new Param();
        param.Add("Product_Name", Product_Name);
        param.Add("Product_Buy_Time", time);
        param.Add("Product_Purchase", Product_Purchase);
        Backend.GameInfo.InsertLog("Shop - Premium", param);
    }

    /// <summary>
    /// Runs the same check on the Daeng, Beagle, French and Schnauzer lists: owned (costume_get 1)
    /// adds addRuby to Get_Ruby; unowned (0) sets it owned at level 1 and updates the costume UI;
    /// other values change nothing. Example: owned in three lists with addRuby 800 adds 2400 and
    /// grants one costume.
    /// </summary>
    public void Buy_Costume(int id, int addRuby)
    {
        if (CostumeDataJson.instance.Costume_01_Daeng_List[id].costume_get == 1)
        {
            Get_Ruby += addRuby;
        }
        else if (CostumeDataJson.instance.Costume_01_Daeng_List[id].costume_get == 0)
        {
            CostumeDataJson.instance.Costume_01_Daeng_List[id].costume_get = 1;
            CostumeDataJson.instance.Costume_01_Daeng_List[id].costume_level = 1;
            UI_CostumeList.instance.m_List_Daeng_Costume[id].GetComponent<CostumeData>().BuyCostume();
        }

        if (CostumeDataJson.instance.Costume_02_Beagle_List[id].costume_get == 1)
        {
            Get_Ruby += addRuby;
        }
        else if (CostumeDataJson.instance.Costume_02_Beagle_List[id].costume_get == 0)
        {
            CostumeDataJson.instance.Costume_02_Beagle_List[id].costume_get = 1;
            CostumeDataJson.instance.Costume_02_Beagle_List[id].costume_level = 1;
            UI_CostumeList.instance.m_List_Beagle_Costume[id].GetComponent<CostumeData>().BuyCostume();
        }

        if (CostumeDataJson.instance.Costume_03_French_List[id].costume_get == 1)
        {
            Get_Ruby += addRuby;
        }
        else if (CostumeDataJson.instance.Costume_03_French_List[id].costume_get == 0)
        {
            CostumeDataJson.instance.Costume_03_French_List[id].costume_get = 1;
            CostumeDataJson.instance.Costume_03_French_List[id].costume_level = 1;
            UI_CostumeList.instance.m_List_French_Costume[id].GetComponent<CostumeData>().BuyCostume();
        }

        if (CostumeDataJson.instance.Costume_04_Schnauzer_List[id].costume_get == 1) 
        {
            Get_Ruby += addRuby;
        }
        else if (CostumeDataJson.instance.Costume_04_Schnauzer_List[id].costume_get == 0) 
        {
            CostumeDataJson.instance.Costume_04_Schnauzer_List[id].costume_get = 1;
            CostumeDataJson.instance.Costume_04_Schnauzer_List[id].costume_level = 1;
            UI_CostumeList.instance.m_List_Schnauzer_Costume[id].GetComponent<CostumeData>().BuyCostume();
        }

        // Costume data is saved once, after all four lists are handled.
        CostumeDataJson.instance.SaveJson();
    }

    /// <summary>
    /// 0rubygetAds 1goldgetAds 2keygetAds
    /// </summary>
    public double Get_AdsTime(int ads)
    {
        // Returns the remaining seconds of a 900-second cooldown; an empty stored start time means
        // the ad is ready and returns 0.
        double Fix_time = 0;
        //서버시간
        BackendReturnObject BRO = Backend.Utils.GetServerTime();
        string time = BRO.GetReturnValuetoJSON()["utcTime"].ToString();
        DateTime getTime = DateTime.Parse(time);
        DateTime lastChargeTime;
        lastChargeTime = new DateTime();
        if (AdsTimeJson.instance.List_AdsCooltime[ads].ads_cooltime != string.Empty)
        {
            lastChargeTime = DateTime.Parse(AdsTimeJson.instance.List_AdsCooltime[ads].ads_cooltime);
        }
        else
        {
            return Fix_time = 0;
        }
        // Example: stored 10:00:00, server 10:05:30.7 gives 330.7 s elapsed, truncated to 330, so
        // 570 is returned; at 900 s or more it returns 0. A stored time later than server time
        // makes elapsed negative and the result above 900.
        TimeSpan elapsedTime = getTime - lastChargeTime;
        if (elapsedTime.TotalSeconds >= 900)
        {
            return Fix_time = 0;
        }
        else if (elapsedTime.TotalSeconds < 900)
        {
            var remaining = 900 - ((int)elapsedTime.TotalSeconds);
            return Fix_time = remaining;
        }
        return Fix_time;
    }
}
