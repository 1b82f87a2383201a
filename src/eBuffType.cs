/// <summary>
/// Buff index of BuffSystem.Buy_Buff: 0 speed, 1 attack, 2 gold.
/// </summary>
public enum eBuffType
{
    eBuffType_Speed = 0,
    eBuffType_Atk = 1,
    eBuffType_Item = 2,
}
