// Replacement for the online translator service behind the app's ChineseInput.BingTranslator
// service reference, which can't be had here: the Traditional/Simplified conversion is done by
// Debian's opencc, and TranslateCompleted is raised on the app's UI thread, as a service proxy does.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;

namespace ChineseInput.BingTranslator
{
    public class TranslateCompletedEventArgs : AsyncCompletedEventArgs
    {
        readonly string result;

        public TranslateCompletedEventArgs(string result, Exception error, object userState) : base(error, false, userState)
        {
            this.result = result;
        }

        public string Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return result;
            }
        }
    }

    public class LanguageServiceClient
    {
        public event EventHandler<TranslateCompletedEventArgs> TranslateCompleted;

        /// <summary>Converts between "zh-CHT" and "zh-CHS"; the other arguments are the service's own.</summary>
        public void TranslateAsync(string appId, string text, string from, string to, string contentType, string category)
        {
            AsyncOperation operation = AsyncOperationManager.CreateOperation(null);
            string config = from == "zh-CHT" && to == "zh-CHS" ? "t2s.json" : "s2t.json";
            Task.Run(() =>
            {
                string result = null;
                Exception error = null;
                try { result = Convert(text, config); }
                catch (Exception e) { error = e; }
                operation.PostOperationCompleted(_ => TranslateCompleted?.Invoke(this, new TranslateCompletedEventArgs(result, error, null)), null);
            });
        }

        static string Convert(string text, string config)
        {
            ProcessStartInfo start = new ProcessStartInfo("opencc", "-c " + config)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
                StandardInputEncoding = new System.Text.UTF8Encoding(false),
                StandardOutputEncoding = System.Text.Encoding.UTF8
            };
            using (Process opencc = Process.Start(start))
            {
                opencc.StandardInput.Write(text);
                opencc.StandardInput.Close();
                string converted = opencc.StandardOutput.ReadToEnd();
                opencc.WaitForExit();
                if (opencc.ExitCode != 0) throw new InvalidOperationException("opencc exited with " + opencc.ExitCode);
                return converted;
            }
        }
    }
}
