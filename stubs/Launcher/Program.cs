// The launcher of the device stand-in: starts the app as Android would and reads the user's
// taps and typing from standard input, one command a line, showing the screen after each.
using System;

namespace Launcher
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var phone = new Phone();
            phone.Start();
            Console.WriteLine(phone.Render());
            string line;
            while (!phone.Closed && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0)
                    continue;
                if (line == "quit")
                    break;
                string answer = phone.Execute(line);
                if (!string.IsNullOrEmpty(answer))
                    Console.WriteLine(answer);
                if (!phone.Closed)
                    Console.WriteLine(phone.Render());
            }
            return 0;
        }
    }
}
