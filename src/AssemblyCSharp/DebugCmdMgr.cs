/*
 * Maps lowercased command words to DebugCommand delegates and dispatches typed console lines to
 * them. A recognized line is echoed to DebugConsole as a Command message before its handler runs,
 * and an unrecognized one is logged as an assert. Only "help" is registered by the constructor.
 */
using System;
using System.Collections;
using UnityEngine;

namespace AssemblyCSharp {
    class DebugCmdMgr {
        /// <summary>
        /// Keys are lowercased command words, and EvalInputString lowercases its lookup too, so
        /// matching ignores case.
        /// </summary>
        private Hashtable _cmdTable = new Hashtable();

        public delegate void DebugCommand(params string[] args);

        public DebugCmdMgr() {
            RegisterCommandCallback("help", new DebugCommand(CMDHelp));
        }

        public void RegisterCommandCallback(string commandString, DebugCommand commandCallback) {
            // Hashtable.Add throws ArgumentException if the lowercased word is already present, so
            // registering "Help" after the constructor's "help" fails.
            _cmdTable.Add(commandString.ToLower(), commandCallback);
        }

        public void EvalInputString(string inputString) {
            //Split the string right down to the spaces:
            string[] args = inputString.Split(new string[] { " " }, StringSplitOptions.None);

            //The first is the command string:
            string commandString = args[0];

            //The rest are the arguments to execute with:
            string[] commandArgs = new string[args.Length - 1];

            // Consecutive spaces yield empty arguments: "help  x" gives commandArgs ["", "x"]. An
            // empty input splits to [""], giving zero arguments and the unknown-command path.
            for (int i = 0; i < commandArgs.Length; i++) {
                commandArgs[i] = args[i + 1].ToLower();
            }

            if (_cmdTable.ContainsKey(args[0].ToLower())) {
                DebugConsole.Instance.Log(inputString, DebugConsole.MessageType.Command);
                ((DebugCommand)_cmdTable[args[0].ToLower()])(commandArgs);

            }
            else {
                DebugConsole.Instance.Log("***Unknown Command***", DebugConsole.MessageType.Asserts);
            }
        }


        public void CMDHelp(params string[] args) {
                DebugConsole.Instance.Log("showCollid: 显示碰撞", DebugConsole.MessageType.Log);

        }

        public void CMDOpenAll(params string[] args) {
            DebugConsole.Instance.IsOpenAll = !DebugConsole.Instance.IsOpenAll;
        }

        public void GMCMDAddMonster(params string[] args) {
            return;
        }

        public void GMPmdTest(params string[] args) {
            return;
        }

    }
}
