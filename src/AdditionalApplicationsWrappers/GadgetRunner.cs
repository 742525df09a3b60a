/*
 * Launches a built gadget file by having rundll32 shell-execute it, after first deleting installed
 * copies of the same gadget from the current user's Sidebar gadget folder.
 */
using System;
using EnvDTE;
using EnvDTE80;
using System.IO;
using System.Windows.Forms;

namespace RunVistaGadget31.AdditionalApplicationsWrappers
{
    public class GadgetRunner : ApplicationRunner
    {
        public GadgetRunner(DTE2 applicationObject)
            : base(applicationObject, false)
        {
        }

        public GadgetRunner(DTE2 applicationObject, bool isRunAsWinApp)
            : base(applicationObject, isRunAsWinApp)
        {
        }

        public override string GetAppArguments()
        {
            // rundll32 calls the shell32 ShellExec_RunDLL entry point with the gadget path, so the
            // file opens with its registered handler.
            string appArgs = @" shell32.dll,ShellExec_RunDLL " + GadgetPath;
            return appArgs;
        }

        public override string GetOutputAndRunApplication()
        {
            CalledApplicationPath = "rundll32.exe";

            // Runs before the base call, so an IO error while deleting stops the launch.
            CleanPreviousGadget();

            string resultMessage = base.GetOutputAndRunApplication();
            return resultMessage;
        }

        private void CleanPreviousGadget()
        {
            string gadgetName = Path.GetFileName(GadgetPath.Replace("\"", ""));
            string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Microsoft\Windows Sidebar\Gadgets\";

            try
            {
                // The pattern matches every folder that starts with the file name. For example,
                // C:\out\my.gadget gives my.gadget*, which matches both my.gadget and my.gadget2,
                // and each is deleted recursively with a half-second pause.
                string[] dirs = Directory.GetDirectories(path, gadgetName + "*");
                foreach (string dir in dirs)
                {
                    Directory.Delete(dir, true);
                    System.Threading.Thread.Sleep(500);
                }
            }
            catch (IOException)
            {
                throw; 
            }
        }
    }
}
