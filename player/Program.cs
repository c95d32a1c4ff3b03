// Runs the game's scene and takes one command a line from standard input until its end.
using System;

Player player = new Player();
string line;
while ((line = Console.ReadLine()) != null)
    Console.Write(player.command(line));
