using System;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
    /// <summary>The game manager, the party, the map, monsters, pools, taps, buffs and the HUD.</summary>
    static GameManager MainBattle(Transform canvas)
    {
        MainCamera(new Vector3(0, 0, -10));
        var gm = Fill(Add<GameManager>("GameManager", canvas));
        Fill(Add<UserDataScript>("UserDataScript", canvas));
        Fill(Add<DaengDaengScript>("DaengDaengScript", null));
        Fill(Add<MapDataManager>("MapDataManager", null));
        Fill(Add<MapMonsterManager>("MapMonsterManager", null));
        Fill(Add<Pooling_Item>("Pooling_Item", null));
        Fill(Add<Pooling_Map>("Pooling_Map", null));
        Fill(Add<Pooling_Monster>("Pooling_Monster", null));
        Fill(Add<Pooling_Effect>("Pooling_Effect", null));
        Fill(Add<Pooling_DamageFont>("Pooling_DamageFont", canvas));
        Fill(Add<MainClickerSystem>("MainClickerSystem", canvas));
        Fill(Add<UI_TapSkill>("UI_TapSkill", canvas));
        Fill(Add<BuffSystem>("BuffSystem", canvas));
        Fill(Add<UI_AdsBuff>("UI_AdsBuff", canvas));
        Fill(Add<DaengHpBar>("DaengHpBar", canvas));
        Fill(Add<Daeng_Warning>("Daeng_Warning", canvas));
        Fill(Add<MonsterHpBar>("MonsterHpBar", canvas));
        Fill(Add<MonsterHpBar_Boss>("MonsterHpBar_Boss", canvas));
        Fill(Add<UI_TopPanel>("UI_TopPanel", canvas));
        Fill(Add<BossEncount>("BossEncount", canvas));
        Fill(Add<SkillCutScene>("SkillCutScene", canvas));
        Fill(Add<TipManager>("TipManager", canvas));
        Fill(Add<ExitManager>("ExitManager", canvas));
        Fill(Add<GameTestScript>("GameTestScript", null));
        Fill(Add<AcheivementManager>("AcheivementManager", null));
        Fill(Add<ADX>("ADX", null));
        return gm;
    }
}
