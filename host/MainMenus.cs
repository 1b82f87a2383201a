using System;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
    /// <summary>The menus GameManager builds: heroes, hero info, costumes, treasures, shop, challenge.</summary>
    static void MainMenus(Transform canvas, GameManager gm)
    {
        Fill(Add<UI_CharList>("UI_CharList", canvas));
        Fill(Add<UI_CharInfo>("UI_CharInfo", canvas));
        Fill(Add<UI_CostumeList>("UI_CostumeList", canvas));
        Fill(Add<UI_TreasureList>("UI_TreasureList", canvas));
        var shop = Fill(Add<UI_ShopList>("UI_ShopList", canvas));
        shop.gameObject.AddComponent<IAP>();
        Fill(Add<UI_ChallengeList>("UI_ChallengeList", canvas));
        Fill(Add<UI_Popup_Confirm>("UI_Popup_Confirm", canvas));
        Fill(Add<UI_Shop_Buy>("UI_Shop_Buy", canvas));
    }
}
