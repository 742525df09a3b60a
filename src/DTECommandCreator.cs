/*
 * Returns an add-in's named Visual Studio command, creating it only when lookup by its full add-in
 * name fails.
 */
using EnvDTE;
using EnvDTE80;

namespace RunVistaGadget31
{
    class DTECommandCreator
    {
        static object[] ContextGUIDS = new object[] { };
        static int CommandIndex = 0;

        DTE2 ApplicationObject;
        AddIn AddInInstance;

        public DTECommandCreator(DTE2 applicationObject, AddIn addInInstance)
        {
            ApplicationObject = applicationObject;
            AddInInstance = addInInstance;
        }

        public Command CreateDTECommand(string commandName, string buttonText, string tooltip, int bitmapNumber)
        {
            Command command = null;
            try
            {
                // Commands.Item throws when no such command exists, and the empty catch turns that
                // into the null that leads to creation.
                command = ApplicationObject.Commands.Item(AddInInstance.ProgID + "." + commandName, CommandIndex);
            }
            catch
            {
            }

            if (command == null)
            {
                // New commands are marked supported and enabled, with no context GUIDs. The static
                // CommandIndex counts creations across all instances and is reused as the lookup
                // index.
                command = ApplicationObject.Commands.AddNamedCommand(AddInInstance, commandName, buttonText, tooltip, true, bitmapNumber, ref ContextGUIDS, (int)(vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled));
                CommandIndex ++;
            }
            return command;
        }
    }
}
