/// <summary>
/// Stand-in for the story lines' cipher, which is not written here: lines are stored as they are
/// shown, and Decrypt returns the stored text unchanged.
/// </summary>
public class MyLineEncrypt
{
    public static string Decrypt(string text, int pos)
    {
        return text;
    }
}
