/// <summary>
/// Holds one player's saved progress, currencies, buffs and flags as public fields. The
/// parameterless constructor sets new-player defaults. The other constructor copies 31 values into
/// the fields in declaration order.
/// </summary>
public class UserData
{
    public int user_vip;
    /// <summary>
    /// Currency amounts are doubles, so very large values fit, but they lose exact whole-number
    /// precision above 2^53.
    /// </summary>
    public double user_gold;
    public double user_ruby;
    public double user_count_ruby;
    public double user_refresh_stone;
    public double user_count_refresh_stone;
    public double user_goldbone;
    public double user_count_goldbone;
    public int user_goldkey;
    public int user_ticket;
    public int user_now_stage;
    public int user_best_stage;
    public int user_count_stage;
    public int user_refresh_num;
    public string user_goldkey_time;
    public int user_lv_challenge_tower;
    public int user_dungeon_count_tower;
    public int user_max_cat_dungeon;
    public int user_dungeon_count_thiefcat;
    public double user_monster_status_atk;
    public double user_monster_status_hp;
    public int user_count_taco;
    public double user_buff_speed;
    public int user_buff_speed_rate;
    public double user_buff_atk;
    public int user_buff_atk_rate;
    public double user_buff_gold;
    public int user_buff_gold_rate;
    public int user_count_daily;
    public double user_playtime;
    /// <summary>
    /// Stored as an int flag rather than a bool.
    /// </summary>
    public int user_get_facebook;


    public UserData()
    {
        // Zero assignments here repeat the C# field defaults; the non-zero ones below are the real
        // starting values.
        user_vip = 0;
        user_gold = 0;
        user_ruby = 0;
        user_count_ruby = 0;
        user_refresh_stone = 0;
        user_count_refresh_stone = 0;
        user_goldbone = 0;
        user_count_goldbone = 0;
        // A new player starts with 10 gold keys.
        user_goldkey = 10;
        user_ticket = 0;
        // Current and best stage both start at stage 1, not 0.
        user_now_stage = 1;
        user_best_stage = 1;
        user_count_stage = 0;
        user_refresh_num = 0;
        user_goldkey_time = string.Empty;
        // Tower level also starts at 1.
        user_lv_challenge_tower = 1;
        user_dungeon_count_tower = 0;
        user_max_cat_dungeon = 0;
        user_dungeon_count_thiefcat = 0;
        // Starting monster stats are 8 attack and 100 health.
        user_monster_status_atk = 8;
        user_monster_status_hp = 100;
        user_count_taco = 0;
        user_buff_speed = 0;
        // Speed and attack buff rates start at 1, while the gold buff rate starts at 0.
        user_buff_speed_rate = 1;
        user_buff_atk = 0;
        user_buff_atk_rate = 1;
        user_buff_gold = 0;
        user_buff_gold_rate = 0;
        user_count_daily = 0;
        user_playtime = 0;
        user_get_facebook = 0;
    }

    /// <summary>
    /// Arguments are positional and many share a type, so swapping two ints or two doubles still
    /// compiles but stores values in the wrong fields. Keep the parameter order in step with the
    /// field order.
    /// </summary>
    public UserData(int vip, double gold, double ruby, double count_ruby, double refresh_stone, double count_refresh_stone, double goldbone, double count_goldbone, int goldkey, int ticket, int now_stage,
        int best_stage, int count_stage, int refresh_num, string keytime, int lv_tower, int count_tower, int max_cat, int count_thiefcat, double monster_atk, double monster_hp, int count_taco, double buff_speed, int buff_speed_rate, double buff_atk,
        int buff_atk_rate, double buff_gold, int buff_gold_rate, int count_daily, double playtime, int get_facebook
        )
    {
        // 유저 vip 부분
        user_vip = vip;

        // 유저 재화
        user_gold = gold;
        user_ruby = ruby;
        user_count_ruby = count_ruby;
        user_refresh_stone = refresh_stone;
        user_count_refresh_stone = count_refresh_stone;
        user_goldbone = goldbone;
        user_count_goldbone = count_goldbone;

        user_goldkey = goldkey;
        // 황금열쇠 갯수

        user_ticket = ticket;
        //일반 던전입장 

        user_now_stage = now_stage;
        user_best_stage = best_stage;
        user_count_stage = count_stage;
        user_refresh_num = refresh_num;

        // Copied as given, so a null argument stays null here.
        user_goldkey_time = keytime;
        user_lv_challenge_tower = lv_tower;
        user_dungeon_count_tower = count_tower;

        // 도둑고양이 데이터
        user_max_cat_dungeon = max_cat;
        user_dungeon_count_thiefcat = count_thiefcat;

        // 몬스터 스텟증가 수치
        user_monster_status_atk = monster_atk;
        user_monster_status_hp = monster_hp;
        user_count_taco = count_taco;

        // 버프현황
        user_buff_speed = buff_speed;
        user_buff_speed_rate = buff_speed_rate;

        user_buff_atk = buff_atk;
        user_buff_atk_rate = buff_atk_rate;

        user_buff_gold = buff_gold;
        user_buff_gold_rate = buff_gold_rate;

        // 출석체크 받았는지 검사
        user_count_daily = count_daily;

        // 플레이 시간 저장
        user_playtime = playtime;

        // 페이스북 보상 받았는지 체크
        user_get_facebook = get_facebook;
    }
}
