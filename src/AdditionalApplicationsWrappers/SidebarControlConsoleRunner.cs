/*
 * Starts the Windows Sidebar executable under Program Files with the /showgadgets switch, through
 * the shared runner base.
 */
using System;
using System.IO;
using EnvDTE;
using EnvDTE80;

namespace RunVistaGadget31.AdditionalApplicationsWrappers
{
    class SidebarControlConsoleRunner : ApplicationRunner
    {
        public SidebarControlConsoleRunner(DTE2 applicationObject) : base(applicationObject, false)
        {
        }

        public SidebarControlConsoleRunner(DTE2 applicationObject, bool isRunAsWinApp) : base(applicationObject, isRunAsWinApp)
        {
        }

        #region ApplicationRunner members
        public override string GetAppArguments()
        {
            string appArgs = " /showgadgets";
            return appArgs;
        }

        public override string GetOutputAndRunApplication()
        {
            // Composed as the Program Files folder, a separator, then Windows Sidebar\sidebar.exe,
            // for example C:\Program Files\Windows Sidebar\sidebar.exe.
            CalledApplicationPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) +
                Path.DirectorySeparatorChar +
                @"Windows Sidebar\sidebar.exe";

            // The base call's result message is passed back unchanged.
            string resultMessage = base.GetOutputAndRunApplication();

            return resultMessage;
        }
        #endregion

    }
}
