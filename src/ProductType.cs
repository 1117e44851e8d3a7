/// <summary>
/// Products, by the offsets the code adds to a CharacterType (Boy_1 to Boy_4 = 1 to 4). The member
/// name is the save key of the owned flag, so each value has one name.
/// Hints are Boy_n + 4 (5 to 8) and have no name of their own; 8 is also ITEM1.
/// </summary>
public enum ProductType
{
    // Heroine costumes; CharacterCostumeType is the value + 1.
    GIRL_COSTUME_1 = 0,
    GIRL_COSTUME_2 = 1,
    GIRL_COSTUME_3 = 2,
    GIRL_COSTUME_4 = 3,
    GIRL_COSTUME_5 = 4,

    // Base of the boy costumes: ITEM1 + n is Boy_n's costume, which also unlocks his date.
    ITEM1 = 8,
    BOY_COSTUME_1 = 9,
    BOY_COSTUME_2 = 10,
    BOY_COSTUME_3 = 11,
    BOY_COSTUME_4 = 12,

    // Boy_n + 12: the EP_7 gift.
    BOY_SELECTPOINT_1 = 13,
    BOY_SELECTPOINT_2 = 14,
    BOY_SELECTPOINT_3 = 15,
    BOY_SELECTPOINT_4 = 16,

    // Base of the accessories: SPINOFF_1 + n is Boy_n's accessory, which also unlocks his spin-off.
    SPINOFF_1 = 23,
    BOY_ACC_1 = 24,
    BOY_ACC_2 = 25,
    BOY_ACC_3 = 26,
    BOY_ACC_4 = 27,

    ALL_PACKAGE = 28,
    PREMIUM_PACKAGE = 29,
}
