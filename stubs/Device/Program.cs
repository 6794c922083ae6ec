// Stands in for the phone (Xamarin.Forms' platform renderers and the device): not a real
// platform. Starts the app on the device, with the preferences its last run stored, and takes a
// member's commands, one a line, on standard input; prints the screen as text after each.
using System;
using System.Globalization;

namespace PellaVik.Device
{
    static class Program
    {
        const string Usage =
            "commands: show | tap NAME|TEXT [ITEM] | type NAME TEXT | pick NAME INDEX | date NAME yyyy-MM-dd\n" +
            "          select LIST INDEX | tab TITLE | menu TEXT | flyout | back | answer yes|no | quit\n" +
            "(list items and picker items count from 1, as printed)";

        static int Main(string[] args)
        {
            string api = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--api" && i + 1 < args.Length)
                    api = args[++i];
                else
                {
                    Console.Error.WriteLine("usage: PellaVik.Device [--api URL]\n" + Usage);
                    return 2;
                }
            }
            using (var phone = new Phone())
            {
                try
                {
                    Console.Write(phone.Start(api, keepStorage: true));
                }
                catch (Exception e)
                {
                    Console.WriteLine("EXCEPTION: the app did not start: " + MainLoop.Describe(e));
                    return 1;
                }
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0 || line.StartsWith("#"))
                        continue;
                    if (Console.IsInputRedirected)
                        Console.WriteLine("> " + line);
                    if (line == "quit" || line == "exit")
                        break;
                    Console.Write(Run(phone, line));
                }
            }
            return 0;
        }

        static string Run(Phone phone, string line)
        {
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            string first = rest, tail = "";
            // A quoted first word may hold spaces (an entry known by its placeholder).
            int split = rest.StartsWith("\"") && rest.IndexOf('"', 1) > 0 ? rest.IndexOf('"', 1) + 1 : rest.IndexOf(' ');
            if (split >= 0)
            {
                first = Unquote(rest.Substring(0, split));
                tail = rest.Substring(split).Trim();
            }
            switch (verb)
            {
                case "show":
                    return phone.Show();
                case "tap" when rest.Length > 0:
                    // The last word is the list item when it is a number and something comes before it.
                    int last = rest.LastIndexOf(' ');
                    if (last > 0 && int.TryParse(rest.Substring(last + 1), out int item))
                        return phone.Tap(Unquote(rest.Substring(0, last).Trim()), item);
                    return phone.Tap(Unquote(rest));
                case "type" when first.Length > 0:
                    return phone.Type(first, Unquote(tail));
                case "pick" when int.TryParse(tail, out int index):
                    return phone.Pick(first, index);
                case "date" when DateTime.TryParseExact(tail, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date):
                    return phone.Date(first, date);
                case "select" when int.TryParse(tail, out int row):
                    return phone.Select(first, row);
                case "tab" when rest.Length > 0:
                    return phone.Tab(Unquote(rest));
                case "menu" when rest.Length > 0:
                    return phone.Menu(Unquote(rest));
                case "flyout":
                    return phone.Flyout();
                case "back":
                    return phone.Back();
                case "answer" when rest == "" || rest == "yes" || rest == "no":
                    return phone.Answer(rest != "no");
                default:
                    return "not a command: " + line + "\n" + Usage + "\n";
            }
        }

        static string Unquote(string s) =>
            s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;
    }
}
