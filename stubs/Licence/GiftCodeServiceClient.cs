// Stand-in for the licence server that checks gift codes, which can't be had here: it always
// refuses. Like a service proxy, it answers on the app's UI thread.
using System;
using System.ComponentModel;

namespace ChineseInput.GiftCodeService
{
    public class ActivateCompletedEventArgs : AsyncCompletedEventArgs
    {
        public ActivateCompletedEventArgs(bool result) : base(null, false, null) { Result = result; }
        public bool Result { get; }
    }

    public class GiftCodeServiceClient
    {
        public event EventHandler<ActivateCompletedEventArgs> ActivateCompleted;

        public void ActivateAsync(string code)
        {
            AsyncOperation operation = AsyncOperationManager.CreateOperation(null);
            operation.PostOperationCompleted(_ => ActivateCompleted?.Invoke(this, new ActivateCompletedEventArgs(false)), null);
        }
    }
}
