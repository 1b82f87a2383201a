using System.Collections.Generic;
using UnityEngine;

/*  Tip Text
 *  로딩 화면의 팁(List_Tips)과 메인 화면 전광판의 속삭임(List_Messages)을 가지고 있습니다.
 *  처음 실행하면 기본 문구로 만들어 TipText.json에 저장하고, 다음부터는 파일에서 불러옵니다.
 *  타이틀 씬에서 만들어져 씬이 바뀌어도 유지됩니다.
 */

public class TipTextJson : MonoBehaviour
{
    public static TipTextJson instance;

    const string FileName = "TipText.json";

    public List<string> List_Tips = new List<string>();
    public List<string> List_Messages = new List<string>();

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

        DontDestroyOnLoad(this.gameObject);

        // 남는 복제본은 파괴되므로 불러오지 않습니다.
        if (instance == this)
        {
            JsonManager.Load(this, FileName, Default_TipText);
        }
    }

    void Default_TipText()
    {
        // Tip (로딩 화면)
        List_Tips.Add("화면을 터치하면 강아지들과 함께 몬스터를 공격할 수 있어요!");
        List_Tips.Add("탭 스킬로 강력한 공격을 하거나 강아지들의 체력을 회복할 수 있어요!");
        List_Tips.Add("골드로 캐릭터 레벨을 올려 강아지들을 더 강하게 만들어 보세요!");
        List_Tips.Add("보물을 모으면 수집 효과로 능력치가 올라가요!");
        List_Tips.Add("코스튬을 입히면 강아지들의 공격력과 체력이 올라가요!");
        List_Tips.Add("31 스테이지부터 환생할 수 있어요! 환생하면 더 강해져서 다시 시작해요.");
        List_Tips.Add("열쇠를 사용해 도전의 탑과 도둑 고양이 던전에 도전해 보세요!");
        List_Tips.Add("매일 접속하면 출석 체크 보상을 받을 수 있어요!");

        // Whisper (전광판 속삭임)
        List_Messages.Add("멍멍! 오늘도 힘내자멍!");
        List_Messages.Add("간식 먹고 싶다멍...");
        List_Messages.Add("산책 가고 싶어요~ 주인님!");
        List_Messages.Add("도둑 고양이가 또 나타났다는 소문이 있어...");
        List_Messages.Add("꼬리를 흔들면 힘이 나요!");
    }
}
