/*
 * Drops the boss tile into place. It jumps 4 units above its position and turns transparent at
 * once, then slides back down over 0.7 s while fading in over 0.5 s.
 */
using UnityEngine;
using DG.Tweening;

public class TileData_Boss : MonoBehaviour
{
    private Vector2 curPos;

    public void Initialize_Tile_Boss()
    {
        curPos = new Vector2();
        curPos = this.transform.position;
        this.transform.DOMoveY(curPos.y + 4f, 0f);
        this.transform.GetComponent<SpriteRenderer>().DOFade(0f, 0);

        this.transform.DOMoveY(curPos.y, 0.7f).SetEase(Ease.Linear);
        this.transform.GetComponent<SpriteRenderer>().DOFade(1f, 0.5f);
    }
}
