// The example start: loads the menu, then reads one command a line and prints what a player sees.
using System;

MenuHost host = new MenuHost();
host.Show();
string line;
while ((line = Console.ReadLine()) != null)
{
	if (line.Trim().Length == 0)
		continue;
	Console.WriteLine("> " + line);
	host.Run(line);
	host.Show();
}
