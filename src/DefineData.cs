/*  Define Data
 *  코스튬과 반복 퀘스트에서 int 로 바꿔 비교하는 값들입니다.
 */
namespace CostumeStats
{
    public class DefineData
    {
        // 반복 퀘스트 표(RepeatQuestDataJson.List_Repeat_Quests)의 줄 번호
        public enum RepeatQuestRequest
        {
            levelup_daeng = 4,
            levelup_all = 5,
        }

        // Costume.costume_grade: 1 유니크, 2 에픽
        public enum CostumeGrade
        {
            unique = 1,
            epic = 2,
        }

        // Costume.costume_get: 0 미보유, 1 보유
        public enum CostumeGetState
        {
            unOwned = 0,
            owned = 1,
        }
    }
}
