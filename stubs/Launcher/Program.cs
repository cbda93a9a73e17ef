// Stand-in for the phone's user: launches the app and turns lines of standard input into taps, typing and other commands.
using System;
using System.IO;
using System.Text;
using Xamarin.Forms.Platform.Android;

namespace Launcher
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Launcher <device folder> [invite link]");
                return 2;
            }

            // Standard input is the phone user's; the app's own Console.In is empty, as on a phone.
            var commands = new StreamReader(Console.OpenStandardInput(), Encoding.UTF8);
            Console.SetIn(TextReader.Null);

            Screen screen;
            try
            {
                screen = Phone.Launch(args[0], args.Length > 1 ? args[1] : null);
            }
            catch (Exception ex)
            {
                Console.WriteLine("error: " + ex);
                return 1;
            }

            string line;
            while (!screen.IsClosed && (line = commands.ReadLine()) != null)
            {
                try
                {
                    Run(screen, line.Trim());
                }
                catch (Exception ex)
                {
                    Console.WriteLine("error: " + ex.Message);
                }
            }

            if (!screen.IsClosed)
            {
                screen.Quit();
            }
            return 0;
        }

        private static void Run(Screen screen, string line)
        {
            if (line.Length == 0)
            {
                return;
            }
            var space = line.IndexOf(' ');
            var verb = space < 0 ? line : line.Substring(0, space);
            var rest = space < 0 ? "" : line.Substring(space + 1);

            switch (verb)
            {
                case "show":
                    Console.Write(screen.Show());
                    break;
                case "tap":
                    screen.Tap(rest);
                    break;
                case "type":
                    var (name, text) = Split(rest);
                    screen.Type(name, text);
                    break;
                case "row":
                    var (list, row) = Split(rest);
                    screen.Row(list, int.Parse(row));
                    break;
                case "refresh":
                    screen.Refresh(rest);
                    break;
                case "back":
                    screen.Back();
                    break;
                case "answer":
                    if (rest != "yes" && rest != "no")
                    {
                        throw new ArgumentException("answer yes or answer no");
                    }
                    screen.Answer(rest == "yes");
                    break;
                case "swipe":
                    var (carousel, position) = Split(rest);
                    screen.Swipe(carousel, int.Parse(position));
                    break;
                case "wait":
                    Console.WriteLine(screen.Wait(rest) ? "ok" : "timeout");
                    break;
                case "quit":
                    screen.Quit();
                    break;
                default:
                    throw new ArgumentException("unknown command: " + verb);
            }
        }

        // The first word, then the rest of the line.
        private static (string Head, string Tail) Split(string text)
        {
            var space = text.IndexOf(' ');
            return space < 0 ? (text, "") : (text.Substring(0, space), text.Substring(space + 1));
        }
    }
}
