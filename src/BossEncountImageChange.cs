/*
 * Swaps the attached UI Image between encountImage[0] and encountImage[1] each time the
 * accumulated frame time passes time_delay. Init_Encount restarts the timer and frame and sets the
 * swap interval to 0.15 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossEncountImageChange : MonoBehaviour
{
    public float time_start;
    public float time_delay;

    private int id;

    public Sprite[] encountImage;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        time_start += Time.deltaTime;

        if (time_start > time_delay) 
        {
            if (id == 0)
            {
                id = 1;
            }
            else if ( id == 1)
            {
                id = 0;
            }

            // id only ever takes 0 or 1, so encountImage needs at least two sprites.
            this.GetComponent<Image>().sprite = encountImage[id];
            time_start = 0;
        }
    }

    public void Init_Encount()
    {
        time_start = 0;
        time_delay = 0.15f;
        id = 0;
    }
}
