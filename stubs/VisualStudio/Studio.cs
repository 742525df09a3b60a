// Stand-in for Visual Studio 2010 (devenv.exe), the add-in's host program: NOT Visual Studio.
// It does Visual Studio's part for one add-in and no more: loads it from its .AddIn file, connects it,
// runs its commands as the IDE's buttons would, and disconnects it.
//   devenv ADDIN-FILE [PROJECT-FILE] [/edit FILE=TEXT]... [COMMAND]...
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using EnvDTE;
using Extensibility;
using Microsoft.Win32;

namespace VisualStudio
{
    public class Studio
    {
        public readonly Dte Dte = new Dte();
        public readonly AddIn AddIn;
        readonly IDTExtensibility2 addIn;

        public Studio(string addInFile, string project, IEnumerable<string> edits)
        {
            // Visual Studio's own key, made when it is installed
            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\VisualStudio\10.0").Close();

            XNamespace ns = "http://schemas.microsoft.com/AutomationExtensibility";
            // Only the assembly, class and friendly name are read; LoadBehavior and
            // CommandPreload, which Visual Studio also reads from the .AddIn file, are ignored, so
            // the add-in always connects as at startup.
            var entry = XDocument.Load(addInFile).Root.Element(ns + "Addin");
            var className = entry.Element(ns + "FullClassName").Value;
            var assembly = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(addInFile)), entry.Element(ns + "Assembly").Value));
            addIn = (IDTExtensibility2)Activator.CreateInstance(assembly.GetType(className, true));
            AddIn = new AddIn { ProgID = className, Name = entry.Element(ns + "FriendlyName").Value };

            if (project != null)
                Dte.Solution.Projects.List.Add(new Project { FullName = Path.GetFullPath(project) });
            foreach (var edit in edits)
            {
                int at = edit.IndexOf('=');
                Dte.Documents.List.Add(new Document(edit.Substring(0, at), edit.Substring(at + 1)));
            }
        }

        /// <summary>The add-in's pane of the Output window.</summary>
        public string Output =>
            Dte.ToolWindows.OutputWindow.OutputWindowPanes.List.Cast<Pane>().FirstOrDefault(p => p.Name == AddIn.Name)?.Text.ToString();

        public void Start()
        {
            Array custom = new object[0];
            addIn.OnConnection(Com.Wrap(Dte), ext_ConnectMode.ext_cm_Startup, Com.Wrap(AddIn), ref custom);
            addIn.OnStartupComplete(ref custom);
        }

        public vsCommandStatus Status(string command)
        {
            var status = default(vsCommandStatus);
            object text = null;
            ((IDTCommandTarget)addIn).QueryStatus(AddIn.ProgID + "." + command, vsCommandStatusTextWanted.vsCommandStatusTextWantedNone, ref status, ref text);
            return status;
        }

        /// <summary>Runs a command as its button does: only where it is supported and enabled.</summary>
        public bool Run(string command)
        {
            var ready = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
            if ((Status(command) & ready) != ready)
            {
                Console.WriteLine(command + " is not available.");
                return false;
            }
            object varIn = null, varOut = null;
            bool handled = false;
            ((IDTCommandTarget)addIn).Exec(AddIn.ProgID + "." + command, vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
            return handled;
        }

        public void Stop()
        {
            Array custom = new object[0];
            addIn.OnBeginShutdown(ref custom);
            addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        }

        /// <summary>Each bar that has controls (the menu bar always does) and each menu that has buttons, with their captions.</summary>
        public string Bars()
        {
            var text = new StringBuilder();
            foreach (Bar bar in Dte.CommandBars.List)
            {
                if (bar.Controls.Count > 0)
                    text.AppendLine(bar.Name + ": " + Captions(bar.Controls));
                foreach (Control menu in bar.Controls.List)
                    if (menu.CommandBar != null && menu.Controls.Count > 0)
                        text.AppendLine("  " + menu.Caption + ": " + Captions(menu.Controls));
            }
            return text.ToString();
        }

        static string Captions(Controls controls) => string.Join(" | ", controls.List.Cast<Control>().Select(c => c.Caption));

        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: devenv ADDIN-FILE [PROJECT-FILE] [/edit FILE=TEXT]... [COMMAND]...");
                return 2;
            }
            string project = null;
            var edits = new List<string>();
            var commands = new List<string>();
            for (int i = 1; i < args.Length; i++)
                if (args[i] == "/edit") edits.Add(args[++i]);
                else if (args[i].Contains(".")) project = args[i];
                else commands.Add(args[i]);

            var studio = new Studio(args[0], project, edits);
            studio.Start();
            Console.Write(studio.Bars());
            foreach (var command in commands)
            {
                studio.Run(command);
                while (Application.OpenForms.Count > 0)
                    Application.Run(Application.OpenForms[0]);
            }
            studio.Stop();
            Console.Write(studio.Bars());
            var run = studio.Dte.Commands.Item(studio.AddIn.ProgID + ".RunGadgetCommand", 0);
            Console.WriteLine("RunGadgetCommand bindings: " + string.Join(", ", (object[])run.Bindings));
            return 0;
        }
    }
}
