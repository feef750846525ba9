/// <summary>
/// One shared System.Random: rand_i gives a non-negative int, rand_f a float between 0 and 1.
/// </summary>
public class MyUtility
{
    private static System.Random random = new System.Random();

    public static int rand_i
    {
        get { return random.Next(); }
    }

    public static float rand_f
    {
        get { return (float)random.NextDouble(); }
    }
}
