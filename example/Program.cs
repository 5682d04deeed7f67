// The host's part: starts the game on the title scene, then runs one typed command a line and
// prints the screen after each. End of input ends the program.
using System;

var game = new Example.Game();
Console.WriteLine(game.Screen());
string line;
while (!game.HasQuit && (line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    Console.WriteLine(game.Execute(line));
}
