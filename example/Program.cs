// The console example: starts the game, reads the mouse from standard input, prints each screen.
using System;
using System.Linq;
using System.Globalization;
using UnityEngine;

// With the invariant culture, float.TryParse reads "1.5" and Show prints dots, whatever the
// machine's locale.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
UnityEngine.Random.seed = 1; // the same input plays the same game
Host.Start();
Console.WriteLine(Host.Show());
string line;
while (!Application.quitting && (line = Console.ReadLine()) != null)
{
    var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A word that does not parse becomes NaN, which makes numbers false, so, for example, "wait x"
    // falls through to default.
    var n = w.Skip(1).Select(s => float.TryParse(s, out float v) ? v : float.NaN).ToArray();
    bool numbers = !n.Any(float.IsNaN);
    switch ((w.FirstOrDefault(), w.Length))
    {
        case ("click", 2):
            // A click on nothing in view prints a notice and, like default, skips printing the
            // screen.
            if (Host.Click(w[1])) break;
            Console.WriteLine($"not in view: {w[1]}");
            continue;
        case ("press", 3) when numbers: Host.Press(n[0], n[1]); break;
        case ("move", 3) when numbers: Host.Move(n[0], n[1]); break;
        case ("release", 1): Host.Release(); break;
        case ("wait", 2) when numbers: Host.Wait(n[0]); break;
        default:
            Console.WriteLine($"can't read: {line}");
            continue;
    }
    Console.WriteLine($"> {line}\n{Host.Show()}");
}
