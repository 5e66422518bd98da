// Test helper: builds the scenes through the start in a temporary save folder and sends the start's
// commands, returning what they print (the `show` screens).
using System;
using System.IO;
using System.Text;
using Start;
using UnityEngine;

namespace Game.Tests
{
    public sealed class Play : IDisposable
    {
        public readonly string Save;

        // A fresh game in a new save folder (or in the given one, to play on from an earlier run).
        public Play(string save = null)
        {
            Host.Reset();
            Save = save ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Runner.Begin(Save);
        }

        // A game past the tutorial, in the main scene.
        public static Play Playing()
        {
            Play p = new Play();
            p.Do("wait 5");
            p.Edit(d => { d.isTutorial = false; d.tutorialStep = TutorialStep.Step22; });
            return p;
        }

        // Runs command lines (one a line) and returns their output.
        public string Do(params string[] lines)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string l in lines) sb.Append(Runner.Run(l) ?? "");
            return sb.ToString();
        }

        // Changes the saved player (for a prepared save folder), then restarts the game on it.
        public string Edit(Action<Player> edit)
        {
            PlayerDatabase db = PlayerDatabase.GetInstance();
            edit(db.data);
            db.Save();
            return Restart();
        }

        // Quits (OnApplicationQuit saves) and starts the program again on the same save folder, up to the main scene.
        public string Restart()
        {
            Host.Quit();
            Host.Reset();
            Runner.Begin(Save);
            return Do("wait 5");
        }

        public void Dispose() => Host.Reset();
    }
}
