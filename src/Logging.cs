/*
 * Static helpers that forward info, warning and error text to the shared CETWLogging instance and
 * drop the message without error when that instance is null. The exception overload builds one
 * line from the caller's text plus the exception's HResult and message, and the same for its
 * direct inner exception.
 */
using System;
using WinPRTAudioComponent;

namespace LanroNo
{
    public static class Logging
    {
        public static void LogInfo(string info)
        {
            if (CETWLogging.Instance() != null)
            {
                CETWLogging.Instance().LogInfo(info);
            }
        }

        public static void LogWarning(string warning)
        {
            if (CETWLogging.Instance() != null)
            {
                CETWLogging.Instance().LogWarning(warning);
            }
        }

        public static void LogError(string error)
        {
            if (CETWLogging.Instance() != null)
            {
                CETWLogging.Instance().LogError(error);
            }
        }

        /// <summary>
        /// For example, text "Load failed" with HResult 5 and message "x" logs "Load failed
        /// HResult:5 Message:x". A blank message is left out, exceptions nested below the first
        /// inner exception are not included, and a null exception logs the text unchanged.
        /// </summary>
        public static void LogError(string error, Exception exception)
        {
            if (CETWLogging.Instance() != null)
            {
                if (exception != null)
                {
                    error = error + " HResult:" + exception.HResult;

                    if (!string.IsNullOrWhiteSpace(exception.Message))
                    {
                        error = error + " Message:" + exception.Message;
                    }

                    if (exception.InnerException != null)
                    {
                        error = error + " Inner exception HResult: " + exception.InnerException.HResult;

                        if (!string.IsNullOrWhiteSpace(exception.InnerException.Message))
                        {
                            error = error + " Inner exception message: " + exception.InnerException.Message;
                        }
                    }
                }

                CETWLogging.Instance().LogError(error);
            }
        }
    }
}
