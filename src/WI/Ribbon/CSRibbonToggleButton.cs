using System;
using System.Windows;

namespace IxraRel.WI.Ribbon
{
    // It looks that you can't use cs or xaml file for the RibbonButton control, because
    // the RibbonButton.Group is written in C++/CUI such that it's not supported in xaml/cs.
    // Using Cui file's this control can be realized.
    public class CSRibbonToggleButton : Autodesk.AutoCAD.Ribbon.RibbonCommandButton, IRbButtonSink
    {
        public CSRibbonToggleButton()
        {
            // Checkable, so setChecked can drive IsChecked from the native library.
            this.IsCheckable = true;
        }

        public override void CopyFrom(Autodesk.Windows.RibbonItem source)
        {
            base.CopyFrom(source);
        }

        protected override void OnInitialized(object sender, EventArgs e)
        {
            base.OnInitialized(sender, e);

            // Registers when initialized. If registration fails, the button is queued until a
            // later module load.
            IxraRelRibbon.registerCtrl(this);
        }

        string IRbButtonSink.getMacro()
        {
            // The macro comes from the RibbonMenuMacro stored in Tag.
            Autodesk.AutoCAD.Internal.Windows.RibbonMenuMacro macro = this.Tag as Autodesk.AutoCAD.Internal.Windows.RibbonMenuMacro;
            return macro.SmallImageStr;
        }

        void IRbButtonSink.setChecked(bool fcheck)
        {
            this.IsChecked = fcheck;
        }
    }
}
