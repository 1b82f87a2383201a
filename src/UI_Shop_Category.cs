/*
 * Holds the shop category icon sprites set in the inspector and has no behavior of its own.
 */
using UnityEngine;

public class UI_Shop_Category : MonoBehaviour
{
    public Sprite[] Shop_Category_Icon_Sprites;

}
