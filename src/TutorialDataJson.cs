using System.Collections.Generic;
using UnityEngine;

/*  Tutorial Data
 *  일곱 가지 튜토리얼의 쪽별 글입니다. 목록 하나 = 튜토리얼 하나, 줄 하나 = 한 쪽 (UI_Popup_Tutorial의 글 칸 i에 줄 i)
 *  01 처음 시작 (5쪽), 02 캐릭터 창 (4쪽), 03 코스튬 창 (4쪽), 04 31 스테이지 환생 (3쪽),
 *  05 첫 환생 뒤 (3쪽), 06 도전 던전 (3쪽), 07 보물 창 (3쪽)
 *  tutorial_kind : 튜토리얼 번호 (UI_Tutorial.Open_Tutorial의 id, 0 ~ 6)
 *  tutorial_get  : 0 아직 안 봄, 1 봄 (튜토리얼을 끝까지 보면 그 목록 전체가 1이 됩니다)
 *  처음 실행하면 기본 글로 만들어 TutorialData.json에 저장하고, 다음부터는 파일에서 불러옵니다.
 */

public class TutorialDataJson : MonoBehaviour
{
    public static TutorialDataJson instance;

    const string FileName = "TutorialData.json";

    public List<TutorialData> Tuto_Data_01 = new List<TutorialData>();
    public List<TutorialData> Tuto_Data_02 = new List<TutorialData>();
    public List<TutorialData> Tuto_Data_03 = new List<TutorialData>();
    public List<TutorialData> Tuto_Data_04 = new List<TutorialData>();
    public List<TutorialData> Tuto_Data_05 = new List<TutorialData>();
    public List<TutorialData> Tuto_Data_06 = new List<TutorialData>();
    public List<TutorialData> Tuto_Data_07 = new List<TutorialData>();

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(this.gameObject);
        }
    }

    public void CheckJson()
    {
        JsonManager.Load(this, FileName, Create_TutorialData);
    }

    public void SaveJson()
    {
        JsonManager.Save(this, FileName);
    }

    void Create_TutorialData()
    {
        // 0 처음 시작 (3쪽에서 탭 스킬 가이드가 열립니다)
        Tuto_Data_01 = Create_Pages(0, new string[] {
            "멍멍! 대댕이의 모험에 온 걸 환영해요!",
            "강아지들은 길을 따라 한 칸씩 걸으며, 몬스터를 만나면 싸워요.",
            "몬스터를 10마리 물리치면 보스가 나타나요. 보스를 이기면 다음 스테이지로!",
            "화면을 터치하면 탭 스킬로 함께 싸울 수 있어요!",
            "모은 골드로 강아지들을 강하게 키워 보세요!" });

        // 1 캐릭터 창 (3쪽에서 레벨 업 가이드)
        Tuto_Data_02 = Create_Pages(1, new string[] {
            "여기는 캐릭터 창이에요.",
            "골드를 써서 강아지의 레벨을 올릴 수 있어요.",
            "레벨이 오르면 공격력과 체력이 올라가요.",
            "자세한 방법은 가이드에서 확인해 보세요!" });

        // 2 코스튬 창 (2쪽에서 코스튬 가이드)
        Tuto_Data_03 = Create_Pages(2, new string[] {
            "여기는 코스튬 창이에요.",
            "코스튬을 사서 강아지들을 꾸밀 수 있어요.",
            "특별 코스튬은 능력치도 올려 줘요!",
            "마음에 드는 코스튬을 입혀 보세요!" });

        // 3 31 스테이지 (끝나면 환생 가이드)
        Tuto_Data_04 = Create_Pages(3, new string[] {
            "31 스테이지에 도착했어요! 이제 환생할 수 있어요.",
            "환생하면 앞쪽 스테이지부터 다시 시작하지만 소울스톤을 받아요.",
            "소울스톤으로 강아지들을 더 강하게 만들 수 있어요." });

        // 4 첫 환생 뒤 (끝나면 초월 & 스킬 가이드)
        Tuto_Data_05 = Create_Pages(4, new string[] {
            "첫 환생을 축하해요!",
            "소울스톤으로 캐릭터를 초월시키고 스킬을 올릴 수 있어요.",
            "이제 도전 던전에도 들어갈 수 있어요!" });

        // 5 도전 던전 (끝나면 던전 가이드)
        Tuto_Data_06 = Create_Pages(5, new string[] {
            "여기는 도전 던전이에요.",
            "열쇠 1개로 도전의 탑이나 도둑 고양이 던전에 들어갈 수 있어요.",
            "도전의 탑에서는 루비를, 도둑 고양이에서는 황금뼈를 얻어요." });

        // 6 보물 창 (1쪽에서 보물 가이드)
        Tuto_Data_07 = Create_Pages(6, new string[] {
            "여기는 보물 창이에요.",
            "보물의 레벨을 올리면 강아지들이 더 강해져요.",
            "황금뼈와 루비로 보물을 모아 보세요!" });
    }

    /// <summary>
    /// One tutorial's pages, none seen yet.
    /// </summary>
    List<TutorialData> Create_Pages(int kind, string[] texts)
    {
        List<TutorialData> list = new List<TutorialData>();

        for (int i = 0; i < texts.Length; i++)
        {
            list.Add(new TutorialData(kind, texts[i], 0));
        }

        return list;
    }
}
