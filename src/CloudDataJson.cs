/*
 * Gathers the game's progress tables into one SaveCloudData and moves it to and from a Play Games
 * saved game as UTF-8 JSON. Cloud_Lists is the single description of which table lists go into
 * which cloud list and in what order. Make_Cloud_Data walks it with Pack to flatten the tables,
 * and Load_Cloud_Data walks it with Unpack to split them back and write each table's file.
 * SaveToCloud flattens and encodes the data before opening the saved game. On the load side,
 * GPGSManager reads the bytes, FromBytes checks them, and only a non-null result reaches
 * Load_Cloud_Data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using LitJson;
using UnityEngine;

/*  Cloud Data
 *  진행 데이터 테이블들을 SaveCloudData 하나로 묶어 구글 플레이 게임즈의 저장된 게임(SaveName)에 올립니다.
 *  테이블마다 목록들을 정해진 순서(Cloud_Lists)로 이어 붙여 클라우드 목록 하나에 넣고,
 *  불러올 때(GPGSManager.AutoLoadData → Load_Cloud_Data)는 같은 순서로, 지금 테이블의 목록 길이만큼씩 다시 나눕니다.
 *  Cloud_Admin_Post 는 비워 둡니다: 운영자 우편은 서버에만 있고(TheBackend_Post가 그때그때 읽음) 테이블에 없습니다.
 *  데이터 테이블 오브젝트(JsonManager)에 붙어 있어 씬이 바뀌어도 유지됩니다.
 */

public class CloudDataJson : MonoBehaviour
{
    public static CloudDataJson instance;

    // 저장된 게임 이름 (저장과 불러오기가 같은 이름을 씁니다)
    public const string SaveName = "SaveCloudData";

    /// <summary>
    /// One cloud list of SaveCloudData: the table lists it holds, in order, and the table's save method.
    /// </summary>
    abstract class CloudList
    {
        /// <summary>
        /// Writes this entry's table lists into its own list of the given SaveCloudData, replacing
        /// what was there.
        /// </summary>
        public abstract void Pack(SaveCloudData cloud);

        /// <summary>
        /// Reads this entry's list of the given SaveCloudData back into the table lists, then saves
        /// the table.
        /// </summary>
        public abstract void Unpack(SaveCloudData cloud);
    }

    /// <summary>
    /// Typed by element; the non-generic base lets Cloud_Lists hold entries of different element
    /// types in one array.
    /// </summary>
    class CloudList<T> : CloudList
    {
        /// <summary>
        /// Picks the SaveCloudData field this entry fills, so Pack and Unpack always touch the same
        /// cloud list.
        /// </summary>
        readonly Func<SaveCloudData, List<T>> cloudList;
        readonly Action save;
        /// <summary>
        /// getLists and setLists are parallel: index i of both refers to the same table list, and
        /// only Add appends to them, so they stay the same length.
        /// </summary>
        readonly List<Func<List<T>>> getLists = new List<Func<List<T>>>();
        readonly List<Action<List<T>>> setLists = new List<Action<List<T>>>();

        public CloudList(Func<SaveCloudData, List<T>> cloudList, Action save)
        {
            this.cloudList = cloudList;
            this.save = save;
        }

        /// <summary>Adds the next table list.</summary>
        public CloudList<T> Add(Func<List<T>> get, Action<List<T>> set)
        {
            getLists.Add(get);
            setLists.Add(set);
            // Returning this lets the Cloud_Lists initializer chain Add calls; the order of those
            // calls is the order of the flattened list.
            return this;
        }

        /// <summary>Adds a table's single value as a list of one.</summary>
        public CloudList<T> Add_One(Func<T> get, Action<T> set)
        {
            // Wraps a single table value as a list of one, so it can be flattened like any other
            // list.
            return Add(() => new List<T> { get() }, list =>
            {
                // An empty slice leaves the current value as it is, rather than failing on
                // list[0].
                if (list.Count > 0)
                {
                    set(list[0]);
                }
            });
        }

        // 테이블 목록들을 차례로 이어 붙입니다
        public override void Pack(SaveCloudData cloud)
        {
            List<T> target = cloudList(cloud);
            // Clearing first means packing into the same SaveCloudData twice does not duplicate
            // items.
            target.Clear();
            for (int i = 0; i < getLists.Count; i++)
            {
                target.AddRange(getLists[i]());
            }
        }

        // 앞의 목록들은 지금 길이만큼, 마지막 목록은 남은 것을 모두 가져가고, 테이블을 저장합니다.
        // (목록이 하나인 테이블은 길이가 바뀌어도 그대로 옵니다. 예: 우편함)
        public override void Unpack(SaveCloudData cloud)
        {
            List<T> source = cloudList(cloud);

            int start = 0;
            for (int i = 0; i < setLists.Count; i++)
            {
                // By default a list takes everything not yet taken; the last list keeps this
                // count.
                int count = source.Count - start;
                if (i < setLists.Count - 1)
                {
                    // The length comes from the table list as it is in memory now, read before its
                    // setter replaces it. Example for skills (4, 4, 5, 5, 5, 5 = 28): a 28-item
                    // cloud list splits as 0–3, 4–7, 8–12, 13–17, 18–22, 23–27. With only 10
                    // items, the first two take 4 each, the third takes min(5, 2) = 2, and every
                    // later list gets 0. Math.Min keeps GetRange inside the source.
                    count = Math.Min(getLists[i]().Count, count);
                }
                // GetRange builds a new list, and the setter puts it in place of the table's list.
                setLists[i](source.GetRange(start, count));
                start += count;
            }

            // Saves once per table, after all of its lists are set.
            save();
        }
    }

    /// <summary>
    /// The one flatten/split order, used by SaveToCloud and Load_Cloud_Data alike.
    /// </summary>
    static readonly CloudList[] Cloud_Lists =
    {
        new CloudList<UserData>(c => c.Cloud_User, () => UserDataJson.instance.SaveUserJson())
            .Add_One(() => UserDataJson.instance.userData, v => UserDataJson.instance.userData = v),

        new CloudList<DogData>(c => c.Cloud_Character, () => DogDataJson.instance.SaveDogJson())
            .Add(() => DogDataJson.instance.dogDataList, l => DogDataJson.instance.dogDataList = l),

        new CloudList<CharSkillData>(c => c.Cloud_Character_Skill, () => CharSkillDataJson.instance.Json_Save_CharSkill())
            .Add(() => CharSkillDataJson.instance.m_ActiveList, l => CharSkillDataJson.instance.m_ActiveList = l)
            .Add(() => CharSkillDataJson.instance.m_Dungeon_ActiveList, l => CharSkillDataJson.instance.m_Dungeon_ActiveList = l)
            .Add(() => CharSkillDataJson.instance.m_Passive_Daeng_List, l => CharSkillDataJson.instance.m_Passive_Daeng_List = l)
            .Add(() => CharSkillDataJson.instance.m_Passive_Beagle_List, l => CharSkillDataJson.instance.m_Passive_Beagle_List = l)
            .Add(() => CharSkillDataJson.instance.m_Passive_French_List, l => CharSkillDataJson.instance.m_Passive_French_List = l)
            .Add(() => CharSkillDataJson.instance.m_Passive_Schnauzer_List, l => CharSkillDataJson.instance.m_Passive_Schnauzer_List = l),

        new CloudList<TreasureData>(c => c.Cloud_Treasure, () => TreasureDataJson.instance.SaveJson())
            .Add(() => TreasureDataJson.instance.gTreasureList, l => TreasureDataJson.instance.gTreasureList = l)
            .Add(() => TreasureDataJson.instance.treasureList, l => TreasureDataJson.instance.treasureList = l),

        new CloudList<Costume>(c => c.Cloud_Costume, () => CostumeDataJson.instance.SaveJson())
            .Add(() => CostumeDataJson.instance.Costume_01_Daeng_List, l => CostumeDataJson.instance.Costume_01_Daeng_List = l)
            .Add(() => CostumeDataJson.instance.Costume_02_Beagle_List, l => CostumeDataJson.instance.Costume_02_Beagle_List = l)
            .Add(() => CostumeDataJson.instance.Costume_03_French_List, l => CostumeDataJson.instance.Costume_03_French_List = l)
            .Add(() => CostumeDataJson.instance.Costume_04_Schnauzer_List, l => CostumeDataJson.instance.Costume_04_Schnauzer_List = l),

        new CloudList<QuestData>(c => c.Cloud_Quest, () => QuestDataJson.instance.Save_Json_Quest())
            .Add(() => QuestDataJson.instance.List_Quest_01_Char_Get, l => QuestDataJson.instance.List_Quest_01_Char_Get = l)
            .Add(() => QuestDataJson.instance.List_Quest_02_Stage_Clear, l => QuestDataJson.instance.List_Quest_02_Stage_Clear = l)
            .Add(() => QuestDataJson.instance.List_Quest_03_Gold_Get, l => QuestDataJson.instance.List_Quest_03_Gold_Get = l)
            .Add(() => QuestDataJson.instance.List_Quest_04_Soulstone_Get, l => QuestDataJson.instance.List_Quest_04_Soulstone_Get = l)
            .Add(() => QuestDataJson.instance.List_Quest_05_TapSkill_Use, l => QuestDataJson.instance.List_Quest_05_TapSkill_Use = l)
            .Add(() => QuestDataJson.instance.List_Quest_06_Kill_Monster, l => QuestDataJson.instance.List_Quest_06_Kill_Monster = l)
            .Add(() => QuestDataJson.instance.List_Quest_07_Reset_Count, l => QuestDataJson.instance.List_Quest_07_Reset_Count = l)
            .Add(() => QuestDataJson.instance.List_Quest_08_Dungeon_Count, l => QuestDataJson.instance.List_Quest_08_Dungeon_Count = l)
            .Add(() => QuestDataJson.instance.List_Quest_09_View_Ads, l => QuestDataJson.instance.List_Quest_09_View_Ads = l),

        new CloudList<RepaetQuestData>(c => c.Cloud_Repeat_Quest, () => RepeatQuestDataJson.instance.Save_Json_Repeat_Quest())
            .Add(() => RepeatQuestDataJson.instance.List_Repeat_Quests, l => RepeatQuestDataJson.instance.List_Repeat_Quests = l),

        new CloudList<ShopData>(c => c.Cloud_Shop, () => ShopDataJson.instance.Save_Json_Shop())
            .Add(() => ShopDataJson.instance.List_Shop_01_Event_Package, l => ShopDataJson.instance.List_Shop_01_Event_Package = l)
            .Add(() => ShopDataJson.instance.List_Shop_02_Package, l => ShopDataJson.instance.List_Shop_02_Package = l)
            .Add(() => ShopDataJson.instance.List_Shop_03_Ruby, l => ShopDataJson.instance.List_Shop_03_Ruby = l)
            .Add(() => ShopDataJson.instance.List_Shop_04_Items, l => ShopDataJson.instance.List_Shop_04_Items = l)
            .Add(() => ShopDataJson.instance.List_Shop_05_Premium, l => ShopDataJson.instance.List_Shop_05_Premium = l),

        new CloudList<StoryData>(c => c.Cloud_Story, () => StoryDataJson.instance.Save_Json_Story())
            .Add(() => StoryDataJson.instance.List_Storys, l => StoryDataJson.instance.List_Storys = l),

        new CloudList<PostData>(c => c.Cloud_User_Post, () => UserPostDataJson.instance.Save_Json_User_Post())
            .Add(() => UserPostDataJson.instance.List_User_Post, l => UserPostDataJson.instance.List_User_Post = l),

        new CloudList<DailyItem>(c => c.Cloud_Daily, () => DailyDataJson.instance.Save_Json_Daily())
            .Add(() => DailyDataJson.instance.List_DailyItem, l => DailyDataJson.instance.List_DailyItem = l),

        new CloudList<SpecialDailyItem>(c => c.Cloud_Special_Daily, () => SpecialDailyDataJson.instance.Save_Json_Special_Daily())
            .Add(() => SpecialDailyDataJson.instance.List_Special_DailyItem, l => SpecialDailyDataJson.instance.List_Special_DailyItem = l),

        new CloudList<TutorialData>(c => c.Cloud_Tutorial, () => TutorialDataJson.instance.SaveJson())
            .Add(() => TutorialDataJson.instance.Tuto_Data_01, l => TutorialDataJson.instance.Tuto_Data_01 = l)
            .Add(() => TutorialDataJson.instance.Tuto_Data_02, l => TutorialDataJson.instance.Tuto_Data_02 = l)
            .Add(() => TutorialDataJson.instance.Tuto_Data_03, l => TutorialDataJson.instance.Tuto_Data_03 = l)
            .Add(() => TutorialDataJson.instance.Tuto_Data_04, l => TutorialDataJson.instance.Tuto_Data_04 = l)
            .Add(() => TutorialDataJson.instance.Tuto_Data_05, l => TutorialDataJson.instance.Tuto_Data_05 = l)
            .Add(() => TutorialDataJson.instance.Tuto_Data_06, l => TutorialDataJson.instance.Tuto_Data_06 = l)
            .Add(() => TutorialDataJson.instance.Tuto_Data_07, l => TutorialDataJson.instance.Tuto_Data_07 = l),
    };

    /// <summary>
    /// Keeps the first instance; any later copy destroys its whole GameObject.
    /// </summary>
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

    /// <summary>
    /// Packs every table into a SaveCloudData and writes it to the saved game SaveName. When the
    /// write is done, UI_Popup_Cloud_Save.Cloud_Save_Complete runs on the next frame; on a failure it
    /// is only logged.
    /// </summary>
    public void SaveToCloud()
    {
        // 누른 때의 데이터를 저장합니다
        byte[] data = ToBytes(Make_Cloud_Data());
        // The client is captured so the open callback can commit through the same object.
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

        // When saved versions conflict, the one with the longest playtime is kept. The bytes were
        // already built above, so the save holds the state at the moment of the call, not at
        // callback time.
        savedGameClient.OpenWithAutomaticConflictResolution(SaveName, DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime, (SavedGameRequestStatus status, ISavedGameMetadata game) =>
            {
                // On a failed open, nothing is written and Cloud_Save_Complete is not called.
                if (status != SavedGameRequestStatus.Success)
                {
                    Debug.Log("Cloud Save Open Failed : " + status);
                    return;
                }

                // Only the description is updated, stamped with the device's local time.
                SavedGameMetadataUpdate update = new SavedGameMetadataUpdate.Builder()
                    .WithUpdatedDescription("Saved at " + DateTime.Now.ToString())
                    .Build();

                // Writes the bytes and reports the result to OnSavedGameWritten.
                savedGameClient.CommitUpdate(game, update, data, OnSavedGameWritten);
            });
    }

    void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        // A failed write is logged only; the save popup is not told it finished.
        if (status != SavedGameRequestStatus.Success)
        {
            Debug.Log("Cloud Save Failed : " + status);
            return;
        }

        Debug.Log("Cloud Save : " + game.Filename);
        // Called only after a successful write.
        UI_Popup_Cloud_Save.instance.Cloud_Save_Complete();
    }

    /// <summary>
    /// Every table's lists, flattened by Cloud_Lists.
    /// </summary>
    public SaveCloudData Make_Cloud_Data()
    {
        // A fresh object each time, so no cloud list from an earlier call is reused.
        SaveCloudData cloud = new SaveCloudData();
        for (int i = 0; i < Cloud_Lists.Length; i++)
        {
            Cloud_Lists[i].Pack(cloud);
        }
        return cloud;
    }

    /// <summary>
    /// Splits each cloud list back into its table's lists by Cloud_Lists, and saves every table
    /// with its own save method, so the files under persistentDataPath hold the loaded progress.
    /// </summary>
    public void Load_Cloud_Data(SaveCloudData cloud)
    {
        for (int i = 0; i < Cloud_Lists.Length; i++)
        {
            // Each entry sets its table's lists and saves that table's file before the next entry
            // runs.
            Cloud_Lists[i].Unpack(cloud);
        }
    }

    public static byte[] ToBytes(SaveCloudData cloud)
    {
        // Serializes the whole SaveCloudData with LitJson; FromBytes reverses this with the same
        // encoding.
        return Encoding.UTF8.GetBytes(JsonMapper.ToJson(cloud));
    }

    /// <summary>
    /// The saved data, or null when it is empty or not a save (every save holds the user data).
    /// </summary>
    public static SaveCloudData FromBytes(byte[] data)
    {
        // A saved game that was never written reads back as no data, which is treated as no save.
        if (data == null || data.Length == 0)
        {
            return null;
        }

        SaveCloudData cloud;
        try
        {
            // Malformed JSON throws JsonException, which is logged and turned into null.
            cloud = JsonMapper.ToObject<SaveCloudData>(Encoding.UTF8.GetString(data));
        }
        catch (JsonException e)
        {
            Debug.Log("Cloud Data Broken : " + e.Message);
            return null;
        }

        // Make_Cloud_Data always puts exactly one UserData into Cloud_User through Add_One, so a
        // missing or empty Cloud_User means the bytes did not come from this save.
        if (cloud == null || cloud.Cloud_User == null || cloud.Cloud_User.Count == 0)
        {
            return null;
        }
        return cloud;
    }
}
