// Stand-in for the CAD host's runtime API, not the host itself: what IxraRel calls, and
// LoadModule for the host's part.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    public class DynamicLinkerEventArgs : EventArgs
    {
    }

    public delegate void ModuleLoadedEventHandler(object sender, DynamicLinkerEventArgs e);

    public class DynamicLinker
    {
        public event ModuleLoadedEventHandler ModuleLoaded;

        // The host action "a module was loaded".
        public void LoadModule(string fileName, bool printIt, bool asCmd)
        {
            ModuleLoaded?.Invoke(this, new DynamicLinkerEventArgs());
        }
    }

    public static class SystemObjects
    {
        public static DynamicLinker DynamicLinker { get; } = new DynamicLinker();
    }
}

namespace Autodesk.AutoCAD.Interop
{
    // Imported by IxraRel, nothing of it called.
    public interface AcadApplication
    {
    }
}
