using System.Collections.Generic;
using UnityEngine;

/*  Guide Text
 *  설정 > 가이드의 일곱 쪽에 들어가는 글입니다. Popup_GuideData가 쪽의 글 칸 i에 줄 i를 넣습니다.
 *  쪽마다 5줄 (글 칸은 5개까지 쓸 수 있습니다)
 *  01 탭 스킬, 02 캐릭터 레벨 업, 03 코스튬, 04 환생, 05 캐릭터 초월 & 스킬, 06 도전의 탑 & 도둑 고양이, 07 보물
 *  처음 실행하면 기본 글로 만들어 GuideText.json에 저장하고, 다음부터는 파일에서 불러옵니다.
 */

public class GuideTextJson : MonoBehaviour
{
    public static GuideTextJson instance;

    const string FileName = "GuideText.json";

    public List<string> Guide_Text_01 = new List<string>();
    public List<string> Guide_Text_02 = new List<string>();
    public List<string> Guide_Text_03 = new List<string>();
    public List<string> Guide_Text_04 = new List<string>();
    public List<string> Guide_Text_05 = new List<string>();
    public List<string> Guide_Text_06 = new List<string>();
    public List<string> Guide_Text_07 = new List<string>();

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
        JsonManager.Load(this, FileName, Create_GuideText);
    }

    void Create_GuideText()
    {
        // 가이드 1 - 탭 스킬
        Guide_Text_01.Add("화면을 터치하면 탭 스킬이 나갑니다.");
        Guide_Text_01.Add("공격 모드에서는 터치할 때마다 강아지들과 함께 몬스터를 공격합니다.");
        Guide_Text_01.Add("회복 모드에서는 터치로 강아지들의 체력을 회복합니다.");
        Guide_Text_01.Add("골드 모드에서는 터치할 때마다 골드를 얻습니다.");
        Guide_Text_01.Add("전투 중에 탭 게이지를 가득 채우면 다음 탭이 5배로 강해집니다!");

        // 가이드 2 - 캐릭터 레벨 업
        Guide_Text_02.Add("골드로 강아지들의 레벨을 올릴 수 있습니다.");
        Guide_Text_02.Add("레벨이 오르면 공격력과 체력이 함께 올라갑니다.");
        Guide_Text_02.Add("한 번에 올릴 레벨 수를 골라 빠르게 성장해 보세요.");
        Guide_Text_02.Add("비글은 3 스테이지, 프렌치는 6 스테이지, 슈나우저는 9 스테이지에서 동료가 됩니다.");
        Guide_Text_02.Add("캐릭터를 누르면 자세한 능력치와 스킬을 볼 수 있습니다.");

        // 가이드 3 - 코스튬
        Guide_Text_03.Add("코스튬을 사서 강아지들을 꾸며 보세요.");
        Guide_Text_03.Add("일반 코스튬은 소울스톤이나 루비로 살 수 있습니다.");
        Guide_Text_03.Add("특별 코스튬은 능력치를 올려 주고, 루비로 레벨을 올릴 수 있습니다.");
        Guide_Text_03.Add("코스튬을 많이 모으면 수집 효과로 공격력과 체력이 올라갑니다.");
        Guide_Text_03.Add("특별 코스튬은 상점의 패키지로도 얻을 수 있습니다.");

        // 가이드 4 - 환생
        Guide_Text_04.Add("31 스테이지부터 환생할 수 있습니다.");
        Guide_Text_04.Add("환생하면 골드와 캐릭터 레벨이 초기화되고 앞쪽 스테이지부터 다시 시작합니다.");
        Guide_Text_04.Add("대신 도달한 스테이지에 따라 소울스톤을 받습니다.");
        Guide_Text_04.Add("광고를 보면 1.5배, 루비를 쓰면 2배의 소울스톤을 받습니다.");
        Guide_Text_04.Add("소울스톤으로 초월과 스킬을 올려 더 멀리 나아가 보세요!");

        // 가이드 5 - 캐릭터 초월 & 스킬
        Guide_Text_05.Add("소울스톤으로 캐릭터를 초월시킬 수 있습니다.");
        Guide_Text_05.Add("초월하면 공격력과 체력이 크게 올라가고 패시브 스킬이 열립니다.");
        Guide_Text_05.Add("액티브 스킬은 소울스톤으로 레벨을 올릴 수 있습니다.");
        Guide_Text_05.Add("강아지마다 고유한 액티브 스킬을 가지고 있습니다.");
        Guide_Text_05.Add("초월 레벨은 환생해도 사라지지 않습니다.");

        // 가이드 6 - 도전의 탑 & 도둑 고양이
        Guide_Text_06.Add("환생한 뒤부터 열쇠를 써서 던전에 도전할 수 있습니다.");
        Guide_Text_06.Add("열쇠는 15분마다 1개씩 채워집니다.");
        Guide_Text_06.Add("도전의 탑: 세 번의 웨이브를 이기면 루비를 받고 다음 층이 열립니다.");
        Guide_Text_06.Add("도둑 고양이: 한 층씩 이길 때마다 황금뼈가 쌓입니다.");
        Guide_Text_06.Add("던전에서는 네 마리의 던전 스킬을 함께 쓸 수 있습니다.");

        // 가이드 7 - 보물
        Guide_Text_07.Add("보물은 강아지들을 더 강하게 만들어 줍니다.");
        Guide_Text_07.Add("재료 보물은 황금뼈로 레벨을 올립니다.");
        Guide_Text_07.Add("보석 보물은 루비로 레벨을 올립니다.");
        Guide_Text_07.Add("황금뼈는 도둑 고양이 던전과 길 위의 아이템에서 얻을 수 있습니다.");
        Guide_Text_07.Add("보물의 효과는 환생해도 사라지지 않습니다.");
    }
}
