using System;
using System.Linq;
using System.Text;

using System.IO;
using EnvDTE80;
using EnvDTE;
using System.Diagnostics;
using Process = System.Diagnostics.Process;
using System.Text.RegularExpressions;

namespace RunVistaGadget31.AdditionalApplicationsWrappers
{
    /// <summary>
    /// Called external program's running abstract implementation.
    /// </summary>
    public class ApplicationRunner
    {
        /// <summary>
        /// When true the program is started through the shell and not waited for; when false its
        /// standard output is captured and the call blocks until it exits.
        /// </summary>
        bool _IsRunAsWinApp;

        /// <summary>
        /// Stored already wrapped in double quotes so it can be appended to a command line as one
        /// argument even with spaces; remove the quotes before using it as a file path.
        /// </summary>
        public string GadgetPath;

        // contains application args
        /// <summary>
        /// Define additional application's arguments
        /// </summary>
        string _ApplicationArgs = String.Empty;

        // contains FilePath of invoked application
        /// <summary>
        /// Define called external program path
        /// </summary>
        protected string CalledApplicationPath = String.Empty;

        /// <summary>
        /// Called application's project
        /// </summary>
        protected EnvDTE.Project project;

        /// <summary>
        /// Called program constructor
        /// </summary>
        /// <param name="applicationObject">Project's runner constructor.</param>
        public ApplicationRunner(DTE2 applicationObject) : this(applicationObject,false)
        {
        }

        static GadgetProperties gp;

        public static GadgetProperties GadgetProp
        {
            // Created on first read and then shared by every runner in the process.
            get { if(gp == null) gp = new GadgetProperties(); return gp; }
        }

        /// <summary>
        /// Called program constructor
        /// </summary>
        /// <param name="applicationObject">Project's runner constructor</param>
        /// <param name="isRunAsWinApp">bool type param for ability run executable file from Add-in context.</param>
        public ApplicationRunner(DTE2 applicationObject, bool isRunAsWinApp)
        {
            // Solution.Projects is 1-based, so this takes the first project; with no projects,
            // project stays null, so callers that read it must check the count first, as Exec
            // does.
            if (applicationObject.Solution.Projects.Count > 0)
                        project = applicationObject.Solution.Projects.Item(1);

            _IsRunAsWinApp = isRunAsWinApp;

            GadgetPath = "\"" + GadgetProp.GadgetOutputPath + "\"";
        } 

        /// <summary>
        /// Define application's arguments from Add-in context
        /// </summary>
        /// <returns>Return called executable app's arguments line</returns>
        public virtual string GetAppArguments()
        {
            // The base class passes no arguments; each runner overrides this to build its own
            // command line.
            return String.Empty;
        }
                     
        /// <summary>
        /// Common called program executor for console and win programs.
        /// </summary>
        /// <returns>Return RunAsWinApp - true; RunAsConsoleApp - Process.OutputBuffer;</returns>
        public virtual string GetOutputAndRunApplication()
        {
            // Get args from abstract called program executor implementation.

            _ApplicationArgs = GetAppArguments();
            
            // use common program Runner
            return GetCommonOutputAndRunApplication();
        }

        /// <summary>
        /// Subclasses must set CalledApplicationPath before calling the base
        /// GetOutputAndRunApplication. Console mode returns everything the program wrote to
        /// standard output; window mode returns a fixed status line.
        /// </summary>
        private string GetCommonOutputAndRunApplication()
        {
            Process p = new Process();
		
            if (!_IsRunAsWinApp)
            {
                // Redirecting standard output requires UseShellExecute to be false.
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.CreateNoWindow = true;
                    // For a bare file name such as "rundll32.exe" GetDirectoryName returns an
                    // empty string, which leaves the current directory in use.
                    p.StartInfo.WorkingDirectory = Path.GetDirectoryName(CalledApplicationPath);
            }
            p.StartInfo.Arguments = _ApplicationArgs;
            p.StartInfo.FileName = CalledApplicationPath;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;

            string outerMessage = String.Empty;
            // Any failure while starting or reading is turned into the returned text instead of
            // propagating, so the caller only ever sees a message.
            try
            {
               bool started = p.Start();

                if (!_IsRunAsWinApp)
                {
            				// Output is read to the end before WaitForExit; waiting first can hang
            				// once the child fills the pipe buffer.
            				outerMessage = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                }
                else
                {
                    // Start returns false when no new process was started, for example when the
                    // shell hands the request to one that is already running.
                    if(started)
                        outerMessage = "Application has been run sucessfully.";
                    else
                        outerMessage = "Could not start application.";
                            
                }
				
				        // Close releases the handle only; a program started in window mode keeps
				        // running.
				        p.Close();
			      }
            catch (Exception exc)
            {
               outerMessage = String.Format("Exception has occured. Exception type:{0} \nException message: {1} {1} \nException stack trace: \n{2} ", exc.Source, exc.Message, exc.StackTrace);
			      }  
            return outerMessage;                							
        }

        /// <summary>
        /// Checks only that the path contains a backslash followed by the name, ignoring case; the
        /// file itself is not looked up. "C:\Tools\cabarc.exe" matches, a bare "cabarc.exe" does
        /// not, and the name is read as a regex, so its dot matches any character.
        /// </summary>
        public bool IsExistCalledApplication(string applicationPath, string applicationName)
        {
            bool confirm = false;

            // The C# literal holds two backslashes, which the regex reads as one literal
            // backslash.
            string calledApp = "\\\\" + applicationName;

            Regex applicationChecker = new Regex(calledApp, RegexOptions.IgnoreCase);

            if (applicationChecker.IsMatch(applicationPath))
            {
                confirm = true;
            }
            return confirm;
        }
    }

    // runs external program's executor and builds Gadget
    public class CabarcRunner : ApplicationRunner
    {
        public CabarcRunner(DTE2 applicationObject) : base(applicationObject,false) {}
        public CabarcRunner(DTE2 applicationObject, bool isRunAsWinApp) : base(applicationObject, isRunAsWinApp) { }

        /// <summary>
        /// For a project in C:\Work\MyGadget this yields -r -p -P "Work\MyGadget"\ n "&lt;gadget
        /// path&gt;" "C:\Work\MyGadget\*.html" ..., so names in the archive are relative to the
        /// project folder.
        /// </summary>
        public override string GetAppArguments()
        {
            string projectDirPath = Path.GetDirectoryName(project.FullName);

            // the separator stays outside the quotes, where a backslash can't escape the closing quote
            string ProjectDirWithoutSlash = "\"" + projectDirPath.Substring(Path.GetPathRoot(projectDirPath).Length) + "\"" + Path.DirectorySeparatorChar;

            string extensions = GadgetProp.AllowedExtensionsForGadget;

            // Patterns are separated by semicolons; blank entries, such as the one after a
            // trailing ';', are skipped, so "*.html;*.js;" gives two patterns.
            string[] exts = extensions.Split(';');

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < exts.Length; i++)
            {
                if(!String.IsNullOrEmpty(exts[i].Trim()))
                    sb.Append(String.Format(" \"{0}{1}{2}\"", projectDirPath, Path.DirectorySeparatorChar, exts[i].Trim()));
            }

            return " -r -p -P " + ProjectDirWithoutSlash + " n " + GadgetPath + sb.ToString();
        }

        public override string GetOutputAndRunApplication()
        {
            CalledApplicationPath = GadgetProp.ArchivatorPath;
            // Throws instead of returning a message, so Exec's handler reports it and skips
            // signing and running.
            if (!IsExistCalledApplication(CalledApplicationPath, "CABARC.EXE"))
                throw new Exception("Could not find required application CABARC.EXE. Please, define it with 'GadgetProperties' form."); 

            return base.GetOutputAndRunApplication();
        }
    }

    // Open Windows Sidebar Settings
    class SidebarSettingsRunner : ApplicationRunner
    {
        public SidebarSettingsRunner(DTE2 applicationObject) : base(applicationObject,false) { }
         public SidebarSettingsRunner(DTE2 applicationObject, bool isRunAsWinApp) : base(applicationObject,isRunAsWinApp) { }

        public override string GetAppArguments()
        {
            // nevertheless admin rights, can't open normally sidebar settings window
            // if run it with cpl, sidebar settings windows opens, but user can't assign changed settings.

            return " /cpl";
        }

        /// <summary>
        /// Common called program executor for console and win programs.
        /// </summary>
        /// <returns>Return RunAsWinApp - true; RunAsConsoleApp - Process.OutputBuffer;</returns>
        public override string GetOutputAndRunApplication()
        {
            // The path is fixed under Program Files and not checked; if the file is missing, the
            // start failure comes back as the returned message.
            CalledApplicationPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + Path.DirectorySeparatorChar + @"Windows Sidebar\sidebar.exe";
            return base.GetOutputAndRunApplication();
        }
    }
}
