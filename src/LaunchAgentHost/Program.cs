/*
 * Runs the launcher executable under the MDbg debugger and prints the type, event kind, function
 * and source position of each exception it throws, resuming after every stop until the process
 * exits.
 */
using System;

using Microsoft.Samples.Debugging.MdbgEngine;
using Microsoft.Samples.Debugging.CorDebug.NativeApi;

namespace Branetec.Metropolis.LaunchAgentHost
{
    class Program
    {
        static void Main(string[] args)
        {
            MDbgEngine mdbgEngine = new MDbgEngine();

            // Makes thrown exceptions stop the debuggee so the loop below can report them.
            mdbgEngine.Options.StopOnException = true;
            MDbgProcess process = mdbgEngine.CreateProcess("Branetec.Metropolis.Launcher.exe", "", DebugModeFlag.Default, null);
            
            

            while (process.IsAlive)
            {
             
                // Resumes the debuggee and blocks until its next stop; stops for any other reason
                // are simply resumed on the next pass.
                process.Go().WaitOne();

                object reason = process.StopReason;

                if (reason is ExceptionThrownStopReason)
                {
                    // some error handling
                    try
                    {
                        // If any of these lookups throws, the catch keeps the loop running.
                        MDbgThread thread = process.Threads.Active;
                        var currentException = thread.CurrentException;
                        var frame = thread.CurrentFrame;

                        Console.WriteLine("Exception is thrown:" + currentException.TypeName + "(" + ((ExceptionThrownStopReason)reason).EventType + ") at function " + frame.Function.FullName +
                            " in source file:" + thread.CurrentSourcePosition.Path + ":" + thread.CurrentSourcePosition.Line);
                    
                    } catch (Exception e)
                    {
                        Console.WriteLine("Exception is thrown, but can't inspect it.", e);
                    }
                }
            }
        }

       

    }
}
