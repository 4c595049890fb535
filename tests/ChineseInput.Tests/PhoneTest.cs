using System;
using System.IO;
using System.Linq;
using PhoneHost;
using Xunit;

// Each test works in its own current directory, the phone's isolated storage.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChineseInput.Tests
{
    /// <summary>A phone with empty storage, driven by the commands of HOST.md.</summary>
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
