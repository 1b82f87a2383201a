using UnityEngine;

/// <summary>
/// While the mouse button or touch is held, it locks onto any collider tagged "Monster" under the
/// pointer.
/// </summary>
public class Dungeon_Target_Raycast : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        
        
        
    }

    // Update is called once per frame
    void Update()
    {
        
        //레이캐스트를 통해 몬스터에 닿았을때, 해당 몬스터의 id를 타겟으로 변수에 저장하여, 해당 몬스터를 공격하도록 지시하는 시스템.
        if (Input.GetMouseButton(0))
        {
            
            Vector2 clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero direction with zero distance only tests the point itself, which works as a 2D
            // point pick.
            RaycastHit2D hit = Physics2D.Raycast(clickPos, Vector2.zero, 0.0f);

            if(hit.collider != null && hit.collider.tag == "Monster"){
                
                Debug.Log("Target Locked");
                hit.collider.GetComponent<Dungeon_Monster_Status>().TargetLocked();

            } else {

                Debug.Log("Not Touch Field");

            }
            
        }
    }
}
