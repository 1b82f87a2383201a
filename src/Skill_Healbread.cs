/*
 * Animates a heal bread pickup: it hops up 0.3 units in a single 0.7 s jump, then applies the
 * clicker heal while fading out over 0.5 s, and deactivates once it has faded.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Value;

public class Skill_Healbread : MonoBehaviour
{    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Active_Healbread()
    {
        transform.DOJump(new Vector2(transform.position.x, transform.position.y + 0.3f), 1.0f, 1, 0.7f, false)
            .OnComplete(Eat_Healbread);
    }

    void Eat_Healbread()
    {
        gameObject.GetComponent<SpriteRenderer>().DOFade(0.0f, 0.5f).OnComplete(End_Healbread);
        MainClickerSystem.instance.Clicker_Heal();
    }

    void End_Healbread()
    {
        gameObject.SetActive(false);
    }
}
