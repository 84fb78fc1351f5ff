/*
 * Forwards error, warning, info and debug messages to a logger object supplied at runtime, calling
 * its methods by reflection. Init must run first: it stores the logger and looks up one method per
 * level by name. Until then, or for any level whose method was not found, the log calls do
 * nothing. Each call passes its arguments as an object array and swallows any exception.
 */
using System;
using System.Reflection;

namespace Drareno.Logging
{
    internal class LogService
    {
        /// <summary>
        /// Null until Init runs; every log method checks it before invoking.
        /// </summary>
        private static object _logger = null;
        private static MethodInfo _logError = null;
        private static MethodInfo _logWarning = null;
        private static MethodInfo _logInfo = null;
        private static MethodInfo _logDebug = null;

        private LogService()
        {
        }

        internal static void Init(object logger)
        {
            _logger = logger;

            // A null logger throws NullReferenceException here.
            Type type = logger.GetType();
            // GetMethod returns null when no public method has this name, which silently disables
            // that level; an overloaded name throws AmbiguousMatchException.
            _logError = type.GetMethod("LogError");
            _logWarning = type.GetMethod("LogWarning");
            _logInfo = type.GetMethod("LogInfo");
            _logDebug = type.GetMethod("LogDebug");
        }

        public static void LogError(object source, string method, string message, Exception exc)
        {
            if (_logger != null && _logError != null)
            {
                try
                {
                    // The target must accept these four arguments in this order. A count or type
                    // mismatch, or an exception thrown by the logger itself, is caught and
                    // dropped.
                    _logError.Invoke(_logger, new object[] { source, method, message, exc });
                }
                catch (Exception)
                {
                }
            }
        }

        public static void LogWarning(object source, string method, string message)
        {
            if (_logger != null && _logWarning != null)
            {
                try
                {
                    // Warning, info and debug pass three arguments, with no exception parameter.
                    _logWarning.Invoke(_logger, new object[] { source, method, message });
                }
                catch (Exception)
                {
                }
            }
        }

        public static void LogInfo(object source, string method, string message)
        {
            if (_logger != null && _logInfo != null)
            {
                try
                {
                    _logInfo.Invoke(_logger, new object[] { source, method, message });
                }
                catch (Exception)
                {
                }
            }
        }

        public static void LogDebug(object source, string method, string message)
        {
            if (_logger != null && _logDebug != null)
            {
                try
                {
                    _logDebug.Invoke(_logger, new object[] { source, method, message });
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
