// The host's part: plays level 0 from typed input and prints what the screen shows after each line.
// "N name name=value ..." holds buttons (Jump, Egg, Dodge, Mouse0, Mouse1) and axes (Horizontal,
// Vertical) for N frames; "click" clicks the restart button or panel that is shown.
using System;
using UnityEngine;

Level.Load();
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    if (words[0] == "click")
    {
        Level.Click();
    }
    else if (int.TryParse(words[0], out int frames))
    {
        Level.Hold(words[1..]);
        for (int i = 0; i < frames; i++) Engine.RunFrame();
    }
    else
    {
        Console.WriteLine("type N, then buttons (Jump Egg Dodge Mouse0 Mouse1) and axes (Horizontal=1 Vertical=-1) held for N frames; or click");
        continue;
    }
    Console.WriteLine(Level.Status());
}
