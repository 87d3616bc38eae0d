using System;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Windows;
using IxraRel.WI.Ribbon;
using Xunit;

namespace IxraRel.Tests
{
    public class HostTests
    {
        static readonly Assembly plugin = typeof(IRbButtonSink).Assembly;

        // As the host does: the help button holds its own items, the plug-in's IExtensionApplication
        // is found by type, created and initialized, then the host idles twice.
        static RibbonItemCollection StartHost(params RibbonItem[] hostItems)
        {
            RibbonItemCollection help = ComponentManager.HelpButton.Items;
            help.Clear();
            foreach (RibbonItem item in hostItems)
                help.Add(item);
            Type type = plugin.GetTypes().Single(t => typeof(IExtensionApplication).IsAssignableFrom(t));
            ((IExtensionApplication)Activator.CreateInstance(type, true)).Initialize();
            Application.RaiseIdle();
            Application.RaiseIdle();
            return help;
        }

        [Fact]
        public void LoadAddsHelpSubmenuOnceAfterHostItems()
        {
            RibbonButton hostItem = new RibbonButton { Text = "Help" };
            RibbonItemCollection help = StartHost(hostItem);

            Assert.Equal(3, help.Count);
            Assert.Same(hostItem, help[0]);
            Assert.IsType<RibbonSeparator>(help[1]);
            RibbonMenuItem submenu = Assert.IsType<RibbonMenuItem>(help[2]);
            Assert.Equal("rHelp", submenu.Text);
            Assert.Equal(new[] { "Contents...", "Tip of The Day...", "About..." }, submenu.Items.Select(i => i.Text));

            Assert.Empty(StartHost());
        }
    }
}
