using UnityEngine;

namespace LogSystem
{
    /// <summary>The game's log: warnings and errors go to the engine's console.</summary>
    public static class Logger
    {
        public static void LogWarning(string message)
        {
            Debug.LogWarning(message);
        }

        public static void LogError(string message)
        {
            Debug.LogError(message);
        }
    }
}
