using System;
using UnityEngine;

// The start: plays the engine's part once. It composes one small level, then steps frames at 60 a
// second with scripted keys and prints what the scripts report.
Compose.NewGame();
GameObject ship = Compose.Ship();
Compose.Tracker();
Compose.Music();
string[] names = { "Gnat", "Gnat", "Drone", "Warden" };
float[] xs = { 0, -5, 5, 0 };
for (int i = 0; i < names.Length; i++)
{
	Enemy e = Compose.Enemy<Enemy>(names[i], new Vector3(xs[i], 0, 20 + 8 * i), 4 + 2 * i, 50 * (i + 1));
	e.moveSpeed = 2;
	e.finalEnemy = i == names.Length - 1;
}
ShipControl control = ship.GetComponent<ShipControl>();
WeaponSelection weapons = ship.GetComponent<WeaponSelection>();

// The player's keys: each row holds its keys for its number of frames (60 a second).
(int frames, string keys)[] script = {
	(60, "w"), (12, "left"), (48, "w"), (60, "w"), (12, "right"), (12, "right"), (36, "w"), (60, "w"),
	(1, "d"), (59, "w"), (30, "s"), (12, "left"), (18, ""), (1, "a"), (59, "w"), (60, "w"), (60, "w"), (60, "") };
int frame = 0, printed = 0;
foreach ((int frames, string keys) in script)
{
	string[] held = keys.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	foreach (string key in held) Host.Hold(key);
	for (int i = 0; i < frames; i++)
	{
		Host.Step(1);
		if (++frame % 60 != 0) continue;
		string hudScore = Host.Drawn.Find(r => r.kind == "label" && r.text.StartsWith("Score"))?.text.Replace("\n", " ") ?? "(none: paused)";
		Console.WriteLine("t={0,2}s score {1,5} lives {2} hp {3,2} weapon {4,-13} HUD score label \"{5}\"",
			++printed, ScoreTracker.score, ScoreTracker.lives, control.hp, weapons.getWeaponName(), hudScore);
	}
	foreach (string key in held) Host.Release(key);
}
Host.Step(120);
Console.WriteLine("Level-end screen:");
foreach (GUIRecord r in Host.Drawn)
	if (r.kind == "label" && !r.text.StartsWith("Score\n") && !r.text.StartsWith("Level\n")) Console.WriteLine("  " + r.text + " @(" + r.rect.x + ", " + r.rect.y + ")");
foreach (string line in Host.Log)
	if (line.StartsWith("Exception")) Console.WriteLine(line);
