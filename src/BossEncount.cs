/*
 * Plays the boss warning. Initialize_BossEncount puts both lines back at the origin and shows the
 * panel and image. It then starts three warning sounds 1.5 s apart and slides the lines apart for
 * 4 s. When the top line's tween ends, EncountClose hides the panel and image again.
 */
using UnityEngine;
using DG.Tweening;

public class BossEncount : MonoBehaviour
{
    public static BossEncount instance;

    public GameObject Panel_Encount;
    public GameObject Image_Boss;
    public GameObject Top_Line;
    public GameObject Bottom_Line;

    private int soundCount = 0;

    /// <summary>
    /// The first instance stays in the static field, and any later copy destroys its own
    /// GameObject.
    /// </summary>
    private void Awake()
    {
        if (instance == null) 
        {
            instance = this;
        }else if (instance !=null)
        {
            Destroy(this.gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    public void Initialize_BossEncount()
    {
        Top_Line.transform.localPosition = new Vector2(0, 0);
        Bottom_Line.transform.localPosition = new Vector2(0, 0);
        
        Panel_Encount.SetActive(true);
        Image_Boss.SetActive(true);

        Image_Boss.GetComponent<BossEncountImageChange>().Init_Encount();
        
        // The count is reset before the first call. EncountSound then reschedules itself by name
        // every 1.5 s, so it plays exactly three times per encount.
        soundCount = 0;

        EncountSound();
        // Only the top line's tween closes the panel. Both tweens last 4 s, so they finish
        // together.
        Top_Line.transform.DOLocalMoveX(-425f, 4f).SetEase(Ease.Linear).OnComplete(EncountClose);
        Bottom_Line.transform.DOLocalMoveX(425f, 4f).SetEase(Ease.Linear);
    }

    private void EncountSound() 
    {
        if (soundCount < 3) 
        {
            MainSoundManager.instance._Effect_Stage_Boss_Warning_Sound();
            soundCount++;
            this.Invoke("EncountSound", 1.5f);
        }
    }

    private void EncountClose() 
    {
        Panel_Encount.SetActive(false);
        Image_Boss.SetActive(false);
    }
}
