using System;

namespace Clitch.Utils
{
    public class BackgroundTaskFinishedEventArgs<T> : EventArgs
    {
        public T Result { get; private set; }

        public BackgroundTaskFinishedEventArgs(T result)
        {
            Result = result;
        }
    }
}
