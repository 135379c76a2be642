using System;

namespace Allabex.Core.Utils
{
    public static class ServiceError
    {
        public delegate void ServiceErrorEventHandler(object sender, ServiceErrorEventArgs args);

        public class ServiceErrorEventArgs : EventArgs
        {
            public ServiceErrorEventArgs(Exception exception)
            {
                Exception = exception;
            }

            public Exception Exception { get; }
        }
    }
}
