using System;
using System.IO;
using System.Linq;
using PhoneHost;
using Xunit;

// Each test works in its own current directory, the phone's isolated storage.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChineseInput.Tests
{
    /// <summary>A phone with empty storage, driven by the commands listed in the README.</summary>
    public abstract class PhoneTest : IDisposable
    {
        readonly string directory = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));
        readonly string previous = Directory.GetCurrentDirectory();
        protected readonly Phone Phone = new Phone();

        protected PhoneTest()
        {
            Directory.CreateDirectory(directory);
            Directory.SetCurrentDirectory(directory);
        }

        /// <summary>Runs the commands in order and returns all that the phone printed.</summary>
        protected string Do(params string[] commands)
        {
            return string.Concat(commands.Select(c => Phone.Run(c)));
        }

        /// <summary>A first start, with the first-run tips declined, so the main page is ready.</summary>
        protected string StartReady()
        {
            Phone.Run("answer Cancel");
            string shown = Phone.Start();
            Phone.Run("answer OK");
            return shown;
        }

        /// <summary>Taps the letter keys of a code, e.g. "ming", in the keyboard's QWERTY places.</summary>
        protected string Keys(string letters)
        {
            const string Rows = "qwertyuiop|asdfghjkl|zxcvbnm";
            return Do(letters.Select(c =>
            {
                int row = Rows.Split('|').ToList().FindIndex(r => r.IndexOf(c) >= 0);
                return "tap Key_" + row + "_" + Rows.Split('|')[row].IndexOf(c);
            }).ToArray());
        }

        /// <summary>Switches from English to the method's place in the cycle (1 CangJie … 8 Boshiamy SC).</summary>
        protected void Method(int place)
        {
            for (int i = 0; i < place; i++) Phone.Run("tap Key_IME");
        }

        /// <summary>Taps the button showing the text among those on screen inside the named panel.</summary>
        protected string TapButton(string panel, string text)
        {
            string[] lines = Phone.Run("show").Split('\n');
            int start = Array.FindIndex(lines, l => l.Contains(" " + panel));
            int depth = lines[start].Length - lines[start].TrimStart().Length;
            int index = 0;
            for (int i = start + 1; i < lines.Length && lines[i].Length - lines[i].TrimStart().Length > depth; i++)
            {
                if (!lines[i].TrimStart().StartsWith("Button")) continue;
                if (lines[i].Contains("\"" + text + "\"")) return Phone.Run("tap " + panel + " " + index);
                index++;
            }
            throw new InvalidOperationException("No button " + text + " in " + panel);
        }

        /// <summary>The line of `show` that names the element.</summary>
        protected string Line(string name)
        {
            return Phone.Run("show").Split('\n').FirstOrDefault(l => l.Contains(" " + name + " ") || l.TrimEnd().EndsWith(" " + name)) ?? "";
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(previous);
            try { Directory.Delete(directory, true); } catch (IOException) { }
        }
    }
}
