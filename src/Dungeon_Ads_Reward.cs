/*
 * Keeps one instance reachable through a static field and, on request, creates the ads reward
 * popup from a prefab under its own object, initializes it once, and shows it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class Dungeon_Ads_Reward : MonoBehaviour
{
    public static Dungeon_Ads_Reward instance;
    public GameObject prefab_AdsReward;
    public GameObject m_AdsReward;
    private void Awake()
    {
        if (instance == null) instance = this;
        else if (instance != null)
        {
            Destroy(gameObject);
        }
    }
    void Start()
    {

    }

    #region AdsReward
    public void Open_AdsReward()
    {

        // The popup is built and its reward computed only on the first call; later calls just
        // reactivate it without recomputing the reward.
        if (m_AdsReward == null)
        {
            m_AdsReward = Instantiate(prefab_AdsReward);
            m_AdsReward.transform.SetParent(this.gameObject.transform);
            m_AdsReward.transform.localScale = Vector3.one;
            m_AdsReward.transform.localPosition = Vector3.zero;
            m_AdsReward.GetComponent<Dungeon_Popup_Ads_Reward>().Initialize_AdsReward();
        }
        m_AdsReward.SetActive(true);
        

    }
    #endregion
}
