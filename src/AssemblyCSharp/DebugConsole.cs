using UnityEngine;

namespace AssemblyCSharp {
    /// <summary>
    /// Debug console that DebugCmdMgr reports to; each message becomes one line of the player log.
    /// </summary>
    class DebugConsole {
        /// <summary>
        /// Kind of a console line.
        /// </summary>
        public enum MessageType {
            Log,
            Command,
            Asserts
        }

        private static DebugConsole _instance;

        /// <summary>
        /// Created on first access.
        /// </summary>
        public static DebugConsole Instance {
            get {
                if (_instance == null) {
                    _instance = new DebugConsole();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Switched by the openall command.
        /// </summary>
        public bool IsOpenAll { get; set; }

        public void Log(string message, MessageType type) {
            Debug.Log(message);
        }
    }
}
