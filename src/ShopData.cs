using UnityEngine;

/// <summary>
/// One shop table row; the full constructor takes its arguments in the same order as the fields are
/// declared, so a new column must be added to both the field list and the constructor at the same
/// position.
/// </summary>
public class ShopData
{
    //테이블에서 가져온다.
    public int index;               //인덱스
    public string shop_name;        //상점목록에 뜰 상품
    public string shop_info;
    public string shop_add_info;    //상점선택시 +알파 정보(주로 버프정보라던가)
    public int shop_buy_money;      //판매가격(루비구매정보)
    public int shop_grade;          //상점 상품 등급
    public int shop_price;          //일반 재화 살수 있는 가격 정보
    public int shop_costume;        //코스튬아이템 받기 상품
    public int shop_buff_speed;     //광고보면 몇초 버프주는지
    public int shop_buff_attack;    //광고보면 공격력 버프 시간
    public int shop_buff_gold;      //광고보면 골드퍼 버프 시간
    public int shop_get_ruby;       //광고 시청시 받을수있는 루비 보상
    public int shop_get_ruby_bonus; //광고 루비 보너스
    public int shop_get_gold;       //광고보면 무료보상 골드양
    public int shop_get_bone;       //광고보면 무료보상 뼈다귀양
    public int shop_get_key;        //광고보면 무료보상 열쇠양
    public int shop_get_value;      //이벤트퀘스트별로 얼마 받을 수 있는지
    public int shop_get_max_value;  //최대 얼마까지 보상 가능한지(광고보면 하루 몇번보너스 주는지)

    /// <summary>
    /// Leaves every number at zero and every string null, so callers reading an unfilled row must
    /// handle null text.
    /// </summary>
    public ShopData()
    {
        index = 0;
        shop_name = null;
        shop_info = null;
        shop_add_info = null;
        shop_buy_money = 0;
        shop_grade = 0;
        shop_price = 0;
        shop_costume = 0;
        shop_buff_speed = 0;
        shop_buff_attack = 0;
        shop_buff_gold = 0;
        shop_get_ruby = 0;
        shop_get_ruby_bonus = 0;
        shop_get_gold = 0;
        shop_get_bone = 0;
        shop_get_key = 0;
        shop_get_value = 0;
        shop_get_max_value = 0;
    }

    /// <summary>
    /// Arguments are positional and mostly int, so a swapped column compiles silently; keep the
    /// order in step with the table.
    /// </summary>
    public ShopData(int id, string name , string info, string a_info, int money, int grade, int price, int costume, 
        int b_speed, int b_attack, int b_gold, int ruby, int ruby_bonus, int gold, int bone, int key, int get_value, int get_max_value)
    {
        index = id;
        shop_name = name;
        shop_info = info;
        shop_add_info = a_info;
        shop_buy_money = money;
        shop_grade = grade;
        shop_price = price;
        shop_costume = costume;
        shop_buff_speed = b_speed;
        shop_buff_attack = b_attack;
        shop_buff_gold = b_gold;
        shop_get_ruby = ruby;
        shop_get_ruby_bonus = ruby_bonus;
        shop_get_gold = gold;
        shop_get_bone = bone;
        shop_get_key = key;
        shop_get_value = get_value;
        shop_get_max_value = get_max_value;
    }
}
