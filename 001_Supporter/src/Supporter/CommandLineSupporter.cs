/*
 * Starts an external process with the given command and arguments and no window, logs the call as
 * a warning, and blocks the caller until the process exits.
 */
using UnityEngine;
using System.Diagnostics;

#pragma warning disable 414

namespace Supporter
{
    public static class CommandLineSupporter
    {
        public static void ExecuteProcess(string __strCmdMessage, string __strArguments, bool __useShellExecute = true)
        {
            UnityEngine.Debug.LogWarning("strCmdMessage_: "+__strCmdMessage + "strArguments_: " + __strArguments);
            var _p = Process.Start(new ProcessStartInfo(__strCmdMessage, __strArguments)
            {
                CreateNoWindow = true, 
                UseShellExecute = __useShellExecute, 
            });
            
            _p.WaitForExit();
            _p.Close();
        }
    }
}
