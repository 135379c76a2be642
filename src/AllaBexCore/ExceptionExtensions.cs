using System;
using System.Collections.Generic;

namespace Allabex.Core.Utils
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The messages of the exception and of its inner exceptions, outermost first.
        /// </summary>
        public static string GetExceptionMessage(this Exception exception)
        {
            var messages = new List<string>();
            for (var e = exception; e != null; e = e.InnerException)
            {
                messages.Add(e.Message);
            }
            return String.Join(" ---> ", messages);
        }
    }
}
