// Part of the stand-in phone host: the phone itself, as the example and the tests drive it. Each
// start of the app runs in a fresh, collectible load context holding the app and the stand-ins, as
// a phone starts a new process; what the phone keeps across runs (files in the current directory,
// tiles, contacts, clipboard, the answers it was told, the licence) stays here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

namespace PhoneHost
{
    public sealed class Phone
    {
        readonly Dictionary<string, object> state = new Dictionary<string, object>
        {
            { "trial", true }, { "light", false }, { "answer", "OK" }, { "clipboard", "" },
            { "tiles", new List<string[]>() }, { "contacts", new List<string[]>() }, { "choices", new Queue<string>() }
        };
        readonly string appAssembly;
        RunContext run;
        object host;

        public Phone(string appAssembly = "ChineseInput") { this.appAssembly = appAssembly; }

        /// <summary>What the clipboard holds now.</summary>
        public string Clipboard { get { return (string)state["clipboard"]; } }

        /// <summary>For a test's own call only: the store answers paid from the next licence check on.</summary>
        public void SetTrial(bool isTrial) { state["trial"] = isTrial; }

        /// <summary>For a test: the phone's light theme instead of the dark one, from the next start.</summary>
        public void UseLightTheme() { state["light"] = true; }

        /// <summary>Starts the app afresh at its first page, or at a tile's page.</summary>
        public string Start(string uri = "/MainPage.xaml")
        {
            if (run != null) run.Unload();
            run = new RunContext(AppContext.BaseDirectory, appAssembly);
            Type type = run.LoadFromAssemblyName(new AssemblyName("PhoneStubs")).GetType("PhoneHost.Host");
            host = Activator.CreateInstance(type, state, appAssembly);
            return (string)type.GetMethod("Start").Invoke(host, new object[] { uri });
        }

        /// <summary>One command of the README's list; `tile I` starts the app from pinned tile I.</summary>
        public string Run(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            switch (words[0])
            {
                case "answer": state["answer"] = words[1]; return "";
                case "choose": ((Queue<string>)state["choices"]).Enqueue(words[1] == "cancel" ? null : words[1]); return "";
                case "contact": ((List<string[]>)state["contacts"]).Add(words.Skip(1).Take(3).Select(w => w == "-" ? null : w).ToArray()); return "";
                case "tile":
                    List<string[]> tiles = (List<string[]>)state["tiles"];
                    int index = int.Parse(words[1]);
                    return index < tiles.Count ? Start(tiles[index][0]) : "No tile " + index + Environment.NewLine;
            }
            if (host == null) return "App is not running" + Environment.NewLine;
            return (string)host.GetType().GetMethod("Execute").Invoke(host, new object[] { line });
        }

        /// <summary>Loads the app and the stand-ins anew for each run; the framework stays shared.</summary>
        sealed class RunContext : AssemblyLoadContext
        {
            readonly string directory, appAssembly;

            public RunContext(string directory, string appAssembly) : base("phone run", true)
            {
                this.directory = directory;
                this.appAssembly = appAssembly;
            }

            protected override Assembly Load(AssemblyName name)
            {
                bool own = name.Name == "PhoneStubs" || name.Name == appAssembly;
                return own ? LoadFromAssemblyPath(Path.Combine(directory, name.Name + ".dll")) : null;
            }
        }
    }
}
