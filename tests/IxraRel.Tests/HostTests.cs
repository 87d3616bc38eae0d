using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Internal.Windows;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Windows;
using IxraRel.WI.Ribbon;
using Xunit;

namespace IxraRel.Tests
{
    public class HostTests
    {
        static readonly Assembly plugin = typeof(IRbButtonSink).Assembly;

        // The plug-in's queue of buttons whose registration failed.
        static ArrayList Queue
        {
            get
            {
                // This reads the private static field m_buttons of IxraRelRibbon by name, so
                // renaming that field breaks these tests.
                return (ArrayList)plugin.GetType("IxraRel.WI.Ribbon.IxraRelRibbon")
                    .GetField("m_buttons", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            }
        }

        // As the host does: the help button holds its own items, the plug-in's IExtensionApplication
        // is found by type, created and initialized, then the host idles twice.
        static RibbonItemCollection StartHost(params RibbonItem[] hostItems)
        {
            RibbonItemCollection help = ComponentManager.HelpButton.Items;
            // HelpButton is static and shared by every test, so its items are reset before each
            // simulated host start.
            help.Clear();
            foreach (RibbonItem item in hostItems)
                help.Add(item);
            Type type = plugin.GetTypes().Single(t => typeof(IExtensionApplication).IsAssignableFrom(t));
            ((IExtensionApplication)Activator.CreateInstance(type, true)).Initialize();
            Application.RaiseIdle();
            Application.RaiseIdle();
            return help;
        }

        static CSRibbonToggleButton Toggle(bool isChecked)
        {
            return new CSRibbonToggleButton { IsChecked = isChecked };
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

            // A second load adds nothing, not even a separator, so the submenu is added only once
            // per process.
            Assert.Empty(StartHost());
        }

        [Fact]
        public void MenuItemsSendTheirCommandsToTheActiveDocument()
        {
            RibbonMenuItem submenu = (RibbonMenuItem)StartHost(new RibbonButton())[2];
            TextWriter console = Console.Out;
            StringWriter document = new StringWriter();
            Console.SetOut(document);
            try
            {
                foreach (RibbonMenuItem item in submenu.Items)
                    item.CommandHandler.Execute(null);
                // An empty or null command writes nothing, so only the three submenu commands
                // appear in the output.
                new CsCommand("").Execute(null);
                new CsCommand(null).Execute(null);
            }
            finally
            {
                Console.SetOut(console);
            }
            string nl = Environment.NewLine;
            // Each command is written as "Command: ", the name and a trailing space, e.g.
            // "Command: CS_About " plus a newline.
            Assert.Equal("Command: CS_rHelp " + nl + "Command: CS_rTip " + nl + "Command: CS_About " + nl, document.ToString());
        }

        [Fact]
        public void ToggleRegistersAndTbmanDrivesIt()
        {
            // The queue is static, so entries left by other tests are cleared first.
            Queue.Clear();
            CSRibbonToggleButton toggle = new CSRibbonToggleButton { Tag = new RibbonMenuMacro { SmallImageStr = "LINE_16" } };
            IRbButtonSink sink = toggle;

            Assert.True(toggle.IsCheckable);
            toggle.EndInit();
            // An empty queue after EndInit means the toggle registered at once rather than waiting
            // for a module load.
            Assert.Empty(Queue);
            sink.setChecked(true);
            Assert.True(toggle.IsChecked);
            sink.setChecked(false);
            Assert.False(toggle.IsChecked);
            Assert.Equal("LINE_16", sink.getMacro());
        }

        [Fact]
        public void SplitCurrentFollowsFirstCheckedChild()
        {
            CSRibbonToggleButton first = Toggle(false), second = Toggle(true);
            CSRibbonSplitButton split = new CSRibbonSplitButton();
            split.Items.Add(first);
            split.Items.Add(second);
            first.EndInit();
            second.EndInit();
            split.EndInit();
            Assert.Same(second, split.Current);

            first.IsChecked = true;
            second.IsChecked = false;
            foreach (bool value in new[] { true, false })
            {
                // Current is reset to the second child each time, so the assertion shows
                // setChecked recomputes it from the children whatever the argument is.
                split.Current = second;
                ((IRbButtonSink)split).setChecked(value);
                Assert.Same(first, split.Current);
            }

            // With no child checked, Current keeps its last value instead of becoming null.
            first.IsChecked = false;
            ((IRbButtonSink)split).setChecked(true);
            Assert.Same(first, split.Current);

            RibbonSplitButton source = new RibbonSplitButton();
            source.Items.Add(new RibbonCommandButton());
            source.Items.Add(new RibbonCommandButton { IsChecked = true });
            // CopyFrom also recomputes Current, here from the host's RibbonCommandButton children.
            split.CopyFrom(source);
            Assert.Same(source.Items[1], split.Current);
        }

        [Fact]
        public void ModuleLoadRegistersQueuedButtonsThenStopsListening()
        {
            StartHost();
            Queue.Clear();
            Queue.Add(Toggle(false));
            Queue.Add(Toggle(false));
            SystemObjects.DynamicLinker.LoadModule("first.arx", false, false);
            Assert.Empty(Queue);

            Queue.Add(Toggle(false));
            SystemObjects.DynamicLinker.LoadModule("second.arx", false, false);
            // After the first module load the plug-in stops listening, so the second load leaves
            // the queue as it is.
            Assert.Single(Queue);
            // The queue is emptied so later tests start without these toggles.
            Queue.Clear();
        }
    }
}
