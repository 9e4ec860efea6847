// The host's part: plays level 0 from typed input and prints what the screen shows after each line.
// "N name name=value ..." holds buttons (Jump, Egg, Dodge, Mouse0, Mouse1) and axes (Horizontal,
// Vertical) for N frames; "click" clicks the restart button or panel that is shown.
using System;
using System.Globalization;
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
        Input.held.Clear();
        Input.axes.Clear();
        foreach (var word in words[1..])
        {
            var pair = word.Split('=');
            if (pair.Length == 2) Input.axes[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
            else Input.held.Add(word);
        }
        for (int i = 0; i < frames; i++) Engine.RunFrame();
    }
    else
    {
        Console.WriteLine("type N, then buttons (Jump Egg Dodge Mouse0 Mouse1) and axes (Horizontal=1 Vertical=-1) held for N frames; or click");
        continue;
    }
    Console.WriteLine(Level.Status());
}
