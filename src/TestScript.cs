using UnityEngine;
using UnityEngine.UI;

public class TestScript : MonoBehaviour
{
    public Text t;
    
    int count = 0;

    // Start is called before the first frame update
    void Start()
    {
        // Placeholder text shown until the first T press replaces it.
        t.text = "test %S test";
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            count++;
            // skill_exp is used as a format string, so its placeholders beyond {0} and {1} would
            // throw a FormatException.
            t.text = string.Format(CharSkillDataJson.instance.m_ActiveList[0].skill_exp, count, 3);
        }
    }
}
