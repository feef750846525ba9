/// <summary>
/// An enum with one member: English is the only language defined.
/// </summary>
public enum MyLanguageType
{
    ENGLISH
}
