/*
 * Loads remoting settings from the config file, then builds the access-file watcher and the pass
 * management object, and keeps the process running until Enter is pressed.
 */
using System;
using System.Runtime.Remoting;

namespace ServerApplication
{
    class ServerApp
    {
        static void Main(string[] args)
        {
            RemotingConfiguration.Configure("ServerApplication.exe.config");
            
            try
            {
                StkProcess stkProcess = new StkProcess();
                BLL.PassManagementBLL passers = new BLL.PassManagementBLL();

            }
            catch (Exception ex)
            {
                // A failing constructor is only reported, and the server still waits for Enter.
                Console.WriteLine(ex.Message);
            }
            Console.WriteLine("Press Enter to stop Server");
            // The watcher's thread is a background thread, so it stops once this read returns and
            // Main ends.
            Console.ReadLine();
        }
    }
}
