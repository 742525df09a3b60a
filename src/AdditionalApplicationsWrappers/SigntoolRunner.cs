/*
 * Signs the gadget file with signtool, using the user's .pfx certificate and a timestamp server,
 * after checking that the configured signtool executable can be found.
 */
using System;

using EnvDTE;
using EnvDTE80;

namespace RunVistaGadget31.AdditionalApplicationsWrappers
{
    public class SigntoolRunner : ApplicationRunner
    {
        string WindowsSDKDirectoryPath = string.Empty;

        public SigntoolRunner(DTE2 applicationObject)
            : base(applicationObject, false)
        {
        }

        public SigntoolRunner(DTE2 applicationObject, bool isRunAsWinApp)
            : base(applicationObject, isRunAsWinApp)
        {
        }

        #region ApplicationRunner members
        public override string GetAppArguments()
        {
            string sPfxFilePath = GadgetProp.PfxFilePath;
            string sPfxPassword = GadgetProp.PfxPassword;
            string sServer = "http://timestamp.verisign.com/scripts/timstamp.dll";
            string appArgs = string.Empty;
            // With no stored password the /p switch is left out entirely; otherwise the decrypted
            // password from GadgetProperties goes on the command line. The .pfx path is quoted,
            // but the gadget path is appended as it is.
            if (string.IsNullOrEmpty(sPfxPassword))
            {
                appArgs = string.Format(" sign /v  /f \"{0}\" /t {1} {2}", sPfxFilePath, sServer, GadgetPath);
            }
            else
            {
                appArgs = string.Format(" sign /v /f \"{0}\" /p {1} /t {2} {3}", sPfxFilePath, sPfxPassword, sServer, GadgetPath);
            }
            return appArgs;
        }

        public override string GetOutputAndRunApplication()
        {
            CalledApplicationPath = GadgetProp.SigntoolPath;
            // Checked before the base call, so a missing tool stops the run with a message
            // pointing to the settings form.
            if (!IsExistCalledApplication(CalledApplicationPath, "SIGNTOOL.EXE"))
                throw new Exception("Could not find required application SIGNTOOL.EXE. Please, define it with 'GadgetProperties' form.");

            string resultMessage = base.GetOutputAndRunApplication();
            return resultMessage;
        }
        #endregion
    }
}
