using UnityEngine;
using UnityEngine.UI;

public class UI_TopPanel : MonoBehaviour
{
    public Text t_Gold;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame from the saved gold, shown with no decimals and passed through
        // ConvertValue.
        t_Gold.text = Value.ValueChange.ConvertValue(UserDataJson.instance.userData.user_gold.ToString("F0"));
    }
}
