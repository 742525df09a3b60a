/*
 * Opens Windows Explorer on the folder that holds the configured gadget output file, through the
 * shared runner base.
 */
using System.IO;

using EnvDTE;
using EnvDTE80;

namespace RunVistaGadget31.AdditionalApplicationsWrappers
{
    class OpenGadgetOuputDirectoryRunner : ApplicationRunner
    {
        public OpenGadgetOuputDirectoryRunner(DTE2 applicationObject)
            : base(applicationObject, false)
        {
        }

        public OpenGadgetOuputDirectoryRunner(DTE2 applicationObject, bool isRunAsWinApp)
            : base(applicationObject, isRunAsWinApp)
        {
        }

        #region ApplicationRunner members
        public override string GetAppArguments()
        {
            // Only the directory part is used, so an output path of C:\out\my.gadget gives C:\out
            // as Explorer's argument.
            string appPath = Path.GetDirectoryName(GadgetProp.GadgetOutputPath);
            return appPath;
        }

        public override string GetOutputAndRunApplication()
        {
            // Assigned before the base call so it is in place when that call runs.
            CalledApplicationPath = "c:\\windows\\explorer.exe";
            string resultMessage = base.GetOutputAndRunApplication();
            return resultMessage;
        }
        #endregion
    }
}
