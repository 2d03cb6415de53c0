using System;

namespace Player
{
    /// <summary>
    /// The start: `mono Player.exe [SCENE]` loads the scene (Login by default), then reads commands
    /// from standard input, one a line, until quit or the end of input.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Shell shell = new Shell();
            shell.Start(args.Length > 0 ? args[0] : "Login");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    if (!shell.Run(line))
                    {
                        break;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
            return 0;
        }
    }
}
