using System;

internal static class RandomLetter
{
    private static Random _random = new Random();


    /// <summary>
    /// Next excludes its upper bound, so 91 is needed for 'Z' (90) to be returned.
    /// </summary>
    public static char GetLetter()
    {
        // Get random number between 65 and 90 (A to Z)
        int rInt = _random.Next(65, 91);

        // Return char with rInt value
        return (char)rInt;
    }
}
