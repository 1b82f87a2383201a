/*
 * Checks that the game's JSON-backed data tables survive a save and reload. A first start builds
 * the tables and changes two of them through their own save methods. A restart must then load the
 * same values back, and the same serialized content for every table Snapshot samples.
 */
using System;
using System.Linq;
using LitJson;
using Xunit;

public class DataTableTests : HostedGameTest
{
    /// <summary>Every table's content, as the JSON it would save.</summary>
    static string Snapshot() => string.Join("\n", new object[]
    {
        UserDataJson.instance.userData, DogDataJson.instance.dogDataList, TreasureDataJson.instance.treasureList,
        TreasureDataJson.instance.gTreasureList, CharSkillDataJson.instance.m_ActiveList, CostumeDataJson.instance.Costume_04_Schnauzer_List,
        QuestDataJson.instance.List_Quest_09_View_Ads, RepeatQuestDataJson.instance.List_Repeat_Quests, ShopDataJson.instance.List_Shop_05_Premium,
        StoryDataJson.instance.List_Storys, PostDataJson.instance.List_PostItem, DailyDataJson.instance.List_DailyItem,
        SpecialDailyDataJson.instance.List_Special_DailyItem, GuideTextJson.instance.Guide_Text_07, TutorialDataJson.instance.Tuto_Data_07,
        AdsTimeJson.instance.List_AdsCooltime,
    }.Select(JsonMapper.ToJson));

    [Fact]
    public void AFreshStartSavesTheTablesAndTheNextStartLoadsThem()
    {
        ToMain();
        // A fresh start gives the first dog ch_get 1 and the second dog 0. It also marks the first
        // quest and the first repeat quest as checked.
        Assert.Equal(1, DogDataJson.instance.dogDataList[0].ch_get);
        Assert.Equal(0, DogDataJson.instance.dogDataList[1].ch_get);
        Assert.Equal(1, QuestDataJson.instance.List_Quest_01_Char_Get[0].quest_check);
        Assert.Equal(1, RepeatQuestDataJson.instance.List_Repeat_Quests[0].re_quest_check);
        // This value is far outside integer range, so the restart check covers a large double in
        // the saved gold.
        UserDataJson.instance.userData.user_gold = 1.5e150;
        UserDataJson.instance.SaveUserJson();
        DogDataJson.instance.dogDataList[2].ch_level = 77;
        DogDataJson.instance.SaveDogJson();
        // Taken after both saves, so it holds exactly what the restart has to reproduce.
        var saved = Snapshot();

        ToMain(restart: true);
        Assert.Equal(1.5e150, UserDataJson.instance.userData.user_gold);
        Assert.Equal(77, DogDataJson.instance.dogDataList[2].ch_level);
        Assert.Equal(saved, Snapshot());
    }
}
