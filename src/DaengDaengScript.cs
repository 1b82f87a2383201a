using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton controller for the dog party. It runs the portal entry, tile-by-tile movement, monster
/// and boss fights, rewards and stage advance. The coroutines it starts chain into each other, so
/// only one movement chain should be running at a time.
/// </summary>
public class DaengDaengScript : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake up. Later copies destroy themselves in Awake.
    /// </summary>
    public static DaengDaengScript instance;               // 인스턴스 선언

    //CameraMove Script
    public CameraMove m_camera;

    [Header("Dogs")]
    //현재 캐릭터가 보여주는 행동
    public DaengPhase m_Phase;

    // Daeng
    public GameObject m_DaengDaeng;

    //Dog
    public List<GameObject> m_Dogs;

    // Dog_Shadow
    public List<GameObject> m_Dogs_Shadow;

    //플레이어 체력 경고
    public GameObject m_Hp_Warning;

    // 그림자 투명도
    public float m_ShadowAlpha;

    // 이동 속도
    public float m_MoveSpeed;


    [Header("Dogs Total Status")]

    // 캐릭터들 체력바
    public GameObject dogsHpBar;

    // 캐릭터들 Total HP
    public double m_dogsMaxHp;

    // 캐릭터들 Total Hp
    public double m_dogsHp;

    // 캐릭터들 Total Attck + DPS
    public double m_dogsAtk;


    [Header("Monster HP bar")]

    // 캐릭터들이 공격할 몬스터 체력바
    public GameObject monsterHpBar;


    // 보스일 때 몬스터 체력바
    public GameObject monsterHpBar_Boss;

    // 샌드백
    public GameObject m_Sandback;


    [Header("Shaodw")]

    // 다였다 그림자
    public GameObject Daeng_Shadow;

    // APC 그림자
    public List<GameObject> APC_Shadows;


    [Header("Boss Block Postion")]
    // 보스전 캐릭터 위치
    public List<GameObject> bossBattleBlock;


    [Header("Reward")]
    public int m_rewardCount;

    /// <summary>
    /// When true, the next MovingCheck runs Tap_Move instead of Auto_Move.
    /// </summary>
    public bool isMove;
    /// <summary>
    /// Guards against starting a second move coroutine while one step is still in flight. It starts
    /// true, so nothing moves until Initialize_Move clears it.
    /// </summary>
    public bool isMoving;
    /// <summary>
    /// Seconds left in the tap-move window. Update counts it down and returns control to auto
    /// movement at zero.
    /// </summary>
    public float Tap_Time;

    /// <summary>
    /// A duplicate instance destroys its own GameObject, so any other components on that object go
    /// with it.
    /// </summary>
    private void Awake()
    {
        if (instance == null) // instance가 null 일 때
        {
            instance = this; // 자신을 참조하도록 함
        }
        else if (instance != null) // instance가 자신이 아닌 다른 객체를 참조하고 있을 시
        {
            Destroy(gameObject); // 중복으로 생성된 객체를 제거함.
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        isMove = false;
        isMoving = true;
        Tap_Time = 0;
    }
    /// <summary>
    /// A tap step leaves Tap_Time set instead of waiting. Once it runs out, isMove drops back to
    /// false and MovingCheck resumes auto movement from this frame.
    /// </summary>
    private void Update()
    {
        if (Tap_Time > 0)
        {
            Tap_Time -= Time.deltaTime;
            if (Tap_Time <= 0)
            {
                isMove = false;
                Tap_Time = 0;

                MovingCheck();
            }
        }
    }



   

    /// <summary>
    /// 캐릭터들 스텟 초기화 시키기
    /// </summary>
    public void Initialize_Status()
    {
        // m_Dogs and DogDataJson.dogDataList are read by the same index. Both must list the dogs
        // in the same order, and dogDataList needs at least m_Dogs.Count entries.
        for (int i = 0; i < m_Dogs.Count; i++)
        {
            if (DogDataJson.instance.dogDataList[i].ch_get == 1)
            {
                m_Dogs[i].GetComponent<DaengStatus>().Initialize_Status();
            }
        }
        Initialize_HP();

        // m_MoveSpeed is the delay in seconds between steps, not a speed. Each bonus is a fraction
        // of the 0.5 s base and is subtracted, so larger bonuses give shorter waits. For example,
        // factors of 0.1, 0.05 and 0.05 give 0.5 - 0.05 - 0.025 - 0.025 = 0.4 s.
        float standard_moveSpeed = 0.5f;

        // 트레저 속도 증가 영향
        float treasure_increase_move_speed = standard_moveSpeed * Value.ValueCalculation.Calculation_Treasure_Material_07_Increase_MoveSpeed(TreasureDataJson.instance.treasureList[6].treasure_lv);
        // 프렌치 스킬 속도 증가 영향
        float skill_french_increase_move_speed = standard_moveSpeed * Value.ValueCalculation.Calculation_Skill_French_Passive_04_HighSpeed(CharSkillDataJson.instance.m_Passive_French_List[3].skill_level);
        // 다하회 속도 증가 영향 (확률)
        double costume_daeng_increase_move_speed_rate = standard_moveSpeed * Value.ValueCalculation.Calculation_Costume_Daeng_03_HahoeMask_Challenge_Increase_MoveSpeed(CostumeDataJson.instance.Costume_01_Daeng_List[11].costume_level);

        // If the bonus fractions add up to 1 or more, this comes out at zero or below, and every
        // wait that uses it finishes at once.
        m_MoveSpeed = standard_moveSpeed - treasure_increase_move_speed - skill_french_increase_move_speed - (float)costume_daeng_increase_move_speed_rate;
    }

    /// <summary>
    /// Rebuilds party totals from the owned dogs only and refills current HP to the new maximum.
    /// Use Update_HP to keep the current HP instead.
    /// </summary>
    public void Initialize_HP()
    {
        m_dogsMaxHp = 0;
        m_dogsAtk = 0;

        for (int i = 0; i < m_Dogs.Count; i++)
        {
            if (DogDataJson.instance.dogDataList[i].ch_get == 1)
            {
                m_dogsMaxHp += m_Dogs[i].GetComponent<DaengStatus>().m_maxHP;
                m_dogsAtk += m_Dogs[i].GetComponent<DaengStatus>().m_atk;
            }
        }
        // Refill happens here, after the sums, so the bar starts full at the new maximum.
        m_dogsHp = m_dogsMaxHp;
        dogsHpBar.GetComponent<DaengHpBar>().MaxValue = m_dogsMaxHp;
        dogsHpBar.GetComponent<DaengHpBar>().Value = (float)m_dogsHp;
    }
    /// <summary>
    /// Recomputes dog stats and the step delay during play. Unlike Initialize_Status, it keeps the
    /// current party HP through Update_HP.
    /// </summary>
    public void Update_Status()
    {
        for (int i = 0; i < m_Dogs.Count; i++)
        {
            if (DogDataJson.instance.dogDataList[i].ch_get == 1)
            {
                m_Dogs[i].GetComponent<DaengStatus>().Initialize_Status();
            }
        }

        float standard_moveSpeed = 0.5f;

        // 트레저 속도 증가 영향
        float treasure_increase_move_speed = standard_moveSpeed * Value.ValueCalculation.Calculation_Treasure_Material_07_Increase_MoveSpeed(TreasureDataJson.instance.treasureList[6].treasure_lv);
        // 프렌치 스킬 속도 증가 영향
        float skill_french_increase_move_speed = standard_moveSpeed * Value.ValueCalculation.Calculation_Skill_French_Passive_04_HighSpeed(CharSkillDataJson.instance.m_Passive_French_List[3].skill_level);
        // 다하회 속도 증가 영향 (확률)
        double costume_daeng_increase_move_speed_rate = standard_moveSpeed * Value.ValueCalculation.Calculation_Costume_Daeng_03_HahoeMask_Challenge_Increase_MoveSpeed(CostumeDataJson.instance.Costume_01_Daeng_List[11].costume_level);

        // Same sign rule as in Initialize_Status: bonuses shorten the wait between steps.
        m_MoveSpeed = standard_moveSpeed - treasure_increase_move_speed - skill_french_increase_move_speed - (float)costume_daeng_increase_move_speed_rate;

        Update_HP();
    }

    /// <summary>
    /// Recomputes max HP and attack, but m_dogsHp is left as it was. Current HP can therefore sit
    /// above or below the new maximum until something refills it.
    /// </summary>
    public void Update_HP()
    {
        m_dogsMaxHp = 0;
        m_dogsAtk = 0;

        for (int i = 0; i < m_Dogs.Count; i++)
        {
            if (DogDataJson.instance.dogDataList[i].ch_get == 1)
            {
                m_dogsMaxHp += m_Dogs[i].GetComponent<DaengStatus>().m_maxHP;
                m_dogsAtk += m_Dogs[i].GetComponent<DaengStatus>().m_atk;
            }
        }

        dogsHpBar.GetComponent<DaengHpBar>().MaxValue = m_dogsMaxHp;
        dogsHpBar.GetComponent<DaengHpBar>().Value = (float)m_dogsHp;
    }
    /// <summary>
    /// 캐릭터 블럭 위 이동
    /// </summary>
    public IEnumerator Initialize_Move()
    {
        // A restart after a death keeps the running clear time; any other entry starts timing
        // again from zero.
        if (m_Phase != DaengPhase.Dead)
            GameTestScript.instance.clearTime = 0;

        //플레이어가 이동하는 행동
        //캐릭터 액티브 카운트 증가
        int active_count = 0;
        //보유중인 동료로 활성화 전환
        for (int i = 0; i < DogDataJson.instance.dogDataList.Count; i++)
        {
            // A dog with ch_get other than 0 or 1 keeps whatever active state it already had and
            // is not counted.
            if (DogDataJson.instance.dogDataList[i].ch_get == 0)
            {
                m_Dogs[i].SetActive(false);
            }
            else if (DogDataJson.instance.dogDataList[i].ch_get == 1)
            {
                m_Dogs[i].SetActive(true);
                active_count++;
            }
        }
        GameManager.instance.m_ActiveCount = active_count;

        m_Phase = DaengPhase.Waiting;
        isMoving = true;

        // 포탈 연출
        GameManager.instance.m_Portal.transform.DOMove(new Vector2(MapDataManager.instance.List_BlockPos[0].x, MapDataManager.instance.List_BlockPos[0].y + 1.25f), 0, false);
        GameManager.instance.m_Portal.SetActive(true);
        MainSoundManager.instance._Effect_Stage_Portal_Sound();

        // 이동속도(초) = 이동속도 / 버프
        float moveTime = m_MoveSpeed / BuffSystem.instance.m_buffSpeed;

        // 이동 중심 위치 송출 < 시작 위치 !(중!) >
        Vector2 startPos = MapDataManager.instance.List_BlockPos[0];

        // Dog 이동 시작 사운드
        MainSoundManager.instance._Effect_Char_Move_Sound();

        // 포탈 연출 용 위치 초기화
        for (int i = 0; i < m_Dogs.Count; i++)
        {
            // Zero-duration tweens snap every dog to the portal spot, fully transparent, so they
            // can fade in one at a time as they leave it.
            m_Dogs[i].GetComponent<SpriteRenderer>().DOFade(0, 0);
            m_Dogs[i].transform.DOMove(new Vector2(startPos.x, startPos.y + 1.8f), 0);
            m_Dogs_Shadow[i].GetComponent<SpriteRenderer>().DOFade(0, 0);
        }
        // 맨 앞 타일 제거 (시작 지점에서 통과 한 타일)
        MapDataManager.instance.List_CurBlocks.RemoveAt(0);
        MapDataManager.instance.List_BlockPos.RemoveAt(0);

        // 시간동안 대기 후 아래 코드 실행
        yield return new WaitForSeconds(moveTime);

        // -  멍이 다다음 블럭 위치  - ///
        Vector2 pos_1 = MapDataManager.instance.List_BlockPos[0];

        // 멍이 플립해주기

        if (m_Dogs[0].transform.position.x > pos_1.x)
        {
            m_Dogs[0].GetComponent<SpriteRenderer>().flipX = true;
        }
        else if (m_Dogs[0].transform.position.x < pos_1.x)
        {
            m_Dogs[0].GetComponent<SpriteRenderer>().flipX = false;
        }

        // Tween 이펙트 실행
        m_Dogs[0].GetComponent<SpriteRenderer>().DOFade(1, 0.5f);
        m_Dogs[0].transform.DOJump(new Vector3(pos_1.x, pos_1.y + 1.8f, -0.1f), 0.5f, 1, 0.2f);
        
        // 멍 이펙트 및 그림자 재생
        m_Dogs_Shadow[0].GetComponent<SpriteRenderer>().DOFade(m_ShadowAlpha, 0.2f);



        // 맨 앞 타일 제거 (시작 지점에서 통과 한 타일)
        MapDataManager.instance.List_CurBlocks.RemoveAt(0);
        MapDataManager.instance.List_BlockPos.RemoveAt(0);

        // 이동속도(초) = 이동속도 / 버프
        yield return new WaitForSeconds(moveTime);


        // 튜토리얼
        if (TutorialDataJson.instance.Tuto_Data_01[0].tutorial_get == 0)
        {
            UI_Tutorial.instance.Open_Tutorial(0);
        }


        // Dog 이동 사운드
        MainSoundManager.instance._Effect_Char_Move_Sound();

        //다음 포지션 선정
        Vector2 pos_2 = MapDataManager.instance.List_BlockPos[0];

        // 멍이 플립해주기
        if (m_Dogs[0].transform.position.x > pos_2.x)
        {
            m_Dogs[0].GetComponent<SpriteRenderer>().flipX = true;
        }
        else if (m_Dogs[0].transform.position.x < pos_2.x)
        {
            m_Dogs[0].GetComponent<SpriteRenderer>().flipX = false;
        }

        m_Dogs_Shadow[0].GetComponent<SpriteRenderer>().DOFade(0, 0.1f);
        m_Dogs[0].transform.DOJump(new Vector3(pos_2.x, pos_2.y + 1.8f, -0.1f), 0.5f, 1, 0.2f);
        m_Dogs_Shadow[0].GetComponent<SpriteRenderer>().DOFade(m_ShadowAlpha, 0.2f);

        GameObject go_Move_1 = Pooling_Effect.instance.GetPooled_Effect_Char_Move();
        go_Move_1.transform.position = new Vector2(m_Dogs[0].transform.position.x, m_Dogs[0].transform.position.y - 1.0f);
        go_Move_1.SetActive(true);
        // The 0.05 s gaps stagger the hops so the dogs do not land at the same moment.
        yield return new WaitForSeconds(0.05f);




        ////////////////////이동시 카메라가 이동하는 x값//////////////////////////
        m_camera.bStart = true;



        // 비글 플립
        if (m_Dogs[1].transform.position.x > pos_1.x)
        {
            m_Dogs[1].GetComponent<SpriteRenderer>().flipX = true;
        }
        else if (m_Dogs[1].transform.position.x < pos_1.x)
        {
            m_Dogs[1].GetComponent<SpriteRenderer>().flipX = false;
        }

        // The fade and jump are skipped for an unowned dog. Its flip above is still set; that has
        // no visible effect while it is inactive.
        if (m_Dogs[1].activeInHierarchy)
        {
            m_Dogs[1].GetComponent<SpriteRenderer>().DOFade(1, 0.5f);
            m_Dogs[1].transform.DOJump(new Vector3(pos_1.x, pos_1.y + 1.8f, -0.1f), 0.5f, 1, 0.2f);

            m_Dogs_Shadow[1].GetComponent<SpriteRenderer>().DOFade(m_ShadowAlpha, 0.2f);
        }


        // 맨 앞 타일 제거 (시작 지점에서 통과 한 타일)
        MapDataManager.instance.List_CurBlocks.RemoveAt(0);
        MapDataManager.instance.List_BlockPos.RemoveAt(0);


        // 이동속도(초) = 이동속도 / 버프
        yield return new WaitForSeconds(moveTime);



        // 멍 

        MainSoundManager.instance._Effect_Char_Move_Sound();

        //다음 포지션 선정
        Vector2 pos_3 = MapDataManager.instance.List_BlockPos[0];

        // 멍
        if (m_Dogs[0].transform.position.x > pos_3.x)
        {
            m_Dogs[0].GetComponent<SpriteRenderer>().flipX = true;
        }
        else if (m_Dogs[0].transform.position.x < pos_3.x)
        {
            m_Dogs[0].GetComponent<SpriteRenderer>().flipX = false;
        }

        m_Dogs_Shadow[0].GetComponent<SpriteRenderer>().DOFade(0, 0.1f);
        m_Dogs[0].transform.DOJump(new Vector3(pos_3.x, pos_3.y + 1.8f, -0.1f), 0.5f, 1, 0.2f);
        m_Dogs_Shadow[0].GetComponent<SpriteRenderer>().DOFade(m_ShadowAlpha, 0.2f);

        GameObject go_Move_2 = Pooling_Effect.instance.GetPooled_Effect_Char_Move();
        go_Move_2.transform.position = new Vector2(m_Dogs[0].transform.position.x, m_Dogs[0].transform.position.y - 1.0f);
        go_Move_2.SetActive(true);
        yield return new WaitForSeconds(0.05f);


        // 비글
        if (m_Dogs[1].transform.position.x > pos_2.x)
        {
            m_Dogs[1].GetComponent<SpriteRenderer>().flipX = true;
        }
        else if (m_Dogs[1].transform.position.x < pos_2.x)
        {
            m_Dogs[1].GetComponent<SpriteRenderer>().flipX = false;
        }

        // These tweens also run on an unowned dog. Only the dust effect depends on
        // activeInHierarchy.
        m_Dogs_Shadow[1].GetComponent<SpriteRenderer>().DOFade(0, 0.1f);
        m_Dogs[1].transform.DOJump(new Vector3(pos_2.x, pos_2.y + 1.8f, -0.1f), 0.5f, 1, 0.2f);
        m_Dogs_Shadow[1].GetComponent<SpriteRenderer>().DOFade(m_ShadowAlpha, 0.2f);

        if (m_Dogs[1].activeInHierarchy)
        {
            GameObject go_Move_3 = Pooling_Effect.instance.GetPooled_Effect_Char_Move();
            go_Move_3.transform.position = new Vector2(m_Dogs[1].transform.position.x, m_Dogs[1].transform.position.y - 1.0f);
            go_Move_3.SetActive(true);
        }

        yield return new WaitForSeconds(0.05f);


        // 슈나 플립
        if (m_Dogs[2].transform.position.x > pos_1.x)
        {
            m_Dogs[2].GetComponent<SpriteRenderer>().flipX = true;
        }
        else if (m_Dogs[2].transform.position.x < pos_1.x)
        {
            m_Dogs[2].GetComponent<SpriteRenderer>().flipX = false;
        }


        // The third and fourth dogs are tweened out of the portal even when inactive. This keeps
        // their transforms in line with the others for later follow-the-leader moves.
        m_Dogs[2].GetComponent<SpriteRenderer>().DOFade(1, 0.5f);
        m_Dogs[2].transform.DOJump(new Vector3(pos_1.x, pos_1.y + 1.8f, -0.1f), 0.5f, 1, 0.2f);
        m_Dogs_Shadow[2].GetComponent<SpriteRenderer>().DOFade(m_ShadowAlpha, 0.2f);



        // 맨 앞 타일 제거 (시작 지점에서 통과 한 타일)
        MapDataManager.instance.List_CurBlocks.RemoveAt(0);
        MapDataManager.instance.List_BlockPos.RemoveAt(0);



        yield return new WaitForSeconds(moveTime);



        MainSoundManager.instance._Effect_Char_Move_Sound();
        //다음 포지션 선정
        Vector2 pos_4 = MapDataManager.instance.List_BlockPos[0];


        // 멍
        if (m_Dogs[0].transform.position.x > pos_4.x)
        {
            m_Dogs[0].GetComponent<SpriteRenderer>().flipX = true;
        }
        else if (m_Dogs[0].transform.position.x < pos_4.x)
        {
            m_Dogs[0].GetComponent<SpriteRenderer>().flipX = false;
        }

        m_Dogs_Shadow[0].GetComponent<SpriteRenderer>().DOFade(0, 0.1f);
        m_Dogs[0].transform.DOJump(new Vector3(pos_4.x, pos_4.y + 1.8f, -0.1f), 0.5f, 1, 0.2f);
        m_Dogs_Shadow[0].GetComponent<SpriteRenderer>().DOFade(m_ShadowAlpha, 0.2f);

        GameObject go_Move_4 = Pooling_Effect.instance.GetPooled_Effect_Char_Move();
        go_Move_4.transform.position = new Vector2(m_Dogs[0].transform.position.x, m_Dogs[0].transform.position.y - 1.0f);
        go_Move_4.SetActive(true);
        yield return new WaitForSeconds(0.05f);


        // 비글
        if (m_Dogs[1].transform.position.x > pos_3.x)
        {
            m_Dogs[1].GetComponent<SpriteRenderer>().flipX = true;
        }
        else if (m_Dogs[1].transform.position.x < pos_3.x)
        {
            m_Dogs[1].GetComponent<SpriteRenderer>().flipX = false;
        }

        m_Dogs_Shadow[1].GetComponent<SpriteRenderer>().DOFade(0, 0.1f);
        m_Dogs[1].transform.DOJump(new Vector3(pos_3.x, pos_3.y + 1.8f, -0.1f), 0.5f, 1, 0.2f);
        m_Dogs_Shadow[1].GetComponent<SpriteRenderer>().DOFade(m_ShadowAlpha, 0.2f);

        if (m_Dogs[1].activeInHierarchy)
        {
            GameObject go_Move_5 = Pooling_Effect.instance.GetPooled_Effect_Char_Move();
            go_Move_5.transform.position = new Vector2(m_Dogs[1].transform.position.x, m_Dogs[1].transform.position.y - 1.0f);
            go_Move_5.SetActive(true);
        }


        yield return new WaitForSeconds(0.05f);


        // 슈나
        if (m_Dogs[2].transform.position.x > pos_2.x)
        {
            m_Dogs[2].GetComponent<SpriteRenderer>().flipX = true;
        }
        else if (m_Dogs[2].transform.position.x < pos_2.x)
        {
            m_Dogs[2].GetComponent<SpriteRenderer>().flipX = false;
        }


        m_Dogs_Shadow[2].GetComponent<SpriteRenderer>().DOFade(0, 0.1f);
        m_Dogs[2].transform.DOJump(new Vector3(pos_2.x, pos_2.y + 1.8f, -0.1f), 0.5f, 1, 0.2f);
        m_Dogs_Shadow[2].GetComponent<SpriteRenderer>().DOFade(m_ShadowAlpha, 0.2f);

        if (m_Dogs[2].activeInHierarchy)
        {
            GameObject go_Move_6 = Pooling_Effect.instance.GetPooled_Effect_Char_Move();
            go_Move_6.transform.position = new Vector2(m_Dogs[2].transform.position.x, m_Dogs[2].transform.position.y - 1.0f);
            go_Move_6.SetActive(true);
        }

        yield return new WaitForSeconds(0.05f);


        // 코기 플립
        if (m_Dogs[3].transform.position.x > pos_1.x)
        {
            m_Dogs[3].GetComponent<SpriteRenderer>().flipX = true;
        }
        else if (m_Dogs[3].transform.position.x < pos_1.x)
        {
            m_Dogs[3].GetComponent<SpriteRenderer>().flipX = false;
        }


        m_Dogs[3].GetComponent<SpriteRenderer>().DOFade(1, 0.5f);
        m_Dogs[3].transform.DOJump(new Vector3(pos_1.x, pos_1.y + 1.8f, -0.1f), 0.5f, 1, 0.2f);
        m_Dogs_Shadow[3].GetComponent<SpriteRenderer>().DOFade(m_ShadowAlpha, 0.2f);


        // 맨 앞 타일 제거 (시작 지점에서 통과 한 타일)
        MapDataManager.instance.List_CurBlocks.RemoveAt(0);
        MapDataManager.instance.List_BlockPos.RemoveAt(0);


        // 이동속도(초) = 이동속도 / 버프
        yield return new WaitForSeconds(moveTime);

        // 튜토리얼
        if (UserDataJson.instance.userData.user_refresh_num == 1 && TutorialDataJson.instance.Tuto_Data_05[TutorialDataJson.instance.Tuto_Data_05.Count - 1].tutorial_get == 0)
        {
            UI_Tutorial.instance.Open_Tutorial(4);
        }
        if (UserDataScript.instance.m_Stage == 31 && TutorialDataJson.instance.Tuto_Data_04[TutorialDataJson.instance.Tuto_Data_04.Count - 1].tutorial_get == 0)
        {
            UI_Tutorial.instance.Open_Tutorial(3);
        }

        // Clearing isMoving before MovingCheck is required; MovingCheck starts nothing while it is
        // true.
        isMoving = false;
        MovingCheck();

        // 포탈 비활성화
        GameManager.instance.m_Portal.SetActive(false);
    }

    /// <summary>
    /// 블럭 이동 가능 여부
    /// </summary>
    public void MovingCheck()
    {
        if (m_Phase != DaengPhase.Reset)
        {
            if (isMove && !isMoving)
            {
                // Every isMove/isMoving pair except "not moving" falls through with no action.
                isMove = true;
                StartCoroutine("Tap_Move");
            }
            else if (!isMove && !isMoving)
            {
                isMove = false;
                StartCoroutine("Auto_Move");
            }
        }
    }

    /// <summary>
    /// 자동  다음 블럭 이동 함수
    /// </summary>
    /// <returns></returns>
    public IEnumerator Auto_Move()
    {
        m_Phase = DaengPhase.Move;
        isMoving = true;
        // 멍이 이동 전에 보고있던 몬스터 보기
        for (int i = 0; i < m_Dogs.Count; i++)
        {
            if (m_Dogs[i].activeInHierarchy)
            {
                // Rebind resets each active dog's Animator to its default state before the hop.
                m_Dogs[i].GetComponent<Animator>().Rebind();
            }
        }

        // 다음 블럭이 몬스터 타일이 아닌 경우
        if (MapDataManager.instance.List_CurBlocks[0].GetComponent<TileData>().m_isMonster == 0)
        {
            //주인님을 따라가기 위해 비글의 현재 주인님 좌표를 받아옴
            Vector2 daengPos = Vector2.zero;

            //남은 타일이 있으면 그 타일로 계속 이동함
            if (MapDataManager.instance.List_BlockPos.Count > 0)
            {
                // The lead's position is captured before the loop because dog 0 starts moving
                // inside it, and dog 1 must land where the lead was.
                daengPos = m_Dogs[0].transform.position;

                // 캐릭터 보통 이동 사운드
                MainSoundManager.instance._Effect_Char_Move_Sound();

                for (int i = 0; i < m_Dogs.Count; i++)
                {

                    Vector2 newPos = new Vector2();
                    //다음 위치 정해주기
                    if (i == 0)
                    {
                        newPos = new Vector2(MapDataManager.instance.List_BlockPos[0].x, MapDataManager.instance.List_BlockPos[0].y + 1.8f);
                    }
                    else if (i == 1)
                    {
                        newPos = daengPos;
                    }
                    else
                    {
                        // Dogs from index 2 on take the predecessor's position at the moment it is
                        // read. By then that dog's own jump has begun.
                        newPos = m_Dogs[i - 1].transform.position;
                    }
                    //갈 위치에 따라 이미지 Flip
                    if (m_Dogs[i].transform.position.x > newPos.x)
                    {

                        m_Dogs[i].GetComponent<SpriteRenderer>().flipX = true;
                    }
                    else if (m_Dogs[i].transform.position.x < newPos.x)
                    {
                        m_Dogs[i].GetComponent<SpriteRenderer>().flipX = false;
                    }
                    m_Dogs_Shadow[i].GetComponent<SpriteRenderer>().DOFade(0, 0.1f);
                    //미세한 시간차 이동
                    yield return new WaitForSeconds(0.05f);
                    // Unlike Initialize_Move, no 1.8 offset is added here for followers, because
                    // they reuse positions that already include it. Only the lead adds it, in the
                    // i == 0 branch above.
                    m_Dogs[i].transform.DOJump(new Vector3(newPos.x, newPos.y, -0.1f), 0.5f, 1, 0.1f);
                    m_Dogs_Shadow[i].GetComponent<SpriteRenderer>().DOFade(m_ShadowAlpha, 0.2f);
                    if (m_Dogs[i].activeInHierarchy)
                    {
                        // 이펙트 재생
                        GameObject go_Move = Pooling_Effect.instance.GetPooled_Effect_Char_Move();
                        go_Move.transform.position = new Vector2(m_Dogs[i].transform.position.x, m_Dogs[i].transform.position.y - 1.0f);
                        go_Move.SetActive(true);
                    }


                }

                yield return new WaitForSeconds(0.1f);

                // An m_isItem of -1 marks a tile with no item; any other value is picked up when
                // the party lands on it.
                if (MapDataManager.instance.List_CurBlocks[0].GetComponent<TileData>().m_isItem != -1)
                {
                    //아이템 획득
                    MapDataManager.instance.List_CurBlocks[0].GetComponent<TileData>().ItemGet();
                }

                yield return new WaitForSeconds(0.01f);

                // The same check as the outer if. Nothing in between removes entries, so it passes
                // whenever the outer one did.
                if (MapDataManager.instance.List_BlockPos.Count > 0)
                {
                    //맨 앞 타일 제거(시작 지점에서 통과 한 타일)
                    MapDataManager.instance.List_CurBlocks.RemoveAt(0);
                    MapDataManager.instance.List_BlockPos.RemoveAt(0);
                    //다음 블럭 생성(보스 타일을 만들면 안되서 20번까지 생성)
                    if (GameManager.instance.m_BossCount < 20)
                    {
                        MapDataManager.instance.NextBlock();
                    }
                    // isMoving is cleared before the wait. A MovingCheck made during the wait,
                    // such as one from the Tap_Time expiry in Update, can start a second step at
                    // that point.
                    isMoving = false;
                    //이동 간격
                    yield return new WaitForSeconds(m_MoveSpeed / BuffSystem.instance.m_buffSpeed);

                    // 보스 타일 이동 전
                    if (MapDataManager.instance.List_CurBlocks.Count == 0)
                    {
                        //보스 체력 받아오기
                        StartCoroutine("Boss_Move");
                        Debug.Log("BossMove");
                    }
                    // 보스 타일 이동 전 까지 다시 이동 체크
                    else
                    {
                        MovingCheck();
                    }
                }
            }
        }
        else if (MapDataManager.instance.List_CurBlocks[0].GetComponent<TileData>().m_isMonster == 1)
        {
            //다음 블럭이 몬스터 블럭이면 전투시작
            yield return new WaitForSeconds(0.15f);
            // A reset during the 0.15 s pause cancels the fight.
            if (m_Phase != DaengPhase.Reset)
            {
                DaengFlipX();
                DaengBattle();
            }
        }
    }

    /// <summary>
    /// Same step as Auto_Move, but it does not wait and recurse. It sets Tap_Time, and Update
    /// resumes auto movement once that time has passed.
    /// </summary>
    public IEnumerator Tap_Move()
    {
        m_Phase = DaengPhase.Move;
        isMoving = true;
        // 멍이 이동 전에 보고있던 몬스터 보기
        for (int i = 0; i < m_Dogs.Count; i++)
        {
            if (m_Dogs[i].activeInHierarchy)
            {
                m_Dogs[i].GetComponent<Animator>().Rebind();
            }
        }

        // 다음 블럭이 몬스터 타일이 아닌 경우
        if (MapDataManager.instance.List_CurBlocks[0].GetComponent<TileData>().m_isMonster == 0)
        {
            //주인님을 따라가기 위해 비글의 현재 주인님 좌표를 받아옴
            Vector2 daengPos = Vector2.zero;

            //남은 타일이 있으면 그 타일로 계속 이동함
            if (MapDataManager.instance.List_BlockPos.Count > 0)
            {
                daengPos = m_Dogs[0].transform.position;

                // 캐릭터 보통 이동 사운드
                MainSoundManager.instance._Effect_Char_Move_Sound();

                for (int i = 0; i < m_Dogs.Count; i++)
                {

                    Vector2 newPos = new Vector2();
                    //다음 위치 정해주기
                    if (i == 0)
                    {
                        newPos = new Vector2(MapDataManager.instance.List_BlockPos[0].x, MapDataManager.instance.List_BlockPos[0].y + 1.8f);
                    }
                    else if (i == 1)
                    {
                        newPos = daengPos;
                    }
                    else
                    {
                        newPos = m_Dogs[i - 1].transform.position;
                    }
                    //갈 위치에 따라 이미지 Flip
                    if (m_Dogs[i].transform.position.x > newPos.x)
                    {

                        m_Dogs[i].GetComponent<SpriteRenderer>().flipX = true;
                    }
                    else if (m_Dogs[i].transform.position.x < newPos.x)
                    {
                        m_Dogs[i].GetComponent<SpriteRenderer>().flipX = false;
                    }
                    m_Dogs_Shadow[i].GetComponent<SpriteRenderer>().DOFade(0, 0.1f);
                    //미세한 시간차 이동
                    yield return new WaitForSeconds(0.05f);
                    m_Dogs[i].transform.DOJump(new Vector3(newPos.x, newPos.y, -0.1f), 0.5f, 1, 0.1f);
                    m_Dogs_Shadow[i].GetComponent<SpriteRenderer>().DOFade(m_ShadowAlpha, 0.2f);
                    if (m_Dogs[i].activeInHierarchy)
                    {
                        // 이펙트 재생
                        GameObject go_Move = Pooling_Effect.instance.GetPooled_Effect_Char_Move();
                        go_Move.transform.position = new Vector2(m_Dogs[i].transform.position.x, m_Dogs[i].transform.position.y - 1.0f);
                        go_Move.SetActive(true);
                    }


                }
                // The pause after the hops is 0.01 s here, against 0.1 s in Auto_Move, so item
                // pickup follows a tap faster.
                yield return new WaitForSeconds(0.01f);

                if (MapDataManager.instance.List_CurBlocks[0].GetComponent<TileData>().m_isItem != -1)
                {
                    //아이템 획득
                    MapDataManager.instance.List_CurBlocks[0].GetComponent<TileData>().ItemGet();
                }

                yield return new WaitForSeconds(0.01f);

                if (MapDataManager.instance.List_BlockPos.Count > 0)
                {
                    //맨 앞 타일 제거(시작 지점에서 통과 한 타일)
                    MapDataManager.instance.List_CurBlocks.RemoveAt(0);
                    MapDataManager.instance.List_BlockPos.RemoveAt(0);
                    //다음 블럭 생성(보스 타일을 만들면 안되서 20번까지 생성)
                    if (GameManager.instance.m_BossCount < 20)
                    {
                        MapDataManager.instance.NextBlock();
                    }
                    // Tap_Time uses the raw m_MoveSpeed. The buff divisor applied to auto steps is
                    // left out here.
                    Tap_Time = m_MoveSpeed;
                    isMoving = false;
                }
            }
        }
        // 다음 블럭이 몬스터 타일인 경우
        else if (MapDataManager.instance.List_CurBlocks[0].GetComponent<TileData>().m_isMonster == 1)
        {
            //다음 블럭이 몬스터 블럭이면 전투시작
            yield return new WaitForSeconds(0.15f);
            if (m_Phase != DaengPhase.Reset)
            {
                DaengFlipX();
                DaengBattle();
            }
        }
    }

    /// <summary>
    /// 리셋 (클리커에서 사용)
    /// </summary>
    public void Reset_Move()
    {
        enabled = false;
        StopAllCoroutines();
    }

    /// <summary>
    /// 보스 타일에서 멍 위치 이동
    /// </summary>
    private IEnumerator Boss_Move()
    {
        m_Phase = DaengPhase.Waiting;

        // 포탈 위치 이동 후 등장
        GameManager.instance.m_Portal.transform.DOMove(new Vector2(MapDataManager.instance.List_BlockPos[0].x, MapDataManager.instance.List_BlockPos[0].y + 1.25f), 0);
        GameManager.instance.m_Portal.SetActive(true);

        // 이름만 보스 일 뿐 < -- >
        // 보스이동속도(초) = 이동속도 / 버프
        float moveTime = 0.5f / BuffSystem.instance.m_buffSpeed;


        yield return new WaitForSeconds(moveTime);

        // 보스 부를 타일 픽 하기
        Vector2 portalPos = (MapDataManager.instance.List_BlockPos[0]);
        // 현재 멍 위치 픽 하기
        Vector2 daengPos = m_Dogs[0].transform.position;

        // 캐릭터 보통 이동 사운드
        MainSoundManager.instance._Effect_Char_Move_Sound();

        for (int i = 0; i < m_Dogs.Count; i++)
        {

            Vector2 newPos = new Vector2();
            //다음 위치 정해주기
            if (i == 0)
            {
                newPos = new Vector2(portalPos.x, portalPos.y + 1.8f);
            }
            else if (i == 1)
            {
                newPos = daengPos;
            }
            else
            {
                newPos = m_Dogs[i - 1].transform.position;
            }
            //갈 위치에 따라 이미지 Flip
            if (m_Dogs[i].transform.position.x > newPos.x)
            {

                m_Dogs[i].GetComponent<SpriteRenderer>().flipX = true;
            }
            else if (m_Dogs[i].transform.position.x < newPos.x)
            {
                m_Dogs[i].GetComponent<SpriteRenderer>().flipX = false;
            }
            m_Dogs_Shadow[i].GetComponent<SpriteRenderer>().DOFade(0, 0.1f);
            //미세한 시간차 이동
            yield return new WaitForSeconds(0.05f);
            m_Dogs[i].transform.DOJump(new Vector3(newPos.x, newPos.y, -0.1f), 0.5f, 1, 0.1f);
            if (m_Dogs[i].activeInHierarchy)
            {
                // 이펙트 재생
                GameObject go_Move = Pooling_Effect.instance.GetPooled_Effect_Char_Move();
                go_Move.transform.position = new Vector2(m_Dogs[i].transform.position.x, m_Dogs[i].transform.position.y - 1.0f);
                go_Move.SetActive(true);
            }

            // On each pass the dog landing on the portal tile fades out instead of getting its
            // shadow back, so it appears to enter the portal.
            if (i == 0)
            {
                // 첫 멍, 그림자 비활성
                m_Dogs[i].GetComponent<SpriteRenderer>().DOFade(0, 0.2f);

                MainSoundManager.instance._Effect_Stage_Portal_Sound();
            }
            else
            {
                //일정 비율 값의 그림자 값
                m_Dogs_Shadow[i].GetComponent<SpriteRenderer>().DOFade(m_ShadowAlpha, 0.2f);
            }
        }

        yield return new WaitForSeconds(moveTime);

        // 비글이 활성화 (보유) 일 때 다음 순서 (포탈 -> APC순) 로 생성
        if (m_Dogs[1].activeInHierarchy)
        {
            Vector2 beaglePos = (m_Dogs[1].transform.position);

            // 캐릭터 보통 이동 사운드
            MainSoundManager.instance._Effect_Char_Move_Sound();

            for (int i = 1; i < m_Dogs.Count; i++)
            {

                Vector2 newPos = new Vector2();
                //다음 위치 정해주기
                if (i == 1)
                {
                    newPos = new Vector2(portalPos.x, portalPos.y + 1.8f);
                }
                else if (i == 2)
                {
                    newPos = beaglePos;
                }
                else
                {
                    newPos = m_Dogs[i - 1].transform.position;
                }
                //갈 위치에 따라 이미지 Flip
                if (m_Dogs[i].transform.position.x > newPos.x)
                {

                    m_Dogs[i].GetComponent<SpriteRenderer>().flipX = true;
                }
                else if (m_Dogs[i].transform.position.x < newPos.x)
                {
                    m_Dogs[i].GetComponent<SpriteRenderer>().flipX = false;
                }
                m_Dogs_Shadow[i].GetComponent<SpriteRenderer>().DOFade(0, 0.1f);
                //미세한 시간차 이동
                yield return new WaitForSeconds(0.05f);
                m_Dogs[i].transform.DOJump(new Vector3(newPos.x, newPos.y, -0.1f), 0.5f, 1, 0.1f);
                if (i == 1)
                {
                    // 첫 멍, 그림자 비활성
                    m_Dogs[i].GetComponent<SpriteRenderer>().DOFade(0, 0.2f);

                    MainSoundManager.instance._Effect_Stage_Portal_Sound();
                }
                else
                {
                    //일정 비율 값의 그림자 값
                    m_Dogs_Shadow[i].GetComponent<SpriteRenderer>().DOFade(m_ShadowAlpha, 0.2f);
                }
            }

            yield return new WaitForSeconds(moveTime);
        }
        // 프렌치가 활성화 (보유) 일 때 다음 순서 (포탈 -> 비글 -> APC순) 로 생성
        if (m_Dogs[2].activeInHierarchy)
        {
            Vector2 frenchPos = (m_Dogs[2].transform.position);

            // 캐릭터 보통 이동 사운드
            MainSoundManager.instance._Effect_Char_Move_Sound();

            // In this pass, m_Dogs entries beyond index 3 would keep newPos at Vector2.zero and
            // jump to the origin.
            for (int i = 2; i < m_Dogs.Count; i++)
            {

                Vector2 newPos = new Vector2();
                //다음 위치 정해주기
                if (i == 2)
                {
                    newPos = new Vector2(portalPos.x, portalPos.y + 1.8f);
                }
                else if (i == 3)
                {
                    newPos = frenchPos;
                }

                //갈 위치에 따라 이미지 Flip
                if (m_Dogs[i].transform.position.x > newPos.x)
                {

                    m_Dogs[i].GetComponent<SpriteRenderer>().flipX = true;
                }
                else if (m_Dogs[i].transform.position.x < newPos.x)
                {
                    m_Dogs[i].GetComponent<SpriteRenderer>().flipX = false;
                }
                m_Dogs_Shadow[i].GetComponent<SpriteRenderer>().DOFade(0, 0.1f);
                //미세한 시간차 이동
                yield return new WaitForSeconds(0.05f);
                m_Dogs[i].transform.DOJump(new Vector3(newPos.x, newPos.y, -0.1f), 0.5f, 1, 0.1f);
                if (i == 2)
                {
                    // 첫 멍, 그림자 비활성
                    m_Dogs[i].GetComponent<SpriteRenderer>().DOFade(0, 0.2f);

                    MainSoundManager.instance._Effect_Stage_Portal_Sound();
                }
                else
                {
                    //일정 비율 값의 그림자 값
                    m_Dogs_Shadow[i].GetComponent<SpriteRenderer>().DOFade(m_ShadowAlpha, 0.2f);
                }
            }

            yield return new WaitForSeconds(moveTime);
        }


        /// 맨 앞 타일에 마지막 Dog 이동
        // 마지막 멍이 활성화 (보유) 일 때 마지막 순서(포탈 -> 비글 -> 프렌치) 로 생성
        if (m_Dogs[3].activeInHierarchy)
        {
            // 캐릭터 보통 이동 사운드
            MainSoundManager.instance._Effect_Char_Move_Sound();


            // 슈나, 그림자 플립
            if (m_Dogs[3].transform.position.x > portalPos.x)
            {
                m_Dogs[3].GetComponent<SpriteRenderer>().flipX = true;
            }
            else if (m_Dogs[3].transform.position.x < portalPos.x)
            {
                m_Dogs[3].GetComponent<SpriteRenderer>().flipX = false;
            }

            // 플레이어 무브
            m_Dogs[3].transform.DOJump(new Vector3(portalPos.x, portalPos.y + 1.8f, -0.1f), 0.5f, 1, 0.2f);
            // 플레이어, 그림자 비활성
            m_Dogs[3].GetComponent<SpriteRenderer>().DOFade(0, 0.4f);
            m_Dogs_Shadow[3].GetComponent<SpriteRenderer>().DOFade(0, 0.1f);

            MainSoundManager.instance._Effect_Stage_Portal_Sound();

            yield return new WaitForSeconds(moveTime);
        }


        // 보스 맵 생성 시 맨 오른쪽 보스맵타일 위치 픽 하기 << 이펙트 후 
        // <- [ x ]
        StartCoroutine(MapDataManager.instance.BossMap());

        // 카메라 보스 째기
        m_camera.GetComponent<CameraMove>().bBoss = true;

        // 포탈 비활성화
        GameManager.instance.m_Portal.SetActive(false);
    }

    /// <summary>
    /// 보스 이동한 맵에서 보스 타일 믿으로 이동하기 (개 --> 보스)
    /// </summary>
    public IEnumerator Boss_Ready()
    {
        // 보스 체력바 초기화
        monsterHpBar.GetComponent<MonsterHpBar>().MaxValue = MapMonsterManager.instance.m_Boss.GetComponent<MonsterStatus>().m_MaxHp;

        // 보스맵에 나올 포탈 위치로 포탈 이동 후 활성화
        GameManager.instance.m_Portal.transform.DOMove(new Vector2(bossBattleBlock[0].transform.position.x, bossBattleBlock[0].transform.position.y + 1.25f), 0, false);
        GameManager.instance.m_Portal.SetActive(true);

        yield return new WaitForSeconds(0.2f);

        MapDataManager.instance.curBossMap.GetComponent<MapList_Boss>().Active_Object.GetComponent<SpriteRenderer>().DOFade(1, 1);
        MapDataManager.instance.curBossMap.GetComponent<MapList_Boss>().Active_Object_2.GetComponent<SpriteRenderer>().DOFade(1, 1);

        for (int i = 0; i < m_Dogs.Count; i++)
        {
            if (m_Dogs[i].activeInHierarchy)
            {
                m_Dogs[i].GetComponent<SpriteRenderer>().flipX = false;
                // 캐릭터 보스 타일 위치로 이동 및 활성화
                m_Dogs[i].transform.DOMove(new Vector3(bossBattleBlock[i].transform.position.x, bossBattleBlock[i].transform.position.y + 1.8f, -0.1f), 0, false);
                m_Dogs[i].GetComponent<SpriteRenderer>().DOFade(1, 0.5f);

                // 캐릭터 보스 타일로 이동했을 때 이펙트 재생
                MainSoundManager.instance._Effect_Stage_Portal_Sound();

                // 캐릭터 보스 타일 그림자 등장
                m_Dogs_Shadow[i].transform.DOMove(new Vector3(bossBattleBlock[i].transform.position.x, bossBattleBlock[i].transform.position.y + 0.95f, -0.01f), 0, false);
                m_Dogs_Shadow[i].GetComponent<SpriteRenderer>().DOFade(m_ShadowAlpha, 0.3f);

                yield return new WaitForSeconds(0.2f);

                // 포탈 위치 이동
                if (i != 3)
                {
                    GameManager.instance.m_Portal.transform.DOMove(new Vector2(bossBattleBlock[i + 1].transform.position.x, bossBattleBlock[i + 1].transform.position.y + 1.25f), 0, false);
                }
                else if (i == 3)
                {
                    // 포탈 비활성화;
                    GameManager.instance.m_Portal.SetActive(false);
                }
            }
            // 캐릭터가 보유 상태가 아님 -> 포탈 비활성화
            else
            {
                // 포탈 비활성화;
                GameManager.instance.m_Portal.SetActive(false);
            }
        }

        yield return new WaitForSeconds(0.3f);

        // 캐릭터와 보스 몬스터 전투
        DaengBattle_Boss();
    }
    /// <summary>
    /// Sends every dog, owned or not, into the boss-map portal 0.1 s apart. The portal sound plays
    /// only for owned dogs.
    /// </summary>
    private IEnumerator BossClear()
    {
        for (int i = 0; i < m_Dogs.Count; i++)
        {
            m_Dogs[i].GetComponent<Animator>().Rebind();
        }

        //보스맵 포탈 위치 확인
        Vector2 portalPos = MapDataManager.instance.curBossMap.GetComponent<MapList_Boss>().boss_Portal.transform.position;

        yield return new WaitForSeconds(0.1f);

        for (int i = 0; i < m_Dogs.Count; i++)
        {
            // 마지막 캐릭터부터 순서대로 이동 처리
            m_Dogs[i].transform.DOMove(new Vector3(portalPos.x, portalPos.y, -0.1f), 0.5f);
            m_Dogs[i].GetComponent<SpriteRenderer>().DOFade(0, 0.5f);
            m_Dogs_Shadow[i].GetComponent<SpriteRenderer>().DOFade(0, 0.1f);

            yield return new WaitForSeconds(0.1f);
            // 순차진행

            //캐릭터 보스 타일에서 포탈 이동 시 이펙트 재생
            if (m_Dogs[i].activeInHierarchy)
            {
                MainSoundManager.instance._Effect_Stage_Portal_Sound();
            }
        }
    }

    /// <summary>
    /// 멍 좌우 이미지 반전
    /// </summary>
    private void DaengFlipX()
    {
        // Points each dog at the first monster in curMonsterList, which must not be empty. Equal x
        // keeps the current facing.
        for (int i = 0; i < m_Dogs.Count; i++)
        {
            if (MapMonsterManager.instance.curMonsterList[0].transform.position.x > m_Dogs[i].transform.position.x)
            {
                m_Dogs[i].GetComponent<SpriteRenderer>().flipX = false;

            }
            else if (MapMonsterManager.instance.curMonsterList[0].transform.position.x < m_Dogs[i].transform.position.x)
            {
                m_Dogs[i].GetComponent<SpriteRenderer>().flipX = true;
            }
        }
    }

    /// <summary>
    /// 몬스터와의 전투
    /// </summary>
    public void DaengBattle()
    {
        // m_rewardCount is reset here and raised by the clicker reward calls.
        m_rewardCount = 0;
        m_Phase = DaengPhase.Battle;

        //몬스터의 체력바 가져옴
        monsterHpBar = null;
        monsterHpBar = MapMonsterManager.instance.curMonsterList[0].GetComponent<MonsterStatus>().m_HpBar;

        //기존 체력으로 출력되는 오류가 있어서 몬스터의 체력을 불러온 후 0으로 만들었다가 몬스터의 체력을 재설정해줌
        monsterHpBar.GetComponent<MonsterHpBar>().MaxValue = 0;
        monsterHpBar.GetComponent<MonsterHpBar>().MaxValue = MapMonsterManager.instance.curMonsterList[0].GetComponent<MonsterStatus>().m_MaxHp;
        MapMonsterManager.instance.curMonsterList[0].GetComponent<MonsterStatus>().m_HpBar.SetActive(true);

        if (MapMonsterManager.instance.curMonsterList[0].GetComponent<MonsterStatus>().m_Hp > 0)
        {
            for (int i = 0; i < m_Dogs.Count; i++)
            {
                if (m_Dogs[i].activeInHierarchy)
                {
                    //전투 시작
                    m_Dogs[i].GetComponent<DaengStatus>().Start_Battle();
                }
            }

            //몬스터도 전투 시작
            MapMonsterManager.instance.curMonsterList[0].GetComponent<MonsterStatus>().StartBattle();
        }
    }

    /// <summary>
    /// 일반 몬스터 처치 보상 후 다음 이동
    /// </summary>
    public IEnumerator Battle_Reward()
    {
        if (m_Phase != DaengPhase.Reset)
        {
            //몬스터를 처리한 후 일정 시간이 있는 상태에서 다시 이동함
            m_Phase = DaengPhase.Move;

            // 다음 몬스터 필드로 옮기기 전 체력바 비활성
            monsterHpBar.SetActive(false);

            for (int i = 0; i < m_Dogs.Count; i++)
            {
                // End_Battle is called on all dogs, owned or not.
                m_Dogs[i].GetComponent<DaengStatus>().End_Battle();
            }

            //멍들이 몬스터를 잡았다면 몬스터 제거하는 함수 실행
            MapMonsterManager.instance.curMonsterList[0].GetComponent<MonsterStatus>().Monster_Dead();

            // 골드 기본 보상 계산
            double standard_gold = Value.ValueCalculation.CalculationStageGold(UserDataScript.instance.m_Stage);

            // 트레저 (화폐) 증가 영향
            double treasure_gold = standard_gold * Value.ValueCalculation.Calculation_Treasure_Material_04_Increase_Gold(TreasureDataJson.instance.treasureList[3].treasure_lv);

            //비글 스킬 (화폐) 증가 영향
            double skill_gold = standard_gold * Value.ValueCalculation.Calculation_Skill_Beagle_Passive_02_GoldHunter(CharSkillDataJson.instance.m_Passive_Beagle_List[1].skill_level)

                                + standard_gold * Value.ValueCalculation.Calculation_Skill_Schnauzer_Passive_01_GoldHunter(CharSkillDataJson.instance.m_Passive_Schnauzer_List[0].skill_level);

            // 코스튬 비글 상자 화폐 증가
            double costume_beagle_box_increase_gold = standard_gold * Value.ValueCalculation.Calculation_Costume_Beagle_01_Box_Increase_Gold(CostumeDataJson.instance.Costume_02_Beagle_List[9].costume_level);

            // 몬스터가 일반 몬스터일 때 획득 골드 (계산된 골드 psum)
            double m_Gold = (standard_gold + treasure_gold + skill_gold + costume_beagle_box_increase_gold) * BuffSystem.instance.m_buffGold;


            // The mimic flag is passed to GoldDrop; any value other than 0 or 1 pays no gold.
            switch (MapDataManager.instance.List_CurBlocks[0].GetComponent<TileData>().m_isMimic)
            {
                //미믹이 아닌 몬스터일때 몬스터에게 얻는 골드 (일반 몬스터 일반 골드 + psum)h
                case 0:
                    GameManager.instance.GoldDrop(m_Gold, 0);
                    break;
                //미믹일 때 몬스터가 주는 골드 30배
                case 1:
                    GameManager.instance.GoldDrop(m_Gold, 1);
                    break;
            }

            // 이 블럭에 타코가 있다면,
            if (MapDataManager.instance.List_CurBlocks[0].GetComponent<TileData>().m_isTaco == 1)
            {
                //타코 비글 잡은 횟수 증가
                UserDataJson.instance.userData.user_count_taco += 1;
                //구글 플레이 연동
                if (UserDataJson.instance.userData.user_count_taco == 5000)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100, (bool success) => { });
                }
                //user json 저장
                UserDataJson.instance.SaveUserJson();
            }

            // 스나가 주는 회복빵 증가 등
            double healbread_rate = Value.ValueCalculation.Calculation_Skill_Schnauzer_Passive_05_HealBread(CharSkillDataJson.instance.m_Passive_Schnauzer_List[4].skill_level);
            double healbreadRoll = Random.Range(0, 100);
            if (healbreadRoll < healbread_rate)
            {
                //아이템의 위치 몬스터가 죽은 위치로 옮기기
                GameObject go = Pooling_Item.instance.GetPooled_Skill_Healbread();
                go.transform.localPosition = MapMonsterManager.instance.curMonsterList[0].GetComponent<MonsterStatus>().curPos;

                //생성 알파 값 1로 만들기
                go.GetComponent<SpriteRenderer>().DOFade(1, 0f);

                go.GetComponent<Skill_Healbread>().Active_Healbread();
                go.SetActive(true);
            }

            //다음 몬스터 출현액을 일반 몬스터 또는 보스 몬스터로 결정하기 위해 몬스터를 제거함
            yield return new WaitForSeconds(0.1f);
            MapMonsterManager.instance.curMonsterList.RemoveAt(0);

            //몬스터가 없는 상태로 바꿈
            MapDataManager.instance.List_CurBlocks[0].GetComponent<TileData>().m_isMonster = 0;

            //퀘스트 처치 진행도
            UI_Popup_Quest.instance.Quest_Check("KillMonster", 1);
            // 반복퀘스트: 누적 몬스터 처치 + 몬스터 연승
            if (UI_RepeatQueset.instance.request == (int)UI_RepeatQueset.Repeat_Request_Type.Kill_Monster ||
                    UI_RepeatQueset.instance.request == (int)UI_RepeatQueset.Repeat_Request_Type.Kill_Monster_Success)
                UI_RepeatQueset.instance.Count_Repeat_Quest(1);

            //결정된 몬스터 수 올리기 --> 몬스터가 20마리가 되었을 때 보스를 만나게됨
            GameManager.instance.m_BossCount++;

            // This delay ignores the buff divisor applied in Auto_Move.
            yield return new WaitForSeconds(m_MoveSpeed);

            // 이펙트 처리 후 전투가 다시 시작되지 않게 코루틴 코드 정지를 막음
            if (m_Phase != DaengPhase.Reset)
            {
                //보스 만나는 수가 20이면 
                if (GameManager.instance.m_BossCount >= GameManager.instance.maxCount)
                {
                    //기존의 남은 몬스터 표시 명령어를 중지 시킴
                    GameManager.instance.m_BossCount = GameManager.instance.maxCount;
                    StartCoroutine("Boss_Move");
                }
                //20이 아닐 때
                else
                {
                    //멈춘 상태를 끝내고 다시 이동함
                    isMoving = false;
                    StartCoroutine("Auto_Move");
                }
                //몬스터 수 변경
                GameManager.instance.BossCount();
            }
        }
    }


    /// <summary>
    /// 클릭 몬스터를 잡았을 때 코드
    /// </summary>
    public void ClickerBattleReward()
    {
        m_rewardCount++;
        StartCoroutine("Battle_Reward");
    }
    /// <summary>
    /// Dog 전투 시작 시 함수 bossBattleBlock[0]
    /// </summary>
    public void DaengBattle_Boss()
    {
        m_rewardCount = 0;
        m_Phase = DaengPhase.Battle;

        //몬스터의 체력바 가져옴
        monsterHpBar = null;
        monsterHpBar = MapMonsterManager.instance.m_Boss.GetComponent<MonsterStatus>().m_HpBar;

        //기존 체력으로 출력되는 오류가 있어서 몬스터의 체력을 불러온 후 0으로 만들었다가 몬스터의 체력을 재설정해줌
        monsterHpBar.GetComponent<MonsterHpBar_Boss>().MaxValue = 0;
        monsterHpBar.GetComponent<MonsterHpBar_Boss>().MaxValue = MapMonsterManager.instance.m_Boss.GetComponent<MonsterStatus>().m_MaxHp;
        monsterHpBar.SetActive(true);

        if (MapMonsterManager.instance.m_Boss.GetComponent<MonsterStatus>().m_Hp > 0)
        {
            for (int i = 0; i < m_Dogs.Count; i++)
            {
                if (m_Dogs[i].activeInHierarchy)
                {
                    //전투 시작
                    m_Dogs[i].GetComponent<DaengStatus>().Start_Battle();
                }
            }

            //몬스터도 전투 시작
            MapMonsterManager.instance.m_Boss.GetComponent<MonsterStatus>().StartBattle_Boss();
        }
    }

    /// <summary>
    /// 보스 몬스터 클리어 했을 때
    /// </summary>
    /// <returns></returns>
    public IEnumerator Battle_Reward_Boss()
    {
        if (m_Phase != DaengPhase.Reset)
        {
            //일련의 결과에따른 GA 출력
            GameTestScript.instance.StageClear();
            m_Phase = DaengPhase.Clear;

            //멍들이 몬스터를 잡았다면 몬스터 제거하는 함수 실행
            monsterHpBar.SetActive(false);

            for (int i = 0; i < m_Dogs.Count; i++)
            {
                m_Dogs[i].GetComponent<DaengStatus>().End_Battle();
            }

            MapMonsterManager.instance.m_Boss.GetComponent<MonsterStatus>().Monster_Dead();

            // 보스 몬스터 죽을 때 소리 재생
            MainSoundManager.instance._Effect_Monster_Dead_Sound();



            // 골드 기본 보상 계산
            double standard_gold = Value.ValueCalculation.CalculationStageGold(UserDataScript.instance.m_Stage);

            // 트레저 (화폐) 증가 영향
            double treasure_gold = standard_gold * Value.ValueCalculation.Calculation_Treasure_Material_04_Increase_Gold(TreasureDataJson.instance.treasureList[3].treasure_lv);

            //비글 스킬 (화폐) 증가 영향
            double skill_gold = standard_gold * Value.ValueCalculation.Calculation_Skill_Beagle_Passive_02_GoldHunter(CharSkillDataJson.instance.m_Passive_Beagle_List[1].skill_level)

                                + standard_gold * Value.ValueCalculation.Calculation_Skill_Schnauzer_Passive_01_GoldHunter(CharSkillDataJson.instance.m_Passive_Schnauzer_List[0].skill_level);

            // 코스튬 비글 상자 화폐 증가
            double costume_beagle_box_increase_gold = standard_gold * Value.ValueCalculation.Calculation_Costume_Beagle_01_Box_Increase_Gold(CostumeDataJson.instance.Costume_02_Beagle_List[9].costume_level);

            // 몬스터가 일반 몬스터일 때 획득 골드 (계산된 골드 psum)
            double m_Gold = (standard_gold + treasure_gold + skill_gold + costume_beagle_box_increase_gold) * BuffSystem.instance.m_buffGold;

            // 폰트 초기위치 설정
            Vector2 gold_pos = new Vector2(-220, 580);

            // 폰트 생성 풀링
            GameObject goldFont = Pooling_DamageFont.instance.GetPooled_GoldFont();

            // 보스맵 클리어 보상 증가 = psum * 20배
            if (UserDataScript.instance.m_Stage % 100 == 0)
            {
                //R 100스테이지 넘어갔을 경우.
                UserDataScript.instance.Update_Add_Gold(m_Gold * 20);
                goldFont.GetComponent<TapGoldFont>().Init_Font(m_Gold * 20, gold_pos);
                goldFont.SetActive(true);
            }
            else
            {
                UserDataScript.instance.Update_Add_Gold(m_Gold * 10);
                goldFont.GetComponent<TapGoldFont>().Init_Font(m_Gold * 10, gold_pos);
                goldFont.SetActive(true);
            }

            // 소울스톤 보상 계산
            double standard_soulstone = Value.ValueCalculation.Calculation_SoulStone(UserDataScript.instance.m_Stage);

            // 비글 스킬 소울스톤 증가 영향
            double skill_soulstone = standard_soulstone * Value.ValueCalculation.Calculation_Skill_Beagle_Passive_05_ThiefMind(CharSkillDataJson.instance.m_Passive_Beagle_List[4].skill_level);
            UserDataScript.instance.Update_Add_Soulstone(skill_soulstone);

            // 폰트 초기위치 설정
            Vector2 pos = new Vector2(225, 580);
            GameObject soulFont = Pooling_DamageFont.instance.GetPooled_GoldFont();
            soulFont.GetComponent<TapGoldFont>().Init_Font(skill_soulstone, pos);
            soulFont.SetActive(true);


            //보스를 잡고 보스타일에 도착한 구간부터 코드가 재생되도록함
            m_camera.bStart = false;
            m_camera.bBoss = false;


            //보스 몬스터 사라질 시간
            yield return new WaitForSeconds(0.3f);

            //보스 맵 포탈 활성화
            MapDataManager.instance.curBossMap.GetComponent<MapList_Boss>().boss_Portal.SetActive(true);

            //포탈 도착까지 대기
            yield return new WaitForSeconds(0.5f);

            //보스맵 마지막 라인의 동료들이 포탈로 이동하는 메서드
            StartCoroutine(BossClear());

            // BossClear runs alongside this coroutine. The 1 s wait lets its 0.5 s moves finish
            // before the fade.
            yield return new WaitForSeconds(1);
            //화면 페이드인, 페이드아웃 이펙트
            GameManager.instance.FadeInOut();


            yield return new WaitForSeconds(1);

            //보스맵에 있는 동료 획득
            GameManager.instance.CharGet();
            //다음 스테이지 잠금 해제
            GameManager.instance.StageGet();

            //맵 시작
            //카메라 보스 맵 위치 재설정
            m_camera.transform.position = new Vector3(0f, 0.4f, -10);
            StartCoroutine(MapDataManager.instance.curBossMap.GetComponent<MapList_Boss>().Initialize_Map());  //<-- 보스 타일 맵 후에 발동됩니다.

            //스테이지가 바뀌었을 때 몬스터가 나오는 블럭들을 초기화 시킴
            for (int i = 0; i < MapDataManager.instance.List_StageBlocks.Count; i++)
            {
                MapDataManager.instance.List_StageBlocks[i].GetComponent<TileData>().m_isMonster = 0;
                MapDataManager.instance.List_StageBlocks[i].GetComponent<TileData>().m_isMimic = 0;
                MapDataManager.instance.List_StageBlocks[i].SetActive(false);
            }


            //캐릭터 체력 초기화
            m_dogsHp = m_dogsMaxHp;

            // 제일 처음 클리어 시 게임의 스테이지 진행 시간 넘기며 담음
            if (PlayerPrefs.GetInt("F_Stage", 0) < 8)
            {
                switch (UserDataScript.instance.m_Stage)
                {
                    case 1:
                        if (PlayerPrefs.GetInt("F_Stage", 0) == 0)
                        {
                            Firebase.Analytics.FirebaseAnalytics.LogEvent("Custom_Stage", "1_Stage_Time", (double)UserDataScript.instance.PlayTime);
                            PlayerPrefs.SetInt("F_Stage", 1);
                        }
                        break;
                    case 5:
                        if (PlayerPrefs.GetInt("F_Stage") == 1)
                        {
                            Firebase.Analytics.FirebaseAnalytics.LogEvent("Custom_Stage", "5_Stage_Time", (double)UserDataScript.instance.PlayTime);
                            PlayerPrefs.SetInt("F_Stage", 2);
                        }
                        break;
                    case 10:
                        if (PlayerPrefs.GetInt("F_Stage") == 2)
                        {
                            Firebase.Analytics.FirebaseAnalytics.LogEvent("Custom_Stage", "10_Stage_Time", (double)UserDataScript.instance.PlayTime);
                            PlayerPrefs.SetInt("F_Stage", 3);
                        }
                        break;
                    case 15:
                        if (PlayerPrefs.GetInt("F_Stage") == 3)
                        {
                            Firebase.Analytics.FirebaseAnalytics.LogEvent("Custom_Stage", "15_Stage_Time", (double)UserDataScript.instance.PlayTime);
                            PlayerPrefs.SetInt("F_Stage", 4);
                        }
                        break;
                    case 20:
                        if (PlayerPrefs.GetInt("F_Stage") == 4)
                        {
                            Firebase.Analytics.FirebaseAnalytics.LogEvent("Custom_Stage", "20_Stage_Time", (double)UserDataScript.instance.PlayTime);
                            PlayerPrefs.SetInt("F_Stage", 5);
                        }
                        break;
                    case 25:
                        if (PlayerPrefs.GetInt("F_Stage") == 5)
                        {
                            Firebase.Analytics.FirebaseAnalytics.LogEvent("Custom_Stage", "25_Stage_Time", (double)UserDataScript.instance.PlayTime);
                            PlayerPrefs.SetInt("F_Stage", 7);
                        }
                        break;
                    case 30:
                        if (PlayerPrefs.GetInt("F_Stage") == 7)
                        {
                            Firebase.Analytics.FirebaseAnalytics.LogEvent("Custom_Stage", "30_Stage_Time", (double)UserDataScript.instance.PlayTime);
                            PlayerPrefs.SetInt("F_Stage", 8);
                        }
                        break;
                }
            }
            
            //스테이지 증가
            UserDataScript.instance.m_Stage += 1;
            //스테이지 클리어 수 플러스 (퀘스트)
            UserDataJson.instance.userData.user_count_stage += 1;
            //스테이지 세이브
            UserDataJson.instance.userData.user_now_stage = UserDataScript.instance.m_Stage;

            // The best stage only ever goes up.
            if (UserDataJson.instance.userData.user_now_stage > UserDataJson.instance.userData.user_best_stage)
            {
                UserDataJson.instance.userData.user_best_stage = UserDataJson.instance.userData.user_now_stage;
            }

            //user json 저장
            UserDataJson.instance.SaveUserJson();

            //monster json 저장 및 유저의 스테이지에 맞춰진 몬스터 스텟으로 변경
            MapMonsterManager.instance.Update_Monster_Status();

            //UI 스테이지 표시 숫자 증가
            GameManager.instance.StageCount();
            //몬스터가 나와야하는 횟수를 0으로 만듬
            GameManager.instance.SetMonsterCount();


            //몬스터 횟수 초기화 
            GameManager.instance.m_BossCount = 0;
            GameManager.instance.BossCount();

            // 상점 화폐 추가 획득 정보 업데이트
            UI_ShopList.instance.Update_Get_Gold_Value();

            // 퀘스트 스테이지 클리어 체크
            UI_Popup_Quest.instance.Quest_Check("StageClear", 1);
            // 반복퀘스트: 누적 스테이지 처치 + 스테이지 연승
            if (UI_RepeatQueset.instance.request == (int)UI_RepeatQueset.Repeat_Request_Type.Stage_Clear ||
                UI_RepeatQueset.instance.request == (int)UI_RepeatQueset.Repeat_Request_Type.Stage_Clear_Success)
                UI_RepeatQueset.instance.Count_Repeat_Quest(1);

            //동료들의 레벨 확인 -> 조건이 충족되면 깜짝 연출
            UI_CharList.instance.Check_LevelUp_Notice();


            // A reset during the waits above still has every reward and stage change applied; only
            // the new map is skipped.
            if (m_Phase != DaengPhase.Reset)
            {
                //새로운 스테이지의 맵을 출력하는 명령어 실행
                StartCoroutine(MapDataManager.instance.Initialize_Map());
            }
        }
    }


    /// <summary>
    /// 보스 스테이지 클리어 했을 때 클리커 코드
    /// </summary>
    public void ClickerBattleReward_Boss()
    {
        m_rewardCount++;
        StartCoroutine("Battle_Reward_Boss");
    }

    /// <summary>
    /// 몬스터에게 패배 시 플레이어 때림
    /// </summary>
    public void Dead_Battle()
    {
        m_Phase = DaengPhase.Dead;

        //멍들의 캐릭터 이미지 변경
        for (int i = 0; i < m_Dogs.Count; i++)
        {
            if (m_Dogs[i].activeInHierarchy)
                m_Dogs[i].GetComponent<DaengStatus>().End_Battle();
        }
    }

    /// <summary>
    /// Snaps every dog, owned or not, to one fixed local position straight away.
    /// </summary>
    public void Dead_Position()
    {
        for (int i = 0; i < m_Dogs.Count; i++)
        {
            m_Dogs[i].transform.DOLocalMove(new Vector3(-1.5f, -6.8f, -0.1f), 0);
        }
    }

    /// <summary>
    /// 리셋 시 코루틴을 전부 정지시키는 함수(오류 방지)
    /// </summary>
    public void Reset_Battle()
    {
        m_Phase = DaengPhase.Reset;

        //멍들의 캐릭터 이미지 변경
        for (int i = 0; i < m_Dogs.Count; i++)
        {
            if (m_Dogs[i].activeInHierarchy)
                m_Dogs[i].GetComponent<DaengStatus>().End_Battle();
        }
    }
}
