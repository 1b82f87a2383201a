/*
 * Holds one post as plain public fields: an index, an inData string, a title, content, and seven
 * item name and count pairs. The parameterless constructor leaves every string null and every
 * number zero, while the other copies its arguments into the fields in order.
 */
using UnityEngine;
using BackEnd;
using LitJson;
using Firebase.Analytics;

public class AdminPostItem
{
    public int post_index;
    public string post_inData;
    public string post_title;
    public string post_content;
    public string post_ruby;
    /// <summary>
    /// Counts are typed per item: ruby, goldkey and costume counts are int, while gold,
    /// refreshstone, goldbone and buff counts are double.
    /// </summary>
    public int post_ruby_count;
    public string post_gold;
    public double post_gold_count;
    public string post_refreshstone;
    public double post_refreshstone_count;
    public string post_goldbone;
    public double post_goldbone_count;
    public string post_goldkey;
    public int post_goldkey_count;
    public string post_costume;
    public int post_costume_count;
    public string post_buff;
    public double post_buff_count;


    public AdminPostItem()
    {
        post_index = 0;
        post_inData = null;
        post_title = null;
        post_content = null;
        post_ruby = null;
        post_ruby_count = 0;
        post_gold = null;
        post_gold_count = 0;
        post_refreshstone = null;
        post_refreshstone_count = 0;
        post_goldbone = null;
        post_goldbone_count = 0;
        post_goldkey = null;
        post_goldkey_count = 0;
        post_costume = null;
        post_costume_count = 0;
        post_buff = null;
        post_buff_count = 0;
    }


    /// <summary>
    /// The numbered item arguments map by position: item_01 to ruby, item_02 to gold, and so on
    /// through item_07 to buff, so an item_02_count of 1500.0 sets post_gold_count to 1500.
    /// </summary>
    public AdminPostItem(int index, string inData, string title, string content, string item_01, int item_01_count, string item_02, double item_02_count, string item_03, double item_03_count, string item_04, double item_04_count, string item_05, int item_05_count, string item_06, int item_06_count, string item_07, double item_07_count)
    {
        post_index = index;
        post_inData = inData;
        post_title = title;
        post_content = content;
        post_ruby = item_01;
        post_ruby_count = item_01_count;
        post_gold = item_02;
        post_gold_count = item_02_count;
        post_refreshstone = item_03;
        post_refreshstone_count = item_03_count;
        post_goldbone = item_04;
        post_goldbone_count = item_04_count;
        post_goldkey = item_05;
        post_goldkey_count = item_05_count;
        post_costume = item_06;
        post_costume_count = item_06_count;
        post_buff = item_07;
        post_buff_count = item_07_count;
    }
}
