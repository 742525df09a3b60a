/*
 * Connects the add-in to Visual Studio and turns its commands into gadget actions. On connection
 * it keeps the DTE2 and AddIn objects. Once the IDE has started, OnStartupComplete registers five
 * named commands and gives four of them a button on a temporary toolbar and an item in a temporary
 * "Gadget" menu placed after Tools. QueryStatus enables the five commands, and Exec sends each
 * full command name to a private method that builds a runner from AdditionalApplicationsWrappers,
 * runs it and writes the returned text to the add-in's own Output window pane. Running a gadget
 * saves unsaved documents, packs the project, optionally signs it and then starts the gadget,
 * stopping at the first exception.
 */
using System;

using System.Windows.Forms;

using System.Runtime.InteropServices;
using EnvDTE;
using EnvDTE80;
using Extensibility;

using Microsoft.VisualStudio.CommandBars;

namespace RunVistaGadget31
{
    /// <summary>
    /// Visual Studio calls the IDTExtensibility2 methods as the add-in loads and unloads, and the
    /// IDTCommandTarget methods QueryStatus and Exec for each registered command. Both sides rely
    /// on applicationObject and addInInstance, which OnConnection sets first.
    /// </summary>
    public class Connect : IDTExtensibility2, IDTCommandTarget
    {

    /// <summary>	
		/// This method is to play sound signal	
		/// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool Beep(int freq, int duration);

        /// <summary>
        /// Short command names. Visual Studio knows each command by the add-in's ProgID, a dot and
        /// this name, and QueryStatus, Exec and the shortcut code build that full string for their
        /// comparisons and lookups.
        /// </summary>
        const string RUN_GADGET_COMMAND_NAME = "RunGadgetCommand";
        const string OPEN_GADGET_PROPERTIES_WINDOW_COMMAND_NAME = "OpenGadgetPropertiesWindowCommand";
        const string OPEN_GADGET_OUTPUT_DIRECTORY_COMMAND_NAME = "OpenGadgetOutputDirectoryCommand";
        const string OPEN_VISTA_SIDEBAR_CONTROL_CONSOLE_COMMAND_NAME = "OpenVistaSidebarControlConsoleCommand";
        const string OPEN_VISTA_SIDEBAR_PROPERTIES_COMMAND_NAME = "OpenVistaSidebarPropertiesCommand";

        /// <summary>
        /// Binding scope prefix: a binding string such as Global::Ctrl+Shift+G applies the shortcut
        /// in every window, and SetShortcut always writes this prefix before the stored key name.
        /// </summary>
        const string GLOBAL_SHORTCUTKEY_PREFIX = "Global::";

        /// <summary>
        /// Set in OnConnection and used by every other method, so nothing here works before the
        /// add-in is connected.
        /// </summary>
        private DTE2 applicationObject;
        private AddIn addInInstance;
        /// <summary>
        /// Menu and toolbar objects that OnDisconnection deletes when they are not null.
        /// OnStartupComplete assigns GadgetTemporaryToolbar and GadgetTemporaryCommandBarPopup, and
        /// the null checks skip any field that holds no object.
        /// </summary>
        private CommandBarControl myStandardCommandBarControl;
        private CommandBarControl GadgetToolsCommandBarControl;
        private CommandBarControl myCodeWindowCommandBarControl;
        private CommandBar GadgetTemporaryToolbar;
        private CommandBarPopup GadgetTemporaryCommandBarPopup;

        /// <summary>
        /// Constructor
        /// </summary>
        public Connect() { }

        /// <summary>
        /// Main point of the startup
        /// </summary>
        /// <param name="application">Entry point provided by the visual studio</param>
        /// <param name="connectMode">The order of the Add-in loading</param>
        /// <param name="addInInst">Context for the loading of the Add-in</param>
        /// <param name="custom">For future use since isn't implemented now</param>
        /// 
        public void OnConnection(object application, ext_ConnectMode connectMode,
            object addInInst, ref Array custom)
        {
            // These casts sit outside the try block, so a host object of another type fails here
            // rather than being reported in the Output pane.
            applicationObject = (DTE2)application;
            addInInstance = (AddIn)addInInst;

            try
            {
                // On ext_cm_Startup nothing is done, since the host calls OnStartupComplete itself
                // once startup finishes. When the add-in is loaded later (ext_cm_AfterStartup)
                // that call does not come, so the command bars are built directly. Other modes
                // build nothing.
                switch (connectMode) {
                case ext_ConnectMode.ext_cm_Startup:
                    break;
                case ext_ConnectMode.ext_cm_AfterStartup:
                    // before startup we can't create command bar
                    Array temp = new String[1];
                    // OnStartupComplete takes an Array by reference, so a throwaway one-element
                    // array is passed.
                    OnStartupComplete(ref temp);
                    break;
                }
              }
                catch (Exception exc)
                {
                    // Errors go to the add-in's Output pane instead of failing the load.
                    ShowInOuputWindow(exc.ToString());
                }
                
            }
       
        /// <summary>
        /// Gets invoked when the Add-in gets disconnected from the environment
        /// </summary>
        /// <param name="disconnectMode">Disconnection context</param>
        /// <param name="custom">For future use since isn't implemented now</param>
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
            // The deletes run in order inside one try, so an exception from one skips those after
            // it, and its text is written to the Output pane.
            try
            {
                if (myStandardCommandBarControl != null)
                {
                    myStandardCommandBarControl.Delete(myStandardCommandBarControl);
                }

                if (myCodeWindowCommandBarControl != null)
                {
                    myCodeWindowCommandBarControl.Delete(myCodeWindowCommandBarControl);
                }

                if(GadgetToolsCommandBarControl != null)
                {
                    GadgetToolsCommandBarControl.Delete(GadgetToolsCommandBarControl);
                }

                if(GadgetTemporaryToolbar!=null)
                {
                    // The toolbar is removed as a whole, taking its four buttons with it.
                    GadgetTemporaryToolbar.Delete();
                }

                if (GadgetTemporaryCommandBarPopup != null)
                {
                    GadgetTemporaryCommandBarPopup.Delete(GadgetTemporaryCommandBarPopup);
                }
            }
            catch (Exception exc)
            {
                ShowInOuputWindow(exc.ToString());
            }
                
        }
       

        /// <summary>
        /// Gets notified when the Add-in gets added
        /// </summary>
        /// <param name="custom">For future use since isn't implemented now</param>
        public void OnAddInsUpdate(ref Array custom) { }
                      
        /// <summary>
        /// Builds the add-in's user interface. It creates the five commands first, because buttons
        /// and menu items are made through Command.AddControl. It then fetches the host's named
        /// command bars, adds and fills the temporary toolbar, and finally inserts the Gadget popup
        /// into the menu bar. An exception stops the remaining steps and is written to the Output
        /// pane, and whatever was already created stays for OnDisconnection to delete.
        /// </summary>
        public void OnStartupComplete(ref Array custom)
        {
            Command runGadgetCommand = null;
            Command openGadgetPropertiesWindowCommand = null;
            Command openVistaSidebarConsoleCommand = null;
            Command openGadgetOutputCommand = null;
            Command openVistaSidebarPropertiesWindowCommand = null;

            try
            {
                DTECommandCreator dcc = new DTECommandCreator(applicationObject, addInInstance);

                // All five Command objects must exist before any AddControl call below, since
                // every control is made from one of them.
                runGadgetCommand = dcc.CreateDTECommand(RUN_GADGET_COMMAND_NAME, "Run gadget", "Build and run Vista gadget", 3820);
                openGadgetPropertiesWindowCommand = dcc.CreateDTECommand(OPEN_GADGET_PROPERTIES_WINDOW_COMMAND_NAME, "Open gadget properties window", "Open gadget properties window for set addin properties", 855);
                openGadgetOutputCommand = dcc.CreateDTECommand(OPEN_GADGET_OUTPUT_DIRECTORY_COMMAND_NAME, "Open gadget output directory", "Open gadget output directory", 23);
                openVistaSidebarConsoleCommand = dcc.CreateDTECommand(OPEN_VISTA_SIDEBAR_CONTROL_CONSOLE_COMMAND_NAME, "Open Vista Sidebar Control Console", "Open Vista Sidebar Control Console", 548);
                openVistaSidebarPropertiesWindowCommand = dcc.CreateDTECommand(OPEN_VISTA_SIDEBAR_PROPERTIES_COMMAND_NAME, "Open Vista Sidebar Properties", "Open Vista Sidebar Properties", 611);

                // Names under which the host's CommandBars collection is indexed.
                string my_StandardToolbar_CommandName = "Standard";
                string my_CodeWindowContextMenu_CommandName = "Code Window";
                string my_MenuBar_CommandName = "MenuBar";
                string my_Tools_CommandName = "Tools";

                CommandBars commandBars = (CommandBars)applicationObject.CommandBars;

                CommandBar CMD_Standard;
                CommandBar CMD_MenuBar;
                CommandBar CMD_Tools;

                CommandBarControl CMD_Tools_Control;

                CommandBarButton runGadgetControl;
                CommandBarButton openGadgetPropertiesWindowControl;
                CommandBarButton openGadgetOutputControl;
                CommandBarButton openVistaSidebarConsoleControl;

                int CMD_GadgetPopup_Index;
                
                CMD_Standard = commandBars[my_StandardToolbar_CommandName];
                CMD_MenuBar = commandBars[my_MenuBar_CommandName];
                CMD_Tools = commandBars[my_Tools_CommandName];
                var CMD_CodeWindowContextMenu = commandBars[my_CodeWindowContextMenu_CommandName];
                
                // Create temporary toolbar for commands:
                GadgetTemporaryToolbar = commandBars.Add("VistaGadgetDevelopmentToolbar", MsoBarPosition.msoBarTop, Type.Missing, true);

                // Add direct control buttons to temporary Toolbar
                runGadgetControl = (CommandBarButton)runGadgetCommand.AddControl(GadgetTemporaryToolbar, GadgetTemporaryToolbar.Controls.Count+1);
                // With icon-only style, the button shows the command's picture without its
                // caption. Passing Controls.Count + 1 as the position appends after the buttons
                // already there, so the buttons appear in the order of these calls.
                runGadgetControl.Style = MsoButtonStyle.msoButtonIcon;

                openGadgetPropertiesWindowControl = (CommandBarButton)openGadgetPropertiesWindowCommand.AddControl(GadgetTemporaryToolbar, GadgetTemporaryToolbar.Controls.Count + 1);
                openGadgetPropertiesWindowControl.Style = MsoButtonStyle.msoButtonIcon;

                openGadgetOutputControl = (CommandBarButton)openGadgetOutputCommand.AddControl(GadgetTemporaryToolbar, GadgetTemporaryToolbar.Controls.Count + 1);
                openGadgetOutputControl.Style = MsoButtonStyle.msoButtonIcon;

                openVistaSidebarConsoleControl = (CommandBarButton)openVistaSidebarConsoleCommand.AddControl(GadgetTemporaryToolbar, GadgetTemporaryToolbar.Controls.Count + 1);
                openVistaSidebarConsoleControl.Style = MsoButtonStyle.msoButtonIcon;

                // The toolbar is made visible only after all four buttons are in place.
                GadgetTemporaryToolbar.Visible = true;

                // Add during creation popup command bar to Command window:

                CMD_Tools_Control = (CommandBarControl)CMD_Tools.Parent;
                // The Tools command bar's Parent is its entry on the menu bar, so its Index plus
                // one places the Gadget popup directly after Tools. For example, if Tools is the
                // sixth menu-bar control, the popup is inserted as the seventh.
                CMD_GadgetPopup_Index = CMD_Tools_Control.Index + 1;

                // Controls.Add takes the control type, Id, Parameter, Before position and
                // Temporary. Passing true for Temporary keeps the popup out of the host's saved
                // menus, and OnDisconnection still deletes it explicitly.
                GadgetTemporaryCommandBarPopup = (CommandBarPopup)CMD_MenuBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, CMD_GadgetPopup_Index, true);
                // The Caption is the text shown on the menu bar. The name is given to the popup's
                // inner command bar, which receives the menu items.
                GadgetTemporaryCommandBarPopup.CommandBar.Name = "VistaGadgetDevelopmentCommandBarPopup";
                GadgetTemporaryCommandBarPopup.Caption = "Gadget";

                // add child menu items to popup:
                runGadgetCommand.AddControl(GadgetTemporaryCommandBarPopup.CommandBar, GadgetTemporaryCommandBarPopup.Controls.Count + 1);
                // The append order matches the toolbar, but items go into the popup's inner
                // CommandBar while Controls.Count is read from the popup. This method gives no
                // control to the Vista Sidebar properties command, either here or on the toolbar.
                openGadgetPropertiesWindowCommand.AddControl(GadgetTemporaryCommandBarPopup.CommandBar, GadgetTemporaryCommandBarPopup.Controls.Count + 1);
                openGadgetOutputCommand.AddControl(GadgetTemporaryCommandBarPopup.CommandBar, GadgetTemporaryCommandBarPopup.Controls.Count + 1);
                openVistaSidebarConsoleCommand.AddControl(GadgetTemporaryCommandBarPopup.CommandBar, GadgetTemporaryCommandBarPopup.Controls.Count + 1);

                // The popup is shown only after its four items have been added.
                GadgetTemporaryCommandBarPopup.Visible = true;
            }
            catch (Exception e)
            {
                // A failure anywhere above leaves the controls created so far in place and reports
                // the full exception text.
                ShowInOuputWindow(e.ToString());
            }
        }

        /// <summary>
        /// Gets invoked when the Add-in gets notified that it's going to be shoutdown
        /// </summary>
        /// <param name="custom">For future use since isn't implemented now</param>
        public void OnBeginShutdown(ref Array custom) { }
        /// <summary>
        /// Visual Studio asks here whether a command is available. Status is set only when no text
        /// is requested: each of the five full names gets Supported plus Enabled, so they are
        /// always clickable, while any other name leaves status as passed in.
        /// </summary>
        public void QueryStatus(string commandName, vsCommandStatusTextWanted neededText, ref vsCommandStatus status, ref object commandText)
        {

            // Handle text
            if (neededText == vsCommandStatusTextWanted.vsCommandStatusTextWantedNone)
            {
                // If this is my command, deal with it.
                if (commandName == addInInstance.ProgID + '.' + RUN_GADGET_COMMAND_NAME)
                {
                    status = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
                }

                else if (commandName == addInInstance.ProgID + '.' + OPEN_GADGET_PROPERTIES_WINDOW_COMMAND_NAME)
                {
                    status = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
                }

                else if (commandName == addInInstance.ProgID + '.' + OPEN_GADGET_OUTPUT_DIRECTORY_COMMAND_NAME)
                {
                    status = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
                }

                else if (commandName == addInInstance.ProgID + '.' + OPEN_VISTA_SIDEBAR_CONTROL_CONSOLE_COMMAND_NAME)
                {
                    status = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
                }

                else if (commandName == addInInstance.ProgID + '.' + OPEN_VISTA_SIDEBAR_PROPERTIES_COMMAND_NAME)
                {
                    status = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
                }
            }
        }


        /// <summary>
        /// Runs a command only when Visual Studio passes the default execute option. Other options
        /// and unknown names leave handled false so the host can continue. For the run command the
        /// steps are ordered: documents are saved first, the archive is built before it is signed,
        /// and the gadget is started last. An exception at any step skips the rest, shows its
        /// Source and Message, and beeps.
        /// </summary>
        public void Exec(string commandName, vsCommandExecOption executeOption, 
            ref object varIn, ref object varOut, ref bool handled)
        {
            handled = false;
            
            // in case - run out own command
            if (executeOption == vsCommandExecOption.vsCommandExecOptionDoDefault)
            {
                if (commandName == addInInstance.ProgID + '.' + RUN_GADGET_COMMAND_NAME)
                {
                    // proceed only if project is loaded
                    if (applicationObject.Solution.Projects.Count > 0)
                           {
                        try
                            {
                                SaveAllChangedFiles();

                                CreateGadget();

                                // Signing uses the shared static settings and runs only after
                                // CreateGadget has produced the archive.
                                if (AdditionalApplicationsWrappers.ApplicationRunner.GadgetProp.IsBuildSignedGadget)
                                    SignGadget();

                        RunGadget();
                    }
                    catch (Exception ex)
                    {
                                ShowInOuputWindow(ex.Source + " : "+ ex.Message);
                        // Win32 Beep at 150 Hz for 150 ms as an audible failure signal.
                        Beep(150, 150);
                    }
                }
                else
                        {
                                ShowInOuputWindow("Load in IDE some project, please!");
                               Beep(150, 150);
                        }
                        
                        // Set in both branches, since the command was recognised even when no
                        // project was loaded.
                        handled = true;
                                }
                else if (commandName == addInInstance.ProgID + '.' + OPEN_GADGET_PROPERTIES_WINDOW_COMMAND_NAME)
                        {
                        
                    // The form is shown modelessly, so Exec returns while it stays open.
                    ShowGadgetPropertiesWindow();
                        handled = true;
                    }

                else if (commandName == addInInstance.ProgID + '.' + OPEN_GADGET_OUTPUT_DIRECTORY_COMMAND_NAME)
                {
                    // The runner's returned text is written to the add-in's Output pane.
                    OpenGadgetOutputDirectory();
                        handled = true;
                }

                else if (commandName == addInInstance.ProgID + '.' + OPEN_VISTA_SIDEBAR_CONTROL_CONSOLE_COMMAND_NAME)
                {
                    OpenSidebarControlConsole();
                    handled = true;
                }

                else if (commandName == addInInstance.ProgID + '.' + OPEN_VISTA_SIDEBAR_PROPERTIES_COMMAND_NAME)
                {
                    OpenSidebarProperties();
                    handled = true;
                }
            }

        }

        private void OpenGadgetOutputDirectory()
        {
            var outputDirectoryRunner = new AdditionalApplicationsWrappers.OpenGadgetOuputDirectoryRunner(applicationObject, true);
            string retVal = outputDirectoryRunner.GetOutputAndRunApplication();
            ShowInOuputWindow(retVal);
        }

        private void ShowGadgetPropertiesWindow()
        {
            Form frmGP = new GadgetSettings();
            frmGP.FormClosed += new FormClosedEventHandler(frmGadgetSettings_FormClosed);
            frmGP.Show();
        }

        /// <summary>
        /// Runs after the settings form closes, so the shortcut saved there is applied to the run
        /// command.
        /// </summary>
        void frmGadgetSettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            // set new shortcut after FormClosed event occured
            SetShortcutKey(RUN_GADGET_COMMAND_NAME);
        }

        /// <summary>
        /// A fresh GadgetProperties is created to read ShortcutForRunGadget. The binding changes
        /// only when IsNewShortcutAppropriate agrees and is otherwise left alone. Errors from
        /// reading the current bindings are caught and shown with their exception type.
        /// </summary>
        private void SetShortcutKey(string commandName)
        {
            GadgetProperties gp = new GadgetProperties();
            string newShortcutname = gp.ShortcutForRunGadget;

            try
            {
                if (IsNewShortcutAppropriate(newShortcutname))
                {
                    SetShortcut(commandName, newShortcutname);
                    return;
                }
            }
            catch (Exception e)
            {
                ShowInOuputWindow(e.GetType().ToString() + ": " + e.Message);
            }
        }

        /// <summary>
        /// Rejects an empty name and GadgetProperties.DefaultRegKey, and compares Global:: plus the
        /// new name with the text GetPreviousShortcutKey builds for the run command. All three
        /// conditions must hold before SetShortcut is called.
        /// </summary>
        private bool IsNewShortcutAppropriate(string newShortcutname)
        {
            return !String.IsNullOrEmpty(newShortcutname) && newShortcutname != GadgetProperties.DefaultRegKey && GetPreviousShortcutKey(addInInstance.ProgID + '.' + RUN_GADGET_COMMAND_NAME) != GLOBAL_SHORTCUTKEY_PREFIX + newShortcutname;
        }

        /// <summary>
        /// Joins every binding of the named command into one string, each binding followed by a
        /// comma and a space. A command bound to Global::Ctrl+Shift+G yields "Global::Ctrl+Shift+G,
        /// ", and a command with no bindings yields an empty string.
        /// </summary>
        public string GetPreviousShortcutKey(string commandName)
        {
            string previousShortcutName = String.Empty;
            object[] ba = (object[])applicationObject.Commands.Item(commandName, 0).Bindings;

            foreach (object b in ba)
            {
                previousShortcutName += (string)b + ", ";
            }
            return previousShortcutName;
        }

        /// <summary>
        /// Sets a shortcut for a specified command
        /// </summary>
        /// <param name="commandName">The name of a command to bind</param>
        /// <param name="newShortcutName">The name of a shortcut to set</param>
        public void SetShortcut(string commandName,string newShortcutName)
        {
            try
            {
                Commands commands = applicationObject.Commands;
                Command command;

                string shortName = addInInstance.ProgID + '.' + commandName;
                    command = commands.Item(shortName, 1);
                    // Assigning a single string replaces all existing bindings of the command with
                    // this one global shortcut. Failures, such as a key name Visual Studio does
                    // not accept, end up in the catch below.
                    command.Bindings = GLOBAL_SHORTCUTKEY_PREFIX + newShortcutName;
            }
            catch (Exception e)
            {
                ShowInOuputWindow(e.Source + ": " + e.Message);
            }
        }

        private void OpenSidebarControlConsole()
        {
            AdditionalApplicationsWrappers.SidebarControlConsoleRunner controlConsoleRunner = new AdditionalApplicationsWrappers.SidebarControlConsoleRunner(applicationObject, true);
            string retVal = controlConsoleRunner.GetOutputAndRunApplication();
            ShowInOuputWindow(retVal);
        }

        /// <summary>
        /// SidebarSettingsRunner targets sidebar.exe under Program Files with the /cpl argument.
        /// With true it starts as a window program, so the call returns at once with a started or
        /// not-started message.
        /// </summary>
        private void OpenSidebarProperties()
        {
            AdditionalApplicationsWrappers.SidebarSettingsRunner ssr = new AdditionalApplicationsWrappers.SidebarSettingsRunner(applicationObject, true);
            string retVal = ssr.GetOutputAndRunApplication();
            ShowInOuputWindow(retVal);
        }

        /// <summary>
        /// The one-argument constructor makes CabarcRunner a console program. The call waits for
        /// CABARC.EXE to exit and returns its standard output. It throws when the configured
        /// archiver path does not name CABARC.EXE, and Exec catches that exception.
        /// </summary>
        private void CreateGadget()
        {
            AdditionalApplicationsWrappers.ApplicationRunner cabarcRunner = new AdditionalApplicationsWrappers.CabarcRunner(applicationObject);
            string retVal = cabarcRunner.GetOutputAndRunApplication();
            ShowInOuputWindow(retVal);
        }

        private void SignGadget()
        {
            AdditionalApplicationsWrappers.ApplicationRunner signtoolRunner = new AdditionalApplicationsWrappers.SigntoolRunner(applicationObject);
            string ret = signtoolRunner.GetOutputAndRunApplication();
            ShowInOuputWindow(ret);
        }

        private void RunGadget()
        {
            AdditionalApplicationsWrappers.ApplicationRunner gadgetStarter = new RunVistaGadget31.AdditionalApplicationsWrappers.GadgetRunner(applicationObject, true);
            string ret = gadgetStarter.GetOutputAndRunApplication();
            ShowInOuputWindow(ret);
        }

        /// <summary>
        /// Saves each open document whose Saved flag is false under its own FullName. It then
        /// writes one message per saved document, made of the header line followed by the caption
        /// of each of the document's windows.
        /// </summary>
        private void SaveAllChangedFiles()
        {
            string savedFilesMsg = "This windows have been saved: ";

            foreach (Document d in applicationObject.Documents)
            {
                if (d.Saved == false)
                {
                    d.Save(d.FullName);

                    string documentSavedMsg = savedFilesMsg + System.Environment.NewLine;
                    foreach (Window w in d.Windows)
                        documentSavedMsg += " " + w.Caption + System.Environment.NewLine;
                    ShowInOuputWindow(documentSavedMsg);
                }
            }
        }

        /// <summary>
        /// Writes to the Output window pane named after the add-in, creating that pane on first use
        /// so later messages reuse it. If several panes share the name, the last one found is used.
        /// </summary>
        private void ShowInOuputWindow(string message)
        {
            OutputWindow o = applicationObject.ToolWindows.OutputWindow;
            OutputWindowPane owp = null;

            foreach (OutputWindowPane f in o.OutputWindowPanes)
                if (f.Name == addInInstance.Name)
                {
                    owp = f;
                }
            if (owp == null)
            {
                owp = o.OutputWindowPanes.Add(addInInstance.Name);
            }
            owp.OutputString(message);
        }
    }
}
