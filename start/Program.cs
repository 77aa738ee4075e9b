// Loads the saved progress and the main menu, then runs each typed line and prints what the screen
// shows, until ExitButton or the end of input quits and saves.
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
PlayerPrefs.Load("PlayerPrefs.txt");
SceneManager.LoadScene("MainMenu");
Engine.Frame(Scenes.FrameSeconds);
Console.WriteLine(Scenes.Screen());
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    Console.WriteLine(Scenes.Run(line) ? Scenes.Screen() : "unknown: " + line);
}
if (!Application.hasQuit)
{
    Application.Quit();
}
