using System;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var host = new GameHost(args.Length > 0 ? args[0] : "Interface");
            string line;
            while ((line = Console.ReadLine()) != null && host.Execute(line))
            {
            }
        }
    }
}
