/*
 * Holds one post record as public fields: title and content, the post_* amounts and a date-time
 * string. Three constructors differ only in how much they set, and none validates or converts
 * values.
 */
using UnityEngine;
public class PostData
{
    public int index;
    public string post_title;
    public string post_content;
    public int post_ruby;
    public double post_gold;
    public double post_refreshstone;
    public double post_goldbone;
    public int post_goldkey;
    public int post_costume;
    public double post_buff;
    public string post_datetime;

    /// <summary>
    /// Defaults leave title, content and post_datetime null and every amount zero.
    /// </summary>
    public PostData()
    {
        index = 0;
        post_title = null;
        post_content = null;
        post_ruby = 0;
        post_gold = 0;
        post_refreshstone = 0;
        post_goldbone = 0;
        post_goldkey = 0;
        post_costume = 0;
        post_buff = 0;
        post_datetime = null;
    }

    /// <summary>
    /// Sets every field except the date-time, which stays null; the next overload is the one to
    /// call when a date-time string is available.
    /// </summary>
    public PostData(int id, string title, string content, int ruby, double gold, double refreshstone, double goldbone, int goldkey, int costume, double buff)
    {
        index = id;
        post_title = title;
        post_content = content;
        post_ruby = ruby;
        post_gold = gold;
        post_refreshstone = refreshstone;
        post_goldbone = goldbone;
        post_goldkey = goldkey;
        post_costume = costume;
        post_buff = buff;
        post_datetime = null;
    }
    /// <summary>
    /// Same as the overload above, but also stores datetime exactly as given, without parsing it.
    /// </summary>
    public PostData(int id, string title, string content, int ruby, double gold, double refreshstone, double goldbone, int goldkey, int costume, double buff, string datetime)
    {
        index = id;
        post_title = title;
        post_content = content;
        post_ruby = ruby;
        post_gold = gold;
        post_refreshstone = refreshstone;
        post_goldbone = goldbone;
        post_goldkey = goldkey;
        post_costume = costume;
        post_buff = buff;
        post_datetime = datetime;
    }
}
