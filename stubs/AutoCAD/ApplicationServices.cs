// Stand-in for the CAD host's application services, not the host itself: the Idle event with the
// host's idle loop, and an active document whose command line is standard output.
using System;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static event EventHandler Idle;

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        // The host's idle loop, once.
        public static void RaiseIdle()
        {
            Idle?.Invoke(null, EventArgs.Empty);
        }
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; } = new Document();
    }

    public class Document
    {
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            Console.WriteLine("Command: " + command);
        }
    }
}
