/*
 * Holds one daily record of four ints and a time string, either copied unchanged from the
 * constructor arguments or defaulted to zeros and a null time.
 */
using UnityEngine;

public class DailyItem
{
    public int index;
    public int daily_item;
    public int daily_get;
    public int daily_value;
    public string daily_time;

    public DailyItem()
    {
        index = 0;
        daily_item = 0;
        daily_get = 0;
        daily_value = 0;
        daily_time = null;
    }

    public DailyItem(int id, int item, int get, int value, string time)
    {
        index = id;
        daily_item = item;
        daily_get = get;
        daily_value = value;
        daily_time = time;
    }
}
