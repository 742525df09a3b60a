// Stand-in for Visual Studio 2010's object model (EnvDTE, EnvDTE80, CommandBars): NOT Visual Studio.
// It holds only the members that the add-in calls. Com hands each part out as whatever COM interface
// the add-in asks for; a call of an interface member runs the part's same-named method or property.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using EnvDTE;
using Microsoft.VisualStudio.CommandBars;

namespace VisualStudio
{
    public class Com : RealProxy, IRemotingTypeInfo
    {
        readonly object part;

        Com(object part) : base(typeof(MarshalByRefObject)) { this.part = part; }

        public static object Wrap(object o) => o is Part ? new Com(o).GetTransparentProxy() : o;

        public static object Unwrap(object o) =>
            o == Type.Missing ? null : o != null && RemotingServices.IsTransparentProxy(o) && RemotingServices.GetRealProxy(o) is Com com ? com.part : o;

        public string TypeName { get; set; }

        /// <summary>
        /// Every interface cast succeeds here, whereas a real COM object refuses an interface it
        /// does not implement with InvalidCastException; a missing member fails only when it is
        /// called, with NotImplementedException.
        /// </summary>
        public bool CanCastTo(Type type, object o) => type.IsInterface;

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            var args = call.Args.Select(Unwrap).ToArray();
            var method = part.GetType().GetMethods()
                .FirstOrDefault(m => m.Name == call.MethodName && m.GetParameters().Length == args.Length);
            if (method == null)
                return new ReturnMessage(new NotImplementedException(part.GetType().Name + "." + call.MethodName + " is not in the stand-in"), call);
            try
            {
                return new ReturnMessage(Wrap(method.Invoke(part, args)), args, args.Length, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException e)
            {
                return new ReturnMessage(e.InnerException, call);
            }
        }
    }

    /// <summary>A part of the object model; Com hands it out as a COM interface.</summary>
    public class Part { }

    public class Items : Part, IEnumerable
    {
        public readonly List<object> List = new List<object>();
        public int Count => List.Count;
        /// <summary>
        /// Only a 1-based number works as index: a name fails in Convert.ToInt32, while EnvDTE
        /// collections also take names.
        /// </summary>
        public object Item(object index) => List[Convert.ToInt32(index) - 1];
        public IEnumerator GetEnumerator() => List.Select(Com.Wrap).ToList().GetEnumerator();
    }

    public class Dte : Part
    {
        public Solution Solution { get; } = new Solution();
        public Items Documents { get; } = new Items();
        public ToolWindows ToolWindows { get; } = new ToolWindows();
        public Commands Commands { get; } = new Commands();
        public Bars CommandBars { get; } = new Bars();
    }

    public class Solution : Part { public Items Projects { get; } = new Items(); }

    public class Project : Part { public string FullName { get; set; } }

    public class AddIn : Part
    {
        public string ProgID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>A file open in the editor with text typed into it and not saved.</summary>
    public class Document : Part
    {
        public Document(string path, string text)
        {
            FullName = Path.GetFullPath(path);
            Text = text;
            Windows.List.Add(new Window { Caption = Path.GetFileName(path) });
        }
        public string FullName { get; }
        public string Text { get; }
        public bool Saved { get; set; }
        public Items Windows { get; } = new Items();

        /// <summary>
        /// An empty path makes File.WriteAllText throw, whereas Visual Studio then saves to the
        /// document's own file.
        /// </summary>
        public vsSaveStatus Save(string path)
        {
            File.WriteAllText(path, Text);
            Saved = true;
            return vsSaveStatus.vsSaveSucceeded;
        }
    }

    public class Window : Part { public string Caption { get; set; } }

    public class ToolWindows : Part { public OutputWindow OutputWindow { get; } = new OutputWindow(); }

    public class OutputWindow : Part { public Panes OutputWindowPanes { get; } = new Panes(); }

    public class Panes : Items
    {
        public Pane Add(string name)
        {
            var pane = new Pane { Name = name };
            List.Add(pane);
            return pane;
        }
    }

    public class Pane : Part
    {
        public string Name { get; set; }
        public readonly StringBuilder Text = new StringBuilder();

        public void OutputString(string text)
        {
            Text.Append(text);
            // Unlike Visual Studio's Output window, this also echoes the text to the console.
            Console.WriteLine("[" + Name + "] " + text);
        }
    }

    public class Commands : Items
    {
        public Command AddNamedCommand(object addIn, string name, string buttonText, string tooltip, bool msoButton,
            int bitmap, ref object[] contextGuids, int disabledFlags)
        {
            // A name already in use is added again, whereas Visual Studio throws; the context
            // GUIDs and disabled flags have no effect.
            var command = new Command { Name = ((AddIn)addIn).ProgID + "." + name, ButtonText = buttonText, Tooltip = tooltip, Bitmap = bitmap };
            List.Add(command);
            return command;
        }

        public Command Item(object index, int id) =>
            List.Cast<Command>().FirstOrDefault(c => c.Name == (string)index)
            ?? throw new ArgumentException("Value does not fall within the expected range.");
    }

    public class Command : Part
    {
        public string Name { get; set; }
        public string ButtonText { get; set; }
        public string Tooltip { get; set; }
        public int Bitmap { get; set; }

        object[] bindings = new object[0];
        public object Bindings
        {
            get { return bindings; }
            set { bindings = value as object[] ?? new[] { value }; }
        }

        public object AddControl(object owner, int position) =>
            ((Bar)owner).Controls.Insert(position, new Control { Caption = ButtonText });
    }

    public class Bars : Items
    {
        public Bars()
        {
            // Only these three bars and nine menus exist; Visual Studio has many more.
            var menuBar = Add("MenuBar", null, true, false);
            foreach (var menu in "File Edit View Project Build Debug Tools Window Help".Split(' '))
            {
                var popup = menuBar.Controls.Add(MsoControlType.msoControlPopup, null, null, null, false);
                popup.Caption = popup.CommandBar.Name = menu;
            }
            Add("Standard", null, false, false);
            Add("Code Window", null, false, false);
        }

        /// <summary>A bar by name: a toolbar, or the menu of a popup on one.</summary>
        public Bar this[object name] =>
            List.Cast<Bar>().SelectMany(b => new[] { b }.Concat(b.Controls.List.Cast<Control>().Select(c => c.CommandBar)))
                .FirstOrDefault(b => b?.Name == (string)name)
            ?? throw new ArgumentException("Value does not fall within the expected range.");

        public Bar Add(object name, object position, object menuBar, object temporary)
        {
            var bar = new Bar(name as string, this);
            List.Add(bar);
            return bar;
        }
    }

    public class Bar : Part
    {
        readonly Items owner;

        public Bar(string name, Items owner, Control parent = null)
        {
            Name = name;
            this.owner = owner;
            Parent = parent;
            Controls = new Controls();
        }
        public string Name { get; set; }
        public Controls Controls { get; }
        public object Parent { get; }
        public bool Visible { get; set; }
        public void Delete() => owner.List.Remove(this);
    }

    public class Controls : Items
    {
        public Control Add(object type, object id, object parameter, object before, object temporary)
        {
            var control = new Control();
            if (type is MsoControlType t && t == MsoControlType.msoControlPopup)
                control.CommandBar = new Bar(null, null, control);
            return Insert(before is int position ? position : Count + 1, control);
        }

        public Control Insert(int position, Control control)
        {
            control.Owner = this;
            List.Insert(Math.Max(1, Math.Min(position, Count + 1)) - 1, control);
            return control;
        }
    }

    /// <summary>A button, or a popup (a menu) when it has a CommandBar.</summary>
    public class Control : Part
    {
        public Controls Owner;
        public string Caption { get; set; }
        public int Index => Owner.List.IndexOf(this) + 1;
        public bool Visible { get; set; }
        public MsoButtonStyle Style { get; set; }
        public Bar CommandBar { get; set; }
        public Controls Controls => CommandBar.Controls;
        public void Delete(object temporary) => Owner.List.Remove(this);
    }
}
