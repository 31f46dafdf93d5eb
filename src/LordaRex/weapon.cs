/*
 * Enumerations for how an item is held and what kind of weapon it is; None comes first in each, so
 * it is their default.
 */
namespace LordaRex
{

    public enum ItemBehaviour
    {
        None,
        Single,
        Double,
        TwoHands

    }

    public enum WeaponType
    {
        None,
        Hand,
        Axe,
        AxeShort,
        Crossbow,
        Hammer,
        HammerShort,
        Pistol,
        Shield,
        LongShield,
        Shotgun,
        Spear,
        SpearShort,
        Staff,
        Wand,
        Sword,
        SwordShort
    }
}
