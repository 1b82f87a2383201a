/*  Enum Library
 *  LoadingManager.NextScene 에 넣는 씬 번호입니다. LoadingScene 은 0(Main), 1(Dungeon), 99(Loading)만 압니다.
 */
namespace Enum_Library
{
    public enum Scene_Check
    {
        SCENE_05_MAINBATTLE = 0,
        SCENE_06_DUNGEON = 1,
    }
}
