// The host program: plays the Unity player's part for the game.
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "--write-tables")
        {
            TableWriter.Write(args[1], args[2]);
            return;
        }
    }
}
