using System;
using System.Windows;

namespace IxraRel.WI.Ribbon
{
    // It looks that you can't use cs or xaml file for the RibbonButton control, because
    // the RibbonButton.Group is written in C++/CUI such that it's not supported in xaml/cs.
    // Using Cui file's this control can be realized.
    public class CSRibbonSplitButton : Autodesk.Windows.RibbonSplitButton, IRbButtonSink
    {
        public bool m_fallAdded;

        public CSRibbonSplitButton()
        {
        }

        /// <summary>
        /// Registers the split button itself, then any toggle-button children.
        /// </summary>
        protected override void OnInitialized(object sender, EventArgs e)
        {
            base.OnInitialized(sender, e);

            IxraRelRibbon.registerCtrl(this);
            registerButtons();
        }

        private void registerButtons()
        {
            // Set once any child toggle registers, so children are not registered twice. If there
            // are no toggle children, the scan repeats on every call.
            if (!m_fallAdded)
            {
                for (int pos = 0; pos < this.Items.Count; ++pos)
                {
                    CSRibbonToggleButton sub = this.Items[pos] as CSRibbonToggleButton;
                    if (sub != null)
                    {
                        IxraRelRibbon.registerCtrl(sub);
                        m_fallAdded = true;
                    }
                }
            }
            updateGroup();
        }

        string IRbButtonSink.getMacro()
        {
            return "";
        }

        /// <summary>
        /// The first checked command button becomes Current. If none is checked, Current is left
        /// unchanged.
        /// </summary>
        private void updateGroup()
        {
            for (int pos = 0; pos < this.Items.Count; ++pos)
            {
                Autodesk.AutoCAD.Ribbon.RibbonCommandButton sub = this.Items[pos] as Autodesk.AutoCAD.Ribbon.RibbonCommandButton;
                if (sub != null && sub.IsChecked)
                {
                    this.Current = sub;
                    break;
                }
            }
        }

        /// <summary>
        /// fcheck is ignored. The split button refreshes Current from its children's check states
        /// instead.
        /// </summary>
        void IRbButtonSink.setChecked(bool fcheck)
        {
            registerButtons();
        }

        /// <summary>
        /// The copy may bring new items, so registration and Current are redone.
        /// </summary>
        public override void CopyFrom(Autodesk.Windows.RibbonItem source)
        {
            base.CopyFrom(source);
            registerButtons();
        }
    }
}
