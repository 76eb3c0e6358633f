/*
 * Drives the game headless: it presses two menu buttons and prints each scene they load, then
 * builds fase 1 and plays at most 3000 frames of 0.02 s, which is 60 s. Each frame holds the axes
 * named on one input line, and every 50th frame prints both players' state. The loop ends early if
 * the scene leaves fase1 or a quit is requested.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Presses the menu's Start and level select's Fase 1, then plays fase 1 from standard input, one line a frame,
// for 60 s at most.
new GameObject("mainMenu").AddComponent<MenuLogic>().StartGame();
Console.WriteLine("Scene loaded: " + SceneManager.GetActiveScene().name);
new GameObject("levelSelect").AddComponent<LevelSelectScript>().GoToFase1();
Console.WriteLine("Scene loaded: " + SceneManager.GetActiveScene().name);

GameLogic logic = Race.Build();
Race.Start();
for (int frame = 1; frame <= 3000 && SceneManager.GetActiveScene().name == "fase1" && !Application.quitRequested; frame++)
{
    // At end of input ReadLine gives null, which Hold treats as no axis held.
    Race.Hold(Console.ReadLine());
    Race.Frame();
    if (frame % 50 == 0)
    {
        Console.WriteLine($"{frame / 50,2} s  {Status(0, logic.slider1, logic.slide1image)}  |  {Status(1, logic.slider2, logic.slide2image)}");
    }
}
Console.WriteLine("Text shown: " + (logic.text.activeSelf ? logic.text.GetComponent<Text>().text : "none"));
Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);

string Status(int index, Slider slider, Image face)
{
    GameObject player = logic.Players[index];
    Animator anim = player.GetComponent<Animator>();
    string states = string.Join(" ", new[] { "isFreeze", "Stuned", "Trotando" }.Where(anim.GetBool));
    return $"{player.tag} x={player.transform.position.x,6:0.0} slider={slider.value:0.00} {face.sprite?.name,-5} {states,-24}";
}
