// Stand-in for the CAD host's ribbon API, not the host itself: the items IxraRel builds and
// derives from, and EndInit for the ribbon's "this item is built".
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Autodesk.Windows
{
    public class RibbonItem
    {
        public string Text { get; set; }
        public object ToolTip { get; set; }
        public object Tag { get; set; }

        public virtual void CopyFrom(RibbonItem source)
        {
            Text = source.Text;
            ToolTip = source.ToolTip;
            Tag = source.Tag;
        }

        protected virtual void OnInitialized(object sender, EventArgs e)
        {
        }

        public void EndInit()
        {
            OnInitialized(this, EventArgs.Empty);
        }
    }

    public class RibbonItemCollection : Collection<RibbonItem>
    {
    }

    public class RibbonCommandItem : RibbonItem
    {
        public ICommand CommandHandler { get; set; }
        public bool IsCheckable { get; set; }
        public bool IsChecked { get; set; }
    }

    public class RibbonButton : RibbonCommandItem
    {
    }

    public class RibbonListButton : RibbonButton
    {
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
        public RibbonItem Current { get; set; }

        public override void CopyFrom(RibbonItem source)
        {
            base.CopyFrom(source);
            Items.Clear();
            foreach (RibbonItem item in ((RibbonListButton)source).Items)
                Items.Add(item);
        }
    }

    public class RibbonSplitButton : RibbonListButton
    {
    }

    public class RibbonMenuItem : RibbonCommandItem
    {
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
    }

    public enum RibbonSeparatorStyle
    {
        Line
    }

    public class RibbonSeparator : RibbonItem
    {
        public RibbonSeparatorStyle SeparatorStyle { get; set; }
    }

    public static class ComponentManager
    {
        // The host fills its items.
        public static RibbonListButton HelpButton { get; } = new RibbonListButton();
    }
}

namespace Autodesk.AutoCAD.Ribbon
{
    public class RibbonCommandButton : Autodesk.Windows.RibbonButton
    {
    }
}

namespace Autodesk.AutoCAD.Internal.Windows
{
    public class RibbonMenuMacro
    {
        public string SmallImageStr { get; set; }
    }
}
