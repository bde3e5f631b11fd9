using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>
/// Plays the built start program as a player does: one scene to a process, with its own prefs
/// file, kept across the runs of one player so that a saved choice is seen at the next start.
/// </summary>
public sealed class Player : IDisposable
{
    private readonly string itsFolder = Directory.CreateTempSubdirectory("puzzle").FullName;

    public string PrefsFile => Path.Combine(itsFolder, "prefs.txt");

    public const string Open = "wait 1.1";

    public static readonly string[] StartBoard =
    {
        "   1b 1b 1b 1b",
        "1b 0r 0r 0r 0r 1b",
        "1b 0r 0r 0r 0r 1b",
        "1b 0r 0r 0r 0r 1b",
        "1b 0r 0r 0r 0r 1b",
        "   1b 1b 1b 1b",
    };

    public string Run(params string[] theCommands)
    {
        ProcessStartInfo theStart = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Start.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        theStart.Environment["PLAYERPREFS_FILE"] = PrefsFile;
        using Process theProcess = Process.Start(theStart);
        theProcess.StandardInput.Write(string.Join("\n", theCommands) + "\n");
        theProcess.StandardInput.Close();
        string theOutput = theProcess.StandardOutput.ReadToEnd();
        theProcess.WaitForExit();
        return theOutput;
    }

    /// <summary>
    /// The boards that the output's shows print, in order, each a row a line, top row first.
    /// </summary>
    public static List<string[]> Boards(string theOutput)
    {
        List<string[]> theBoards = new List<string[]>();
        string[] theLines = theOutput.Split('\n');
        for (int i = 0; i < theLines.Length; i++)
        {
            if (theLines[i] == "board:")
            {
                theBoards.Add(theLines.Skip(i + 1).TakeWhile(l => l.Length != 0 && l.Trim(' ', '0', '1', 'r', 'b', 'k', '-').Length == 0).ToArray());
            }
        }
        return theBoards;
    }

    public static int Count(string theOutput, string theLine) => theOutput.Split('\n').Count(l => l == theLine);

    public void Dispose() => Directory.Delete(itsFolder, true);
}
