// The start: plays the Unity engine's part, which can't run here. Each line of standard input is one
// frame of 0.5 seconds: OnMouseEnter, OnMouseExit or OnMouseUp is sent to the menu item and its colour
// printed, Escape holds that key down for the frame, and every frame sends Update to both objects.
using System;
using UnityEngine;

public class Example
{
    static void Main(string[] args)
    {
        var steam = new GameObject();
        steam.AddComponent<SteamManager>();
        steam.AddComponent<SteamLoader>();

        var item = new GameObject();
        item.AddComponent<Renderer>();
        item.AddComponent<ClipStarter>();
        item.AddComponent<Main_Menu>().quit = args.Length > 0 && args[0] == "quit";

        Time.deltaTime = 0.5f;
        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Input.HeldKey = line == "Escape" ? KeyCode.Escape : (KeyCode?)null;
            if (line.StartsWith("OnMouse"))
            {
                item.SendMessage(line);
                Console.WriteLine(item.GetComponent<Renderer>().material.color);
            }
            steam.SendMessage("Update");
            item.SendMessage("Update");
        }
    }
}

// Plays the part of the game's script on the menu item that answers startClip.
public class ClipStarter : MonoBehaviour
{
    void startClip()
    {
        Debug.Log("startClip");
    }
}
