/*
 * Holds one list per kind of saved record in a single object, so all of them can be handled
 * together as one unit.
 */
using System.Collections.Generic;
using UnityEngine;

public class SaveCloudData
{
    /// <summary>
    /// Every list starts out empty rather than null, so a new instance can be filled with Add
    /// straight away.
    /// </summary>
    public List<UserData> Cloud_User = new List<UserData>();
    public List<DogData> Cloud_Character = new List<DogData>();
    public List<CharSkillData> Cloud_Character_Skill = new List<CharSkillData>();
    public List<TreasureData> Cloud_Treasure = new List<TreasureData>();
    public List<Costume> Cloud_Costume = new List<Costume>();
    public List<QuestData> Cloud_Quest = new List<QuestData>();
    public List<RepaetQuestData> Cloud_Repeat_Quest = new List<RepaetQuestData>();
    public List<ShopData> Cloud_Shop = new List<ShopData>();
    public List<StoryData> Cloud_Story = new List<StoryData>();
    /// <summary>
    /// Admin and user posts share the PostData type and are told apart only by which of these two
    /// lists holds them.
    /// </summary>
    public List<PostData> Cloud_Admin_Post = new List<PostData>();
    public List<PostData> Cloud_User_Post = new List<PostData>();
    public List<DailyItem> Cloud_Daily = new List<DailyItem>();
    public List<SpecialDailyItem> Cloud_Special_Daily = new List<SpecialDailyItem>();
    public List<TutorialData> Cloud_Tutorial = new List<TutorialData>();
}
