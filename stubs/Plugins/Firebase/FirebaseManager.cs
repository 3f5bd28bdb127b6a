// A plain stand-in of the project's wrapper of an online leaderboard service.
using System;
using System.Collections.Generic;

/// <summary>Records each score reported to the leaderboard.</summary>
public class FirebaseManager : Singleton<FirebaseManager>
{
    public static readonly List<int> Scores = new List<int>();

    public void ReportScore(int score)
    {
        Scores.Add(score);
        Console.WriteLine("[Firebase] score " + score);
    }
}
