using System;
using System.Collections.Generic;
using System.Globalization;

namespace Value
{
    /// <summary>
    /// The game's formulas. Callers read the levels from the data tables and pass them in; each
    /// effect comes back as a rate (0.2 = 20 %) that the caller multiplies by its own base, unless
    /// noted otherwise. Level 0 (not bought / not owned) gives no bonus.
    /// </summary>
    public static class ValueCalculation
    {
        #region Helpers

        // level × step; 레벨 0 이하는 효과 없음
        static double Rate(int level, double step)
        {
            if (level <= 0)
            {
                return 0;
            }
            return level * step;
        }

        // 액티브 스킬: 레벨 1의 값 + 레벨당 증가량
        static double Active(int level, double first, double step)
        {
            if (level <= 0)
            {
                return 0;
            }
            return first + step * (level - 1);
        }

        // 패시브 n번째 스킬: 초월 5n에 열리고, 이후 초월 10마다 한 레벨
        static int PassiveCheck(int number, int level)
        {
            return 5 * number + 10 * Math.Max(level, 0);
        }

        // 황금뼈 보물 가격: 첫 가격 × growth^level (정수)
        static double MaterialPrice(double first, double growth, int level)
        {
            return Math.Floor(first * Math.Pow(growth, Math.Max(level, 0)));
        }

        // 코스튬 강화 가격 (루비): level → level + 1
        static double CostumePrice(int level)
        {
            return 100 * (Math.Max(level, 0) + 1);
        }

        // 상자 코스튬 (칸 9): 보유 시 0.15 + 0.05 × level
        static double CostumeBox(int level)
        {
            if (level <= 0)
            {
                return 0;
            }
            return 0.15 + 0.05 * level;
        }

        // 던전 층 → 스테이지 (1층 = 1스테이지)
        static int DungeonStage(int floor)
        {
            return Math.Max(floor, 1);
        }

        static double BaseAtk(int index)
        {
            return DogDataJson.instance.dogDataList[index].ch_atk;
        }

        static double BaseHp(int index)
        {
            return DogDataJson.instance.dogDataList[index].ch_maxhp;
        }

        static int CountOwned(List<Costume> list)
        {
            int count = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].costume_get == 1)
                {
                    count++;
                }
            }
            return count;
        }

        #endregion

        #region Display

        /// <summary>
        /// type 0: a flat number as it is ("3", "300"); type n ≥ 1: a rate as a percent with n
        /// decimals (0.125 with type 1 → "12.5%").
        /// </summary>
        public static string _Convert_Value_To_Percent(int type, double value)
        {
            if (type <= 0)
            {
                return value.ToString("0.##", CultureInfo.InvariantCulture);
            }
            return (value * 100).ToString("F" + type, CultureInfo.InvariantCulture) + "%";
        }

        #endregion

        #region Stage

        /// <summary>일반 몬스터 공격력: 8 × 1.12^(stage - 1), 서버 StageData 차트와 같음.</summary>
        public static double Calculation_MonsterStat_Atk(int stage)
        {
            return 8 * Math.Pow(1.12, stage - 1);
        }

        /// <summary>일반 몬스터 체력: 100 × 1.15^(stage - 1), 서버 StageData 차트와 같음.</summary>
        public static double Calculation_MonsterStat_Hp(int stage)
        {
            return 100 * Math.Pow(1.15, stage - 1);
        }

        /// <summary>몬스터 한 마리의 골드: 그 스테이지 몬스터 체력의 1/10.</summary>
        public static double CalculationStageGold(int stage)
        {
            return Calculation_MonsterStat_Hp(stage) / 10;
        }

        /// <summary>
        /// Soul stones for a reset at this stage: stage² / 25, floored (stage 50 → 100, so the 10 %
        /// soul stone tile gives the same 10 there as the flat reward below stage 50).
        /// </summary>
        public static double Calculation_SoulStone(int stage)
        {
            return Math.Floor((double)stage * stage / 25);
        }

        /// <summary>광고 보상 골드: 현재 스테이지 골드 × 100.</summary>
        public static double Calculation_Get_Ads_Gold()
        {
            return CalculationStageGold(UserDataScript.instance.m_Stage) * 100;
        }

        /// <summary>루비로 사는 골드: 현재 스테이지 골드 × 300.</summary>
        public static double Calculation_Get_Ruby_Gold()
        {
            return CalculationStageGold(UserDataScript.instance.m_Stage) * 300;
        }

        /// <summary>출석 보상: 표의 값 그대로.</summary>
        public static int Calculation_DailyCheck_Value(int value)
        {
            return value;
        }

        #endregion

        #region Character

        /// <summary>Attack at a level: the dog's base ch_atk (10) × 1.1^(level - 1).</summary>
        public static double CalculationStat_Atk(int level, int index)
        {
            return BaseAtk(index) * Math.Pow(1.1, level - 1);
        }

        /// <summary>HP at a level: the dog's base ch_maxhp (100) × 1.1^(level - 1).</summary>
        public static double CalculationStat_Hp(int level, int index)
        {
            return BaseHp(index) * Math.Pow(1.1, level - 1);
        }

        /// <summary>초월 보너스 (공격력과 체력에 같이 더함): ch_atk × 5 × 초월 레벨.</summary>
        public static double CalculationStat_Transcendence_Atk(int level, int index)
        {
            return BaseAtk(index) * 5 * Math.Max(level, 0);
        }

        /// <summary>
        /// Gold for count level-ups from level: the sum of 10 × 1.12^(l - 1) for l = level ..
        /// level + count - 1.
        /// </summary>
        public static double CalculationGold_LevelUp(int level, int count)
        {
            if (count <= 0)
            {
                return 0;
            }
            return 10 * Math.Pow(1.12, level - 1) * (Math.Pow(1.12, count) - 1) / 0.12;
        }

        /// <summary>
        /// Soul stones for count ranks from level: the sum of 10 + 5t for t = level .. level +
        /// count - 1.
        /// </summary>
        public static double CalculationGold_Transcendence_LevelUp(int level, int count)
        {
            if (count <= 0)
            {
                return 0;
            }
            return 10.0 * count + 5.0 * ((double)count * level + (double)count * (count - 1) / 2);
        }

        #endregion

        #region Tap

        /// <summary>탭 공격: 파티 공격력 합의 10%.</summary>
        public static double Calculation_Tap_Skill_Atk()
        {
            return DaengDaengScript.instance.m_dogsAtk * 0.1;
        }

        /// <summary>탭 회복: 파티 최대 체력의 5%.</summary>
        public static double Calculation_Tap_Skill_Heal()
        {
            return DaengDaengScript.instance.m_dogsMaxHp * 0.05;
        }

        /// <summary>탭 골드: 현재 스테이지 골드의 10%.</summary>
        public static double Calculation_Tap_Skill_Gold()
        {
            return CalculationStageGold(UserDataScript.instance.m_Stage) * 0.1;
        }

        #endregion

        #region Active Skill

        /// <summary>메테오 피해 배율: 레벨 1에 0.5, 레벨당 +0.15.</summary>
        public static double Calculation_Skill_Daeng_Active_Meteo(int level)
        {
            return Active(level, 0.5, 0.15);
        }

        /// <summary>골드 폭탄 (스테이지 골드 배율): 레벨당 0.5.</summary>
        public static double Calculation_Skill_Beagle_Active_GoldBomb(int level)
        {
            return Active(level, 0.5, 0.5);
        }

        /// <summary>위협 (몬스터 공격력, 체력 감소율): 레벨 1에 0.2, 레벨당 +0.07.</summary>
        public static double Calculation_Skill_French_Active_Threat(int level)
        {
            return Active(level, 0.2, 0.07);
        }

        /// <summary>기절 확률: 레벨 1에 0.08, 레벨당 +0.005.</summary>
        public static double Calculation_Skill_Schnauzer_Active_Stun(int level)
        {
            return Active(level, 0.08, 0.005);
        }

        /// <summary>메테오 강화 가격 (영혼석): 20 × level.</summary>
        public static double Calculation_Skill_Daeng_Active_Meteo_Price(int level)
        {
            return 20 * Math.Max(level, 1);
        }

        /// <summary>골드 폭탄 강화 가격 (영혼석): 20 × level.</summary>
        public static double Calculation_Skill_Beagle_Active_GoldBomb_Price(int level)
        {
            return 20 * Math.Max(level, 1);
        }

        /// <summary>위협 강화 가격 (영혼석): 100 × level (최대 10레벨).</summary>
        public static double Calculation_Skill_French_Active_Threat_Price(int level)
        {
            return 100 * Math.Max(level, 1);
        }

        /// <summary>기절 강화 가격 (영혼석): 20 × level.</summary>
        public static double Calculation_Skill_Schnauzer_Active_Stun_Price(int level)
        {
            return 20 * Math.Max(level, 1);
        }

        /// <summary>던전 메테오 (공격력 대비 추가 피해): 레벨 1에 1.0, 레벨당 +0.1.</summary>
        public static double Calculation_Dungeon_Skill_Daeng_Active_Meteo(int level)
        {
            return Active(level, 1.0, 0.1);
        }

        /// <summary>머니 힐링 (최대 체력 대비 회복): 레벨 1에 0.1, 레벨당 +0.01.</summary>
        public static double Calculation_Dungeon_Skill_Beagle_Active_Goldbomb(int level)
        {
            return Active(level, 0.1, 0.01);
        }

        /// <summary>던전 위협 (공격력 감소율): 레벨 1에 0.3, 레벨당 +0.03.</summary>
        public static double Calculation_Dungeon_Skill_French_Active_Threat(int level)
        {
            return Active(level, 0.3, 0.03);
        }

        /// <summary>강타 기절 시간 (초): 레벨 1에 1초, 레벨당 +0.05초.</summary>
        public static double Calculation_Dungeon_Skill_Schnauzer_Active_Sturn(int level)
        {
            return Active(level, 1, 0.05);
        }

        #endregion

        #region Passive Skill

        // 값은 스킬 레벨 (0 ~ 10)의 비율, _Check는 다음 레벨에 필요한 초월 레벨

        /// <summary>트리플 킥 (대댕이 공격력): 0.1 × level.</summary>
        public static double Calculation_Skill_Daeng_Passive_01_TripleKick(int level)
        {
            return Rate(level, 0.1);
        }

        public static int Calculation_Skill_Daeng_Passive_01_TripleKick_Check(int level)
        {
            return PassiveCheck(1, level);
        }

        /// <summary>할퀴기 (대댕이 치명타 공격력, 더하기): 0.1 × level.</summary>
        public static double Calculation_Skill_Daeng_Passive_02_Scratch(int level)
        {
            return Rate(level, 0.1);
        }

        public static int Calculation_Skill_Daeng_Passive_02_Scratch_Check(int level)
        {
            return PassiveCheck(2, level);
        }

        /// <summary>튼튼함 (체력): 0.05 × level.</summary>
        public static double Calculation_Skill_Daeng_Passive_03_Healthful(int level)
        {
            return Rate(level, 0.05);
        }

        public static int Calculation_Skill_Daeng_Passive_03_Healthful_Check(int level)
        {
            return PassiveCheck(3, level);
        }

        /// <summary>조준 (치명타 확률): 0.01 × level.</summary>
        public static double Calculation_Skill_Daeng_Passive_04_LockOn(int level)
        {
            return Rate(level, 0.01);
        }

        public static int Calculation_Skill_Daeng_Passive_04_LockOn_Check(int level)
        {
            return PassiveCheck(4, level);
        }

        /// <summary>반사 확률: 0.02 × level.</summary>
        public static double Calculation_Skill_Daeng_Passive_05_Reflection(int level)
        {
            return Rate(level, 0.02);
        }

        public static int Calculation_Skill_Daeng_Passive_05_Reflection_Check(int level)
        {
            return PassiveCheck(5, level);
        }

        /// <summary>시간 조작 (레벨업 골드 감소): 0.02 × level.</summary>
        public static double Calculation_Skill_Beagle_Passive_01_TimeCheat(int level)
        {
            return Rate(level, 0.02);
        }

        public static int Calculation_Skill_Beagle_Passive_01_TimeCheat_Check(int level)
        {
            return PassiveCheck(1, level);
        }

        /// <summary>골드 헌터 (처치 골드): 0.05 × level.</summary>
        public static double Calculation_Skill_Beagle_Passive_02_GoldHunter(int level)
        {
            return Rate(level, 0.05);
        }

        public static int Calculation_Skill_Beagle_Passive_02_GoldHunter_Check(int level)
        {
            return PassiveCheck(2, level);
        }

        /// <summary>영혼 헌터 (환생 영혼석): 0.04 × level.</summary>
        public static double Calculation_Skill_Beagle_Passive_03_SoulHunter(int level)
        {
            return Rate(level, 0.04);
        }

        public static int Calculation_Skill_Beagle_Passive_03_SoulHunter_Check(int level)
        {
            return PassiveCheck(3, level);
        }

        /// <summary>힘자랑 (모든 강아지 공격력): 0.05 × level.</summary>
        public static double Calculation_Skill_Beagle_Passive_04_Strength(int level)
        {
            return Rate(level, 0.05);
        }

        public static int Calculation_Skill_Beagle_Passive_04_Strength_Check(int level)
        {
            return PassiveCheck(4, level);
        }

        /// <summary>도둑의 마음 (보스 처치 시 환생 영혼석의 몫): 0.001 × level.</summary>
        public static double Calculation_Skill_Beagle_Passive_05_ThiefMind(int level)
        {
            return Rate(level, 0.001);
        }

        public static int Calculation_Skill_Beagle_Passive_05_ThiefMind_Check(int level)
        {
            return PassiveCheck(5, level);
        }

        /// <summary>힘자랑 (모든 강아지 공격력): 0.05 × level.</summary>
        public static double Calculation_Skill_French_Passive_01_Strength(int level)
        {
            return Rate(level, 0.05);
        }

        public static int Calculation_Skill_French_Passive_01_Strength_Check(int level)
        {
            return PassiveCheck(1, level);
        }

        /// <summary>튼튼함 (체력): 0.05 × level.</summary>
        public static double Calculation_Skill_French_Passive_02_Healthful(int level)
        {
            return Rate(level, 0.05);
        }

        public static int Calculation_Skill_French_Passive_02_Healthful_Check(int level)
        {
            return PassiveCheck(2, level);
        }

        /// <summary>할퀴기 (치명타 공격력, 더하기): 0.05 × level.</summary>
        public static double Calculation_Skill_French_Passive_03_Scratch(int level)
        {
            return Rate(level, 0.05);
        }

        public static int Calculation_Skill_French_Passive_03_Scratch_Check(int level)
        {
            return PassiveCheck(3, level);
        }

        /// <summary>질주 (이동 대기 시간 감소): 0.01 × level.</summary>
        public static float Calculation_Skill_French_Passive_04_HighSpeed(int level)
        {
            return (float)Rate(level, 0.01);
        }

        public static int Calculation_Skill_French_Passive_04_HighSpeed_Check(int level)
        {
            return PassiveCheck(4, level);
        }

        /// <summary>그림자 (회피 확률): 0.01 × level.</summary>
        public static double Calculation_Skill_French_Passive_05_Shadower(int level)
        {
            return Rate(level, 0.01);
        }

        public static int Calculation_Skill_French_Passive_05_Shadower_Check(int level)
        {
            return PassiveCheck(5, level);
        }

        /// <summary>골드 헌터 (처치 골드): 0.05 × level.</summary>
        public static double Calculation_Skill_Schnauzer_Passive_01_GoldHunter(int level)
        {
            return Rate(level, 0.05);
        }

        public static int Calculation_Skill_Schnauzer_Passive_01_GoldHunter_Check(int level)
        {
            return PassiveCheck(1, level);
        }

        /// <summary>응징 (탭 공격력): 0.1 × level.</summary>
        public static double Calculation_Skill_Schnauzer_Passive_02_Funishment(int level)
        {
            return Rate(level, 0.1);
        }

        public static int Calculation_Skill_Schnauzer_Passive_02_Funishment_Check(int level)
        {
            return PassiveCheck(2, level);
        }

        /// <summary>포션 강화 (탭 회복량): 0.1 × level.</summary>
        public static double Calculation_Skill_Schnauzer_Passive_03_PotionUp(int level)
        {
            return Rate(level, 0.1);
        }

        public static int Calculation_Skill_Schnauzer_Passive_03_PotionUp_Check(int level)
        {
            return PassiveCheck(3, level);
        }

        /// <summary>조준 (치명타 확률): 0.01 × level.</summary>
        public static double Calculation_Skill_Schnauzer_Passive_04_LockOn(int level)
        {
            return Rate(level, 0.01);
        }

        public static int Calculation_Skill_Schnauzer_Passive_04_LockOn_Check(int level)
        {
            return PassiveCheck(4, level);
        }

        /// <summary>힐 브레드 확률, 퍼센트 단위 (0 ~ 99 주사위와 바로 비교): 2 × level.</summary>
        public static double Calculation_Skill_Schnauzer_Passive_05_HealBread(int level)
        {
            return Rate(level, 2);
        }

        public static int Calculation_Skill_Schnauzer_Passive_05_HealBread_Check(int level)
        {
            return PassiveCheck(5, level);
        }

        #endregion

        #region Treasure Gem

        /// <summary>환생 영혼석 증가: 0.05 × level.</summary>
        public static double Calculation_Treasure_Gem_01_Reset_Increase_Soul(int level)
        {
            return Rate(level, 0.05);
        }

        /// <summary>환생 시작 스테이지 비율 (시작 = 1 + 스테이지 × 비율): 0.01 × level.</summary>
        public static double Calculation_Treasure_Gem_02_Reset_Increase_Stage(int level)
        {
            return Rate(level, 0.01);
        }

        /// <summary>스테이지당 몬스터 수 감소: 레벨당 1마리.</summary>
        public static int Calculation_Treasure_Gem_03_Decrease_Stage_Monster(int level)
        {
            return Math.Max(level, 0);
        }

        /// <summary>열쇠 최대 보관 수: 10 + level (UserDataScript.GoldKey_Max와 같음).</summary>
        public static int Calculation_Treasure_Gem_04_Key_Poket(int level)
        {
            return 10 + Math.Max(level, 0);
        }

        /// <summary>루비 가격: 100 + 50 × level.</summary>
        public static double Calculation_Treasure_Gem_01_Price_Reset_Increase_Soul(int level)
        {
            return 100 + 50 * Math.Max(level, 0);
        }

        /// <summary>루비 가격: 100 + 50 × level.</summary>
        public static double Calculation_Treasure_Gem_02_Price_Reset_Increase_Stage(int level)
        {
            return 100 + 50 * Math.Max(level, 0);
        }

        /// <summary>루비 가격: 300 × (level + 1).</summary>
        public static double Calculation_Treasure_Gem_03_Price_Decrease_Stage_Monster(int level)
        {
            return 300 * (Math.Max(level, 0) + 1);
        }

        /// <summary>루비 가격: 300 + 100 × level.</summary>
        public static double Calculation_Treasure_Gem_04_Price_Key_Poket(int level)
        {
            return 300 + 100 * Math.Max(level, 0);
        }

        #endregion

        #region Treasure Material

        // 효과는 레벨 비율, 가격은 황금뼈 (최대 999 레벨은 ×1.1, 최대 100 레벨은 ×1.15씩)

        /// <summary>공격력 증가: 0.01 × level.</summary>
        public static double Calculation_Treasure_Material_01_Increase_Atk(int level)
        {
            return Rate(level, 0.01);
        }

        /// <summary>체력 증가: 0.01 × level.</summary>
        public static double Calculation_Treasure_Material_02_Increase_Hp(int level)
        {
            return Rate(level, 0.01);
        }

        /// <summary>치명타 공격력 증가 (더하기): 0.01 × level.</summary>
        public static double Calculation_Treasure_Material_03_Increase_CriDmg(int level)
        {
            return Rate(level, 0.01);
        }

        /// <summary>처치 골드 증가: 0.01 × level.</summary>
        public static double Calculation_Treasure_Material_04_Increase_Gold(int level)
        {
            return Rate(level, 0.01);
        }

        /// <summary>공격 간격 감소: 0.005 × level.</summary>
        public static double Calculation_Treasure_Material_05_Increase_Atk_Speed(int level)
        {
            return Rate(level, 0.005);
        }

        /// <summary>치명타 확률 증가: 0.002 × level.</summary>
        public static double Calculation_Treasure_Material_06_Increase_Critical_Rate(int level)
        {
            return Rate(level, 0.002);
        }

        /// <summary>이동 대기 시간 감소: 0.002 × level.</summary>
        public static float Calculation_Treasure_Material_07_Increase_MoveSpeed(int level)
        {
            return (float)Rate(level, 0.002);
        }

        /// <summary>몬스터 공격력 감소: 0.005 × level.</summary>
        public static double Calculation_Treasure_Material_08_Decrease_Monster_Atk(int level)
        {
            return Rate(level, 0.005);
        }

        /// <summary>몬스터 체력 감소: 0.005 × level.</summary>
        public static double Calculation_Treasure_Material_09_Decrease_Monster_Hp(int level)
        {
            return Rate(level, 0.005);
        }

        /// <summary>레벨업 골드 감소: 0.005 × level.</summary>
        public static double Calculation_Treasure_Material_10_Decrease_Upgrade_Price(int level)
        {
            return Rate(level, 0.005);
        }

        /// <summary>미믹 출현률 증가 (기본 확률의 몫): 0.01 × level.</summary>
        public static double Calculation_Treasure_Material_11_Increase_Mimic_Rate(int level)
        {
            return Rate(level, 0.01);
        }

        /// <summary>미믹 골드 증가: 0.01 × level.</summary>
        public static double Calculation_Treasure_Material_12_Increase_Mimic_Gold(int level)
        {
            return Rate(level, 0.01);
        }

        /// <summary>황금 몬스터 출현률 증가: 0.001 × level.</summary>
        public static double Calculation_Treasure_Material_13_Increase_Goldbone(int level)
        {
            return Rate(level, 0.001);
        }

        public static double Calculation_Treasure_Material_01_Price_Increase_Atk(int level)
        {
            return MaterialPrice(10, 1.1, level);
        }

        public static double Calculation_Treasure_Material_02_Price_Increase_Hp(int level)
        {
            return MaterialPrice(10, 1.1, level);
        }

        public static double Calculation_Treasure_Material_03_Price_Increase_CriDmg(int level)
        {
            return MaterialPrice(10, 1.1, level);
        }

        public static double Calculation_Treasure_Material_04_Price_Increase_Gold(int level)
        {
            return MaterialPrice(10, 1.1, level);
        }

        public static double Calculation_Treasure_Material_05_Price_Increase_Atk_Speed(int level)
        {
            return MaterialPrice(20, 1.15, level);
        }

        public static double Calculation_Treasure_Material_06_Price_Increase_Critical_Rate(int level)
        {
            return MaterialPrice(20, 1.15, level);
        }

        public static double Calculation_Treasure_Material_07_Price_Increase_MoveSpeed(int level)
        {
            return MaterialPrice(20, 1.15, level);
        }

        public static double Calculation_Treasure_Material_08_Price_Decrease_Monster_Atk(int level)
        {
            return MaterialPrice(20, 1.15, level);
        }

        public static double Calculation_Treasure_Material_09_Price_Decrease_Monster_Hp(int level)
        {
            return MaterialPrice(20, 1.15, level);
        }

        public static double Calculation_Treasure_Material_10_Price_Decrease_Upgrade_Price(int level)
        {
            return MaterialPrice(30, 1.15, level);
        }

        public static double Calculation_Treasure_Material_11_Price_Increase_Mimic_Rate(int level)
        {
            return MaterialPrice(30, 1.15, level);
        }

        public static double Calculation_Treasure_Material_12_Price_Increase_Mimic_Gold(int level)
        {
            return MaterialPrice(30, 1.1, level);
        }

        public static double Calculation_Treasure_Material_13_Price_Increase_Goldbone(int level)
        {
            return MaterialPrice(30, 1.15, level);
        }

        #endregion

        #region Costume

        // 능력치 코스튬 (칸 9 ~ 12, 레벨 1 ~ 10), 미보유 (레벨 0)는 효과 없음; 가격은 루비

        /// <summary>보유 코스튬 수 × 0.01 (공격력, 체력 보너스).</summary>
        public static double Calculation_Costume_Collection_Status()
        {
            CostumeDataJson data = CostumeDataJson.instance;
            int owned = CountOwned(data.Costume_01_Daeng_List) + CountOwned(data.Costume_02_Beagle_List)
                + CountOwned(data.Costume_03_French_List) + CountOwned(data.Costume_04_Schnauzer_List);
            return owned * 0.01;
        }

        /// <summary>모든 캐릭터 공격력: 0.15 + 0.05 × level.</summary>
        public static double Calculation_Costume_Daeng_01_Box_All_Character_Increase_Atk(int level)
        {
            return CostumeBox(level);
        }

        /// <summary>던전 공격력: 0.1 × level.</summary>
        public static double Calculation_Costume_Daeng_02_Ranger_Challenge_Increase_Atk(int level)
        {
            return Rate(level, 0.1);
        }

        /// <summary>이동 대기 시간 감소: 0.01 × level.</summary>
        public static double Calculation_Costume_Daeng_03_HahoeMask_Challenge_Increase_MoveSpeed(int level)
        {
            return Rate(level, 0.01);
        }

        /// <summary>미믹 출현률 증가: 0.02 × level.</summary>
        public static double Calculation_Costume_Daeng_04_Xmas_Increase_MimicRate(int level)
        {
            return Rate(level, 0.02);
        }

        /// <summary>처치 골드: 0.15 + 0.05 × level.</summary>
        public static double Calculation_Costume_Beagle_01_Box_Increase_Gold(int level)
        {
            return CostumeBox(level);
        }

        /// <summary>던전 체력: 0.1 × level.</summary>
        public static double Calculation_Costume_Beagle_02_Ranger_Challenge_Increase_HP(int level)
        {
            return Rate(level, 0.1);
        }

        /// <summary>도둑 고양이 황금뼈: 0.1 × level.</summary>
        public static double Calculation_Costume_Beagle_03_Inmyeonjo_Increase_GoldBone(int level)
        {
            return Rate(level, 0.1);
        }

        /// <summary>미믹 골드: 0.1 × level.</summary>
        public static double Calculation_Costume_Beagle_04_Xmas_Increase_MimicGold(int level)
        {
            return Rate(level, 0.1);
        }

        /// <summary>모든 캐릭터 치명타 공격력: 0.15 + 0.05 × level.</summary>
        public static double Calculation_Costume_French_01_Box_All_Character_Increase_Critical_Damage(int level)
        {
            return CostumeBox(level);
        }

        /// <summary>던전 몬스터 체력 감소: 0.05 × level.</summary>
        public static double Calculation_Costume_French_02_Ranger_Challenge_Decrease_Monster_HP(int level)
        {
            return Rate(level, 0.05);
        }

        /// <summary>레벨업 골드 감소: 0.01 × level.</summary>
        public static double Calculation_Costume_French_03_Tiger_Decrease_LevelUp_Gold(int level)
        {
            return Rate(level, 0.01);
        }

        /// <summary>몬스터 공격력 감소: 0.01 × level.</summary>
        public static double Calculation_Costume_French_04_Xmas_Decrease_Monster_Atk(int level)
        {
            return Rate(level, 0.01);
        }

        /// <summary>모든 캐릭터 체력: 0.15 + 0.05 × level.</summary>
        public static double Calculation_Costume_Schnauzer_01_Box_All_Character_Increase_HP(int level)
        {
            return CostumeBox(level);
        }

        /// <summary>던전 몬스터 공격력 감소: 0.05 × level.</summary>
        public static double Calculation_Costume_Schnauzer_02_Ranger_Challenge_Decrease_Monster_Atk(int level)
        {
            return Rate(level, 0.05);
        }

        /// <summary>공격 간격 감소: 0.02 × level.</summary>
        public static double Calculation_Costume_Schnauzer_03_Reaper_Increase_Atk_Speed(int level)
        {
            return Rate(level, 0.02);
        }

        /// <summary>몬스터 체력 감소: 0.01 × level.</summary>
        public static double Calculation_Costume_Schnauzer_04_Xmas_Decrease_Monster_Hp(int level)
        {
            return Rate(level, 0.01);
        }

        public static double Calculation_Costume_Daeng_01_Box_All_Character_Increase_Atk_Price(int level)
        {
            return CostumePrice(level);
        }

        public static double Calculation_Costume_Daeng_02_Ranger_Challenge_Increase_Atk_Price(int level)
        {
            return CostumePrice(level);
        }

        public static double Calculation_Costume_Daeng_03_HahoeMask_Challenge_Increase_MoveSpeed_Price(int level)
        {
            return CostumePrice(level);
        }

        public static double Calculation_Costume_Daeng_04_Xmas_Increase_MimicRate_Price(int level)
        {
            return CostumePrice(level);
        }

        public static double Calculation_Costume_Beagle_01_Box_Increase_Gold_Price(int level)
        {
            return CostumePrice(level);
        }

        public static double Calculation_Costume_Beagle_02_Ranger_Challenge_Increase_HP_Price(int level)
        {
            return CostumePrice(level);
        }

        public static double Calculation_Costume_Beagle_03_Inmyeonjo_Increase_GoldBone_Price(int level)
        {
            return CostumePrice(level);
        }

        public static double Calculation_Costume_Beagle_04_Xmas_Increase_MimicGold_Price(int level)
        {
            return CostumePrice(level);
        }

        public static double Calculation_Costume_French_01_Box_All_Character_Increase_Critical_Damage_Price(int level)
        {
            return CostumePrice(level);
        }

        public static double Calculation_Costume_French_02_Ranger_Challenge_Decrease_Monster_HP_Price(int level)
        {
            return CostumePrice(level);
        }

        public static double Calculation_Costume_French_03_Tiger_Decrease_LevelUp_Gold_Price(int level)
        {
            return CostumePrice(level);
        }

        public static double Calculation_Costume_French_04_Xmas_Decrease_Monster_Atk_Price(int level)
        {
            return CostumePrice(level);
        }

        public static double Calculation_Costume_Schnauzer_01_Box_All_Character_Increase_HP_Price(int level)
        {
            return CostumePrice(level);
        }

        public static double Calculation_Costume_Schnauzer_02_Ranger_Challenge_Decrease_Monster_Atk_Price(int level)
        {
            return CostumePrice(level);
        }

        public static double Calculation_Costume_Schnauzer_03_Reaper_Increase_Atk_Speed_Price(int level)
        {
            return CostumePrice(level);
        }

        public static double Calculation_Costume_Schnauzer_04_Xmas_Decrease_Monster_Hp_Price(int level)
        {
            return CostumePrice(level);
        }

        #endregion

        #region Dungeon

        // 층 = 스테이지 (0층은 1층으로)

        /// <summary>도전의 탑 몬스터 공격력: 그 층 스테이지 공격력 × 2.</summary>
        public static double Calculation_Dungeon_Tower_MonsterStat_Atk(int floor)
        {
            return Calculation_MonsterStat_Atk(DungeonStage(floor)) * 2;
        }

        /// <summary>도전의 탑 몬스터 체력: 그 층 스테이지 체력 × 2.</summary>
        public static double Calculation_Dungeon_Tower_MonsterStat_Hp(int floor)
        {
            return Calculation_MonsterStat_Hp(DungeonStage(floor)) * 2;
        }

        /// <summary>도둑 고양이 몬스터 공격력: 그 층 스테이지 공격력.</summary>
        public static double Calculation_Dungeon_ThiefCat_MonsterStat_Atk(int floor)
        {
            return Calculation_MonsterStat_Atk(DungeonStage(floor));
        }

        /// <summary>도둑 고양이 몬스터 체력: 그 층 스테이지 체력.</summary>
        public static double Calculation_Dungeon_ThiefCat_MonsterStat_Hp(int floor)
        {
            return Calculation_MonsterStat_Hp(DungeonStage(floor));
        }

        /// <summary>도전의 탑 보상 (루비): 20 + 5 × floor.</summary>
        public static double Calculation_Dungeon_Reward_01_Challenge_Tower(int floor)
        {
            return 20 + 5 * Math.Max(floor, 0);
        }

        /// <summary>도둑 고양이 한 층의 황금뼈: 그 층 스테이지 골드 (버림).</summary>
        public static double Calculation_Dungeon_Reward_02_Thief_Cat(int floor)
        {
            return Math.Floor(CalculationStageGold(DungeonStage(floor)));
        }

        #endregion
    }
}
