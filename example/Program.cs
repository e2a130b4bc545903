using System;

// Opens the start screen, then runs each typed line: the axes held and a number of frames, or "show".
Scenes.Start();
Console.WriteLine(Host.Play("0"));
string line;
while ((line = Console.ReadLine()) != null)
    Console.WriteLine(line.Trim() == "show" ? Host.Show() : Host.Play(line));
