/*
 * Carries one story record of five public fields, set in parameter order or left at zero and null.
 */
using UnityEngine;

public class StoryData
{
    public int index;
    public string story_name;
    public int story_kind;
    public string story_lock_info;
    public int story_get_value;

    public StoryData()
    {
        index = 0;
        story_name = null;
        story_kind = 0;
        story_lock_info = null;
        story_get_value = 0;
    }

    /// <summary>
    /// Short parameter names map to longer fields: info fills story_lock_info and get fills
    /// story_get_value.
    /// </summary>
    public StoryData(int id, string name, int kind, string info, int get)
    {
        index = id;
        story_name = name;
        story_kind = kind;
        story_lock_info = info;
        story_get_value = get;
    }
}
