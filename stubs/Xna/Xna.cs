// Stand-in for XNA's sound and title storage (Microsoft.Xna.Framework, .Audio) and the phone's
// vibration (Microsoft.Devices), as the app uses them: a sound loads from the app's files and
// plays silently, a vibration does nothing.
using System;
using System.IO;

namespace Microsoft.Xna.Framework
{
    public static class FrameworkDispatcher
    {
        public static void Update() { }
    }

    public static class TitleContainer
    {
        /// <summary>Opens one of the app's files in the output folder; a missing one throws.</summary>
        public static Stream OpenStream(string name) { return File.OpenRead(PhoneHost.Host.AppFile(name)); }
    }
}

namespace Microsoft.Xna.Framework.Audio
{
    public class SoundEffect
    {
        public static SoundEffect FromStream(Stream stream)
        {
            stream.Dispose();
            return new SoundEffect();
        }

        public bool Play() { return true; }
    }
}

namespace Microsoft.Devices
{
    public class VibrateController
    {
        public static VibrateController Default { get; } = new VibrateController();
        public void Start(TimeSpan duration) { }
    }
}
