using System;
using System.Windows.Input;

namespace IxraRel.WI.Ribbon
{
    public class CsCommand : ICommand
    {
        // private variables
        private string m_cmd { get; set; }

        // handler
        #region ICommand Members
        public event EventHandler CanExecuteChanged;
        #endregion

        #region constructor
        public CsCommand(string cmd)
        {
            this.m_cmd = cmd;
        }
        #endregion

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // Null or empty command strings are ignored, and so is any command while no document is
            // open. Otherwise the command is sent to the active document, which is activated, and
            // the command is echoed.
            if (!string.IsNullOrEmpty(this.m_cmd))
                Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument?.SendStringToExecute(
                    this.m_cmd, true, false, true);
        }
    }
}
