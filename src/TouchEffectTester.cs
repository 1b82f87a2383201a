/*
 * Tests touch effects. D and A step index forward and back through effects with wraparound.
 * EffectTouch spawns a copy of the selected effect under panel at the pointer position.
 */
using System.Collections.Generic;
using UnityEngine;

public class TouchEffectTester : MonoBehaviour
{
    public List<GameObject> effects;
    public GameObject panel;

    public int index;
    // Start is called before the first frame update
    void Start()
    {
        index = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.D))
        {
            index++;
            // With three effects, index moves 2 → 3 → 0. Pressing A at 0 wraps to 2.
            if(index > effects.Count - 1)
            {
                index = 0;
            }
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            index--;
            if (index < 0)
            {
                index = effects.Count - 1;
            }
        }
    }

    public void EffectTouch()
    {
        // Assigning to Vector2 drops the camera's z, and the effect's z is set to -1 below.
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        GameObject effect = Instantiate(effects[index]);
        effect.transform.SetParent(panel.transform);
        effect.transform.position = new Vector3(mousePos.x, mousePos.y, -1f);
        effect.SetActive(true);

        Debug.Log("Touch");
    }
}
