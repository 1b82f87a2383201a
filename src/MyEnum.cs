/*  My Enum
 *  탭 스킬 종류와 탭 게이지 상태입니다. (MainClickerSystem, UI_TapSkill)
 */
namespace MyEnum
{
    // 0 공격, 1 회복, 2 골드
    public enum ClickerType
    {
        Attack = 0,
        Heal = 1,
        Gold = 2,
    }

    // 게이지가 가득 차면 Max
    public enum IsMaxTap
    {
        Normal = 0,
        Max = 1,
    }
}
