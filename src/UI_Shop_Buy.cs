/*
 * Opens a single purchase confirmation popup for a shop item, creating it from a prefab on first
 * use and reusing it afterwards. Each call writes the item id and price into the popup's
 * UI_Popup_Shop_Buy component, shows it and registers it with ExitManager.
 */
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Value;

public class UI_Shop_Buy : MonoBehaviour
{
    public static UI_Shop_Buy instance;
    public GameObject prefab_Popup_buy;
    public GameObject m_Popup_buy;
    // Start is called before the first frame update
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

    private void Start()
    {
        
    }

    public void Open_Popup_Buy(int id, int price)
    {
        // The popup is built only once. Later calls just overwrite id and price on the existing
        // instance.
        if (m_Popup_buy == null)
        {
            m_Popup_buy = Instantiate(prefab_Popup_buy);
            m_Popup_buy.transform.SetParent(transform);
            m_Popup_buy.transform.localScale = Vector3.one;
            m_Popup_buy.transform.localPosition = Vector3.one;
        }
        m_Popup_buy.GetComponent<UI_Popup_Shop_Buy>().id = id;
        m_Popup_buy.GetComponent<UI_Popup_Shop_Buy>().price = price;
        m_Popup_buy.gameObject.SetActive(true);
        // The shown popup is handed to ExitManager's popup list.
        ExitManager.instance.InsertPopup(m_Popup_buy);
    }
}
