/*
 * Holds one record of five public fields, left at zeros and a null time by default or filled in
 * parameter order by the second constructor.
 */
using UnityEngine;

public class SpecialDailyItem
{
    public int index;
    public int sdaily_item;
    public int sdaily_get;
    public int sdaily_num;
    public string sdaily_time;

    public SpecialDailyItem()
    {
        index = 0;
        sdaily_item = 0;
        sdaily_get = 0;
        sdaily_num = 0;
        // sdaily_time is kept as a raw string and defaults to null, so readers must handle null.
        sdaily_time = null;
    }

    public SpecialDailyItem(int id, int item, int get, int num , string time)
    {
        index = id;
        sdaily_item = item;
        sdaily_get = get;
        sdaily_num = num;
        sdaily_time = time;
    }
}
