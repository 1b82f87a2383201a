using UnityEngine;

/// <summary>
/// One collectible treasure row; level and price are stored as given, so nothing here keeps the
/// level at or below the maximum level.
/// </summary>
public class TreasureData
{
    public int index;               //인덱스
    public string treasure_name;    //컬렉션기능 보물이름(보상도 이거 따라감)
    public  string treasure_info;   //각 보물에 대한 기본 정보
    public int treasure_lv;         //보물 현재 레벨
    public int treasure_max_lv;     //보물 최대 레벨
    public double treasure_now;     //현재 스탯(보물 레벨별 표기 받으니까)
    public int treasure_money;      //가격 화폐 종류(골드루비..등등)
    public double treasure_price;   //처음 살때의 가격

    /// <summary>
    /// Both levels start at zero, so an unfilled row reads as already at its maximum level.
    /// </summary>
    public TreasureData()
    {
        index = 0;
        treasure_name = null;
        treasure_info = null;
        treasure_lv = 0;
        treasure_max_lv = 0;
        treasure_now = 0;
        treasure_money = 0;
        treasure_price = 0;
    }

    /// <summary>
    /// Price and current stat are double so that large values still fit.
    /// </summary>
    public TreasureData(int id, string name , string info, int lv, int maxlv , double now , int money, double price)
    {
        index = id;
        treasure_name = name;
        treasure_info = info;
        treasure_lv = lv;
        treasure_max_lv = maxlv;
        treasure_now = now;
        treasure_money = money;
        treasure_price = price;
    }
}
