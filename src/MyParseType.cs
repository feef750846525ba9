using System;

public class MyParseType
{
    /// <summary>
    /// The ItemType of a prefab's name, EMPTY when no member has it.
    /// </summary>
    public static ItemType GetType(string name)
    {
        ItemType t;
        if (Enum.TryParse(name, out t) && Enum.IsDefined(typeof(ItemType), t))
        {
            return t;
        }
        return ItemType.EMPTY;
    }

    public static ItemType GetType(MyUIType type)
    {
        return GetType(type.ToString());
    }
}
