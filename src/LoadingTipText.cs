/*
 * Shows a random tip from the shared tip list and swaps in a new one every five seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingTipText : MonoBehaviour
{
    public Text Tips;

    private void Start()
    {
        Loading_Tip();
    }

    public void Loading_Tip()
    {
        Tips.text = TipTextJson.instance.List_Tips[Random.Range(0, TipTextJson.instance.List_Tips.Count)];

        // Reschedules itself, so the tip keeps changing while this object is active.
        Invoke("Loading_Tip", 5f);
    }
}
