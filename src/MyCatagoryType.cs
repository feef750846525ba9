/// <summary>
/// Love, drama and comedy get the love music; every other story is SCARY.
/// </summary>
public enum MyCatagoryType
{
    LOVESTORY,
    DRAMA,
    COMEDY,
    SCARY
}
