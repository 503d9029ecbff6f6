using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: builds the named scene (FirstScene by default), runs frames and reads one command a line
/// from standard input until quit, end of input or Application.Quit.
/// </summary>
public static class Program
{
  public static int Main(string[] args)
  {
    string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GARRETRA");
    Directory.CreateDirectory(folder);
    PlayerPrefs.file = Environment.GetEnvironmentVariable("GARRETRA_PREFS") ?? Path.Combine(folder, "PlayerPrefs.txt");
    Commands.Start(args.Length > 0 ? args[0] : "FirstScene");
    string line;
    while (!Host.quitRequested && (line = Console.ReadLine()) != null)
    {
      if (!Commands.Execute(line)) break;
    }
    return 0;
  }
}
