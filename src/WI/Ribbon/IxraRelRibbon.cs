using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Media;
using IxraRel.WI.Ribbon;

using Autodesk.Windows;
using Autodesk.AutoCAD.Runtime;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.AutoCAD.Interop;
using System.Collections;

namespace IxraRel.WI.Ribbon
{
    /// <summary>
    /// Wrappers over the native library's exports. If the library or an entry point cannot be
    /// loaded, the call throws, and the wrappers below catch that.
    /// </summary>
    static class tbman // 中文化的dll包装
    {
        const string _dllLocation = "tbman.dll";

        [DllImport(_dllLocation)]
        public static extern void registerControl(IRbButtonSink obj);

        [DllImport(_dllLocation, CharSet = CharSet.Unicode)]
        public static extern void translateStr([MarshalAs(UnmanagedType.LPWStr)]string input, StringBuilder output, int nMaxCount);

        // 用原dll包装，提供异常保护
        public static bool register(IRbButtonSink obj)
        {
            // Returns false on any exception, such as DllNotFoundException when the library is not
            // yet loaded. registerCtrl then queues the button for a retry.
            try
            {
                tbman.registerControl(obj);
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Falls back to the untranslated input if the native call throws. With forMenu, only the
        /// first '&amp;' is removed, so "&amp;About..." becomes "About...".
        /// </summary>
        public static string translate(string input, bool forMenu)
        {
            string ret = input;
            try
            {
                // The buffer capacity is passed as nMaxCount, which caps translated text at 512
                // characters.
                StringBuilder output = new StringBuilder(512);
                translateStr(input, output, output.Capacity);
                ret = output.ToString();
            }
            catch (Exception)
            {
            }
            if (forMenu)
            {
                int pos = ret.IndexOf('&');
                if (pos >= 0)
                    ret = ret.Remove(pos, 1);
            }
            return ret;
        }
    }

    //---------------------------------------------
    // The Main Class
    //---------------------------------------------
    class IxraRelRibbon : IExtensionApplication
    {
        static Type resType = null;
        /// <summary>
        /// Holds buttons whose registration failed. OnModuleLoad retries them on each module load.
        /// </summary>
        static ArrayList m_buttons = new ArrayList();
        EventHandler eventIdle;
        
        public static void registerCtrl(IRbButtonSink obj)
        {
            if (!tbman.register(obj))
            {
                // Listens to module loads again: an earlier load may have found no button queued.
                SystemObjects.DynamicLinker.ModuleLoaded -= OnModuleLoad;
                SystemObjects.DynamicLinker.ModuleLoaded += OnModuleLoad;
                m_buttons.Add(obj);
            }
        }


        //==============================================§
        // Read Icon from Managed Resource
        //==============================================§
        public static System.Drawing.Icon GetResourceIcon(string name)
        {
            return (System.Drawing.Icon)GetResourceObject(name);
        }

        private static object GetResourceObject(string name)
        {
            // Returns null for an empty name or when resType is unset. Otherwise it calls the
            // static getter "get_" + name on resType.
            if (!string.IsNullOrEmpty(name) && resType != null)
                return resType.InvokeMember("get_" + name, BindingFlags.InvokeMethod,
                null, null, null);
            else
                return null;
        }


        //===============================================§
        // Read String from Managed Resource
        //===============================================§
        public static string GetResourceString(string name)
        {
            return (string)GetResourceObject(name);
        }

        private bool m_fmenuloaded;


        #region IExtensionApplication Members
        public void Initialize()
        {
            // register event, waiting for acad to idle
            eventIdle = new EventHandler(App_Idle);
            Autodesk.AutoCAD.ApplicationServices.Application.Idle += eventIdle;
            // Each module load retries the queued button registrations.
            SystemObjects.DynamicLinker.ModuleLoaded += new ModuleLoadedEventHandler(OnModuleLoad);
            LoadResAssembly();
        }

        // this function resolves an issue that when ObjectARX is loaded after the Ribbon is initialized,
        // we need to register buttons so they can be changed.
        static void OnModuleLoad(object sender, DynamicLinkerEventArgs e)
        {
            // After RemoveAt, --i keeps the index on the element that shifted into place. Without
            // it, the next button would be skipped.
            for (int i = 0; i < m_buttons.Count; ++i)
            {
                if (tbman.register(m_buttons[i] as IRbButtonSink))
                {
                    m_buttons.RemoveAt(i);  // this button is registered now, no need to keep it
                    --i;
                }
            }
            // Stops listening once every queued button is registered.
            if (m_buttons.Count == 0)
                SystemObjects.DynamicLinker.ModuleLoaded -= OnModuleLoad; // no buttons to load
        }

        static bool LoadResAssembly()
        {
            return true;
        }

        public void Terminate()
        {
        }
        #endregion

        void App_Idle(object sender, EventArgs e)
        {
            loadMenu();
            // Detaching after the first Idle means the menu is added only once.
            Autodesk.AutoCAD.ApplicationServices.Application.Idle -= eventIdle;
        }

        private void loadMenu()
        {
            m_fmenuloaded = true;

            // 添加到帮助按钮菜单项
            RibbonItemCollection col = ((RibbonListButton)ComponentManager.HelpButton).Items;
            // If the help button has no items, nothing is added.
            if (col.Count == 0)
                return;  // 理论上已经有菜单了
            RibbonSeparator sep = new RibbonSeparator() { SeparatorStyle = RibbonSeparatorStyle.Line };
            RibbonMenuItem subMenu = new RibbonMenuItem();
            RibbonMenuItem contentsItem = new RibbonMenuItem();
            RibbonMenuItem tipItem = new RibbonMenuItem();
            RibbonMenuItem aboutItem = new RibbonMenuItem();
            subMenu.Items.Add(contentsItem);
            subMenu.Items.Add(tipItem);
            subMenu.Items.Add(aboutItem);
            // The separator and the submenu are appended after the existing help entries.
            col.Add(sep);
            col.Add(subMenu);

            subMenu.Text = tbman.translate("rHelp", true);
            contentsItem.Text = tbman.translate("&Contents...", true);
            tipItem.Text = tbman.translate("&Tip of The Day...", true);
            aboutItem.Text = tbman.translate("&About...", true);
            subMenu.ToolTip = "";
            contentsItem.ToolTip = "";
            tipItem.ToolTip = "";
            aboutItem.ToolTip = "";
            // The trailing space ends the command like pressing Enter.
            contentsItem.CommandHandler = new CsCommand("CS_rHelp ");
            tipItem.CommandHandler = new CsCommand("CS_rTip ");
            aboutItem.CommandHandler = new CsCommand("CS_About ");
        }
    }
}
