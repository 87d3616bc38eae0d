using System;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Internal.Windows;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Windows;
using IxraRel.WI.Ribbon;

namespace IxraRel.Example
{
    // Plays the CAD host's part, and tbman's, for IxraRel.dll.
    class Program
    {
        static CSRibbonToggleButton Toggle(string text, string image)
        {
            return new CSRibbonToggleButton { Text = text, Tag = new RibbonMenuMacro { SmallImageStr = image } };
        }

        static void Main()
        {
            // The host loads the plug-in: its IExtensionApplication, found by type, created, initialized.
            Type type = typeof(IRbButtonSink).Assembly.GetTypes().Single(t => typeof(IExtensionApplication).IsAssignableFrom(t));
            // The second argument lets the host create the plug-in's IExtensionApplication even
            // when its constructor is not public.
            IExtensionApplication app = (IExtensionApplication)Activator.CreateInstance(type, true);
            app.Initialize();

            RibbonItemCollection help = ComponentManager.HelpButton.Items;
            help.Add(new RibbonButton { Text = "Help" });
            help.Add(new RibbonButton { Text = "What's New" });
            // Idle is raised twice, as the host does after loading, before the help menu is read.
            Application.RaiseIdle();
            Application.RaiseIdle();
            Console.WriteLine("Help menu:");
            foreach (RibbonItem item in help)
            {
                Console.WriteLine("  " + (item is RibbonSeparator ? "----" : item.Text));
                RibbonMenuItem submenu = item as RibbonMenuItem;
                if (submenu != null)
                    foreach (RibbonItem sub in submenu.Items)
                        Console.WriteLine("    " + sub.Text);
            }

            Console.WriteLine("Clicking the submenu items:");
            // The last help item is the plug-in's submenu, placed after the host's two items and a
            // separator. Each item writes its command line to the console.
            foreach (RibbonMenuItem sub in ((RibbonMenuItem)help.Last()).Items)
                sub.CommandHandler.Execute(null);

            // The ribbon builds a split button of two toggles from its customization, children first.
            CSRibbonToggleButton line = Toggle("Line", "RCDATA_16_LINE"), circle = Toggle("Circle", "RCDATA_16_CIRCLE");
            CSRibbonSplitButton split = new CSRibbonSplitButton { Text = "Draw" };
            split.Items.Add(line);
            split.Items.Add(circle);
            // The children end their initialization before the split does, so the split can take
            // its Current from built children.
            line.EndInit();
            circle.EndInit();
            split.EndInit();

            // tbman checks the circle, then refreshes the split.
            ((IRbButtonSink)circle).setChecked(true);
            ((IRbButtonSink)split).setChecked(true);
            Console.WriteLine("Buttons:");
            foreach (RibbonCommandItem button in new RibbonCommandItem[] { line, circle, split })
                Console.WriteLine("  {0}: IsChecked {1}, getMacro \"{2}\"", button.Text, button.IsChecked, ((IRbButtonSink)button).getMacro());
            Console.WriteLine("  Draw's Current: " + split.Current.Text);

            // Loading a module registers the buttons whose registration failed earlier. The
            // plug-in is terminated only after that.
            SystemObjects.DynamicLinker.LoadModule("module.arx", false, false);
            app.Terminate();
            Console.WriteLine("Module loaded, plug-in terminated.");
        }
    }
}
