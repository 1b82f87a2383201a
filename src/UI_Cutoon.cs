/*
 * Opens a story comic popup by index. The popup is made from the matching prefab on first use and
 * reused after that, and its UI_CutoonPage is reset to the first page before it is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Cutoon : MonoBehaviour
{
    public static UI_Cutoon instance;
    public List<GameObject> prefab_Cutoons;
    public List<GameObject> m_Cutoons;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(this.gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    public void Initialze_Cutoon(int index)
    {
        // 컷툰 팝업 존재하지 않는 경우 생성
        if (m_Cutoons[index] == null)
        {
            m_Cutoons[index] = Instantiate(prefab_Cutoons[index]);
            // The popup is parented here with zero position and unit scale. index must be valid in
            // both prefab_Cutoons and m_Cutoons, and each slot in m_Cutoons starts as null.
            m_Cutoons[index].transform.SetParent(transform);
            m_Cutoons[index].transform.localPosition = Vector3.zero;
            m_Cutoons[index].transform.localScale = Vector3.one;
        }
        m_Cutoons[index].GetComponent<UI_CutoonPage>()._Init_Page(index);
        m_Cutoons[index].SetActive(true);
    }
}
