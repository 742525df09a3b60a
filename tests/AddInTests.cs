// The add-in's jobs, run through the Visual Studio stand-in (stubs/VisualStudio) as it joins the add-in,
// with the Windows programs' stand-ins (stubs/windows) installed by ../run.
using System;
using System.Diagnostics;
using Process = System.Diagnostics.Process;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.Win32;
using VisualStudio;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a Studio that loads the add-in, drives its commands and checks the registry
/// values, files and Output text left behind. Dispose stops that Studio and deletes the test's
/// temporary folder. The tests share one current-user registry key and the Sidebar gadgets folder,
/// so the assembly attribute turns off parallel runs.
/// </summary>
public class AddInTests : IDisposable
{
    /// <summary>
    /// Registry key holding the add-in's settings; Set writes here before Start so the add-in reads
    /// the values when it loads.
    /// </summary>
    const string Key = @"HKEY_CURRENT_USER\SOFTWARE\Microsoft\VisualStudio\10.0";
    /// <summary>
    /// Prefix of every command's full name, e.g. RunGadgetCommand is registered as
    /// RunVistaGadget31.Connect.RunGadgetCommand.
    /// </summary>
    const string ProgID = "RunVistaGadget31.Connect.";
    /// <summary>
    /// Status each routed command must report: both flags set together.
    /// </summary>
    const vsCommandStatus Ready = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
    /// <summary>
    /// Resolved four folders up from the test binaries, then into stubs/windows; the run tests
    /// point ArchivatorPath and SigntoolPath at the cabarc.exe and signtool.exe there.
    /// </summary>
    static readonly string Stubs = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/windows"));
    static readonly string Gadgets = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Microsoft\Windows Sidebar\Gadgets\";
    /// <summary>
    /// Expected captions, in order, on both the toolbar and the Gadget popup; the Sidebar
    /// properties command has no button here.
    /// </summary>
    static readonly string[] Buttons = { "Run gadget", "Open gadget properties window", "Open gadget output directory", "Open Vista Sidebar Control Console" };

    /// <summary>
    /// xUnit builds a new instance per test, so each test gets its own GUID-named folder that
    /// Dispose deletes.
    /// </summary>
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "My Gadget " + Guid.NewGuid().ToString("N"))).FullName;
    /// <summary>
    /// Last Studio started; a test that stops it itself clears this so Dispose does not stop it
    /// twice.
    /// </summary>
    Studio studio;

    /// <summary>
    /// Loads RunVistaGadget31.AddIn from the test binaries' folder, optionally with a project and
    /// "path=text" editor edits, and keeps the Studio for Dispose.
    /// </summary>
    Studio Start(string project = null, params string[] edits)
    {
        studio = new Studio(Path.Combine(AppContext.BaseDirectory, "RunVistaGadget31.AddIn"), project, edits);
        studio.Start();
        return studio;
    }

    public void Dispose()
    {
        // Null when the test stopped and cleared the Studio itself.
        studio?.Stop();
        Directory.Delete(dir, true);
    }

    /// <summary>
    /// Values are written as strings.
    /// </summary>
    static void Set(string name, string value) => Registry.SetValue(Key, name, value);

    /// <summary>
    /// Captions in bar order, so whole sequences can be compared.
    /// </summary>
    static string[] Captions(Controls controls) => controls.List.Cast<VisualStudio.Control>().Select(c => c.Caption).ToArray();

    /// <summary>
    /// Runs a tool without a shell and returns stdout then stderr; a non-zero exit fails the test
    /// with the command line and its output as message.
    /// </summary>
    static string Shell(string program, string arguments)
    {
        var p = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
        string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
        p.WaitForExit();
        Assert.True(p.ExitCode == 0, program + " " + arguments + ": " + output);
        return output;
    }

    /// <summary>A gadget project with files to pack, one not to pack, and gadget.html open and changed.</summary>
    Studio StartWithGadgetProject(string gadget)
    {
        Directory.CreateDirectory(dir + "/images");
        File.WriteAllText(dir + "/gadget.xml", "<gadget/>");
        File.WriteAllText(dir + "/gadget.html", "<html>old</html>");
        File.WriteAllText(dir + "/style.css", "body {}");
        File.WriteAllText(dir + "/images/icon.png", "png");
        // The one project file that must not be packed; the run test's expected list leaves it
        // out.
        File.WriteAllText(dir + "/Program.cs", "class P {}");
        // The cab lands under dir/out, inside the folder Dispose deletes.
        Set("GadgetOutputPath", dir + "/out/" + gadget);
        Set("ArchivatorPath", Stubs + @"\cabarc.exe");
        Set("AllowedExtensionsForGadget", "0");
        // The edit changes gadget.html only in the open editor, so the disk still reads old until
        // the add-in saves it.
        return Start(dir + "/MyGadget.csproj", dir + "/gadget.html=<html>new</html>");
    }

    /// <summary>Waits for the Sidebar, which the add-in starts without waiting, to install the gadget.</summary>
    static void WaitForInstall(string installed)
    {
        // Select is lazy, so each All call below rechecks File.Exists.
        var files = new[] { "gadget.html", "gadget.xml", "images/icon.png", "style.css" }.Select(f => Path.Combine(installed, f));
        // Polls every 100 ms up to 300 times, about 30 seconds; the assert then fails with the
        // folder path as message.
        for (int i = 0; i < 300 && !files.All(File.Exists); i++)
            System.Threading.Thread.Sleep(100);
        Assert.True(files.All(File.Exists), installed);
    }

    [Fact]
    public void LoadingAddsTheCommandsToolbarAndMenuAndUnloadingTakesThemAway()
    {
        var vs = Start();
        // Commands must be registered in exactly this order, each with the ProgID prefix.
        Assert.Equal(new[] { "RunGadgetCommand", "OpenGadgetPropertiesWindowCommand", "OpenGadgetOutputDirectoryCommand",
                "OpenVistaSidebarControlConsoleCommand", "OpenVistaSidebarPropertiesCommand" }.Select(c => ProgID + c),
            vs.Dte.Commands.List.Cast<VisualStudio.Command>().Select(c => c.Name));
        Assert.Equal(Buttons, Captions(vs.Dte.CommandBars["VistaGadgetDevelopmentToolbar"].Controls));
        var menus = Captions(vs.Dte.CommandBars["MenuBar"].Controls);
        // Gadget must sit directly after Tools; if Tools were missing, IndexOf gives -1 and index
        // 0 is checked.
        Assert.Equal("Gadget", menus[Array.IndexOf(menus, "Tools") + 1]);
        Assert.Equal(Buttons, Captions(vs.Dte.CommandBars["VistaGadgetDevelopmentCommandBarPopup"].Controls));

        // Stopping unloads the add-in, which must remove its toolbar and menu.
        vs.Stop();
        studio = null;
        Assert.DoesNotContain("VistaGadgetDevelopmentToolbar", vs.Dte.CommandBars.List.Cast<Bar>().Select(b => b.Name));
        Assert.DoesNotContain("Gadget", Captions(vs.Dte.CommandBars["MenuBar"].Controls));
    }

    [Fact]
    public void TheRoutedCommandsAreSupportedAndEnabledAndNoOthers()
    {
        var vs = Start();
        foreach (var command in new[] { "RunGadgetCommand", "OpenGadgetPropertiesWindowCommand", "OpenGadgetOutputDirectoryCommand", "OpenVistaSidebarControlConsoleCommand", "OpenVistaSidebarPropertiesCommand" })
            Assert.Equal(Ready, vs.Status(command));
        // A command the add-in does not route gets no flags at all.
        Assert.Equal(default(vsCommandStatus), vs.Status("SomeOtherCommand"));
    }

    [Fact]
    public void ThePropertiesWindowShowsAndSavesTheSettingsAndRunGadgetGetsTheNewShortcut()
    {
        Set("GadgetOutputPath", dir + "/My.gadget");
        Set("ArchivatorPath", @"/sdk\cabarc.exe");
        Set("IsBuildSignedGadget", "0");
        Set("ShortcutForRunGadget", "ctrl+shift+g");
        var vs = Start();
        vs.Run("OpenGadgetPropertiesWindowCommand");
        // The command leaves the settings form open; Find searches its whole control tree, and
        // Single fails on a missing or repeated name.
        var form = Application.OpenForms["GadgetSettings"];
        T Find<T>(string name) => (T)(object)form.Controls.Find(name, true).Single();
        Assert.Equal(dir + "/My.gadget", Find<TextBox>("txtOutputGadgetPath").Text);
        Assert.Equal(@"/sdk\cabarc.exe", Find<TextBox>("txtCabarcPath").Text);
        Assert.Equal("ctrl+shift+g", Find<TextBox>("txtShortcutForRunGadget").Text);

        // Signing was off in the registry, so its options panel starts disabled until the box is
        // checked.
        Assert.False(Find<Panel>("pnlSignedGadgetBuildOptions").Enabled);
        Find<CheckBox>("chkIsBuildSignedGadget").Checked = true;
        Assert.True(Find<Panel>("pnlSignedGadgetBuildOptions").Enabled);
        Find<TextBox>("txtCabarcPath").Text = @"/tools\cabarc.exe";
        Find<TextBox>("txtSigntoolPath").Text = @"/tools\signtool.exe";
        Find<TextBox>("txtPrivateKeyPassword").Text = "secret";
        Find<TextBox>("txtShortcutForRunGadget").Text = "ctrl+alt+g";
        // the add-in asks before it rewrites the shortcut: answer OK
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) => { foreach (var f in Application.OpenForms.Cast<Form>().ToList()) if (f != form) f.DialogResult = DialogResult.OK; };
        timer.Start();
        Find<Button>("btnSaveGadgetSettings").PerformClick();
        timer.Dispose();

        // Saving also closes the settings form.
        Assert.Empty(Application.OpenForms);
        Assert.Equal(@"/tools\cabarc.exe", Registry.GetValue(Key, "ArchivatorPath", null));
        Assert.Equal(@"/tools\signtool.exe", Registry.GetValue(Key, "SigntoolPath", null));
        Assert.Equal("1", Registry.GetValue(Key, "IsBuildSignedGadget", null));
        // The password is stored, but not as plain text; reading it back through GadgetProperties
        // gives the original.
        Assert.DoesNotContain("secret", (string)Registry.GetValue(Key, "PfxPassword", null));
        Assert.Equal("secret", new RunVistaGadget31.GadgetProperties().PfxPassword);
        Assert.Equal("ctrl+alt+g", Registry.GetValue(Key, "ShortcutForRunGadget", null));
        // The new shortcut is bound globally to RunGadgetCommand.
        Assert.Equal(new object[] { "Global::ctrl+alt+g" }, vs.Dte.Commands.Item(ProgID + "RunGadgetCommand", 0).Bindings);
    }

    [Fact]
    public void RunGadgetSavesThePackedFilesAndInstallsTheGadgetInPlaceOfTheEarlierOne()
    {
        // A GUID name keeps this gadget apart from others in the shared Gadgets folder.
        string gadget = "Test" + Guid.NewGuid().ToString("N") + ".gadget", installed = Path.Combine(Gadgets, gadget);
        Set("IsBuildSignedGadget", "0");
        // earlier.txt must be gone after the run, showing the old install was replaced rather than
        // merged.
        File.WriteAllText(Directory.CreateDirectory(installed).FullName + "/earlier.txt", "");
        var vs = StartWithGadgetProject(gadget);
        try
        {
            vs.Run("RunGadgetCommand");

            // The editor's text reached the disk, so the add-in saved open windows before packing.
            Assert.Equal("<html>new</html>", File.ReadAllText(dir + "/gadget.html"));
            Assert.Contains("This windows have been saved: " + Environment.NewLine + " gadget.html", vs.Output);
            // gcab -l prints one entry per line; the first space-separated word is the name,
            // sorted for comparison. Program.cs must be absent and the subfolder entry uses a
            // backslash.
            Assert.Equal(new[] { "gadget.html", "gadget.xml", @"images\icon.png", "style.css" },
                Shell("gcab", "-l \"" + dir + "/out/" + gadget + "\"").Split('\n').Where(l => l != "").Select(l => l.Split(' ')[0]).OrderBy(l => l));
            Assert.EndsWith("Application has been run sucessfully.", vs.Output);
            Assert.False(File.Exists(installed + "/earlier.txt"));
            WaitForInstall(installed);
        }
        finally
        {
            Directory.Delete(installed, true);
        }
    }

    [Fact]
    public void RunGadgetSignsTheGadgetWhenAsked()
    {
        string gadget = "Test" + Guid.NewGuid().ToString("N") + ".gadget";
        // Makes a self-signed certificate with CN GadgetAuthor, then a PFX protected by the
        // password set below.
        Shell("openssl", "req -x509 -newkey rsa:2048 -nodes -subj /CN=GadgetAuthor -days 2 -keyout \"" + dir + "/key.pem\" -out \"" + dir + "/cert.pem\"");
        Shell("openssl", "pkcs12 -export -inkey \"" + dir + "/key.pem\" -in \"" + dir + "/cert.pem\" -passout pass:secret -out \"" + dir + "/author.pfx\"");
        Set("IsBuildSignedGadget", "1");
        Set("SigntoolPath", Stubs + @"\signtool.exe");
        Set("PfxFilePath", dir + "/author.pfx");
        // Stored the same way the properties window stores it.
        new RunVistaGadget31.GadgetProperties().PfxPassword = "secret";
        var vs = StartWithGadgetProject(gadget);
        try
        {
            vs.Run("RunGadgetCommand");

            Assert.Contains("Successfully signed", vs.Output);
            // Pulls the embedded signature out of the cab; the certificate printed from it must
            // carry the GadgetAuthor subject.
            Shell("osslsigncode", "extract-signature -in \"" + dir + "/out/" + gadget + "\" -out \"" + dir + "/signature\"");
            Assert.Contains("GadgetAuthor", Shell("openssl", "pkcs7 -inform DER -print_certs -in \"" + dir + "/signature\""));
            WaitForInstall(Path.Combine(Gadgets, gadget));
        }
        finally
        {
            // Put back so a later test that does not set the flag builds unsigned.
            Set("IsBuildSignedGadget", "0");
            if (Directory.Exists(Path.Combine(Gadgets, gadget))) Directory.Delete(Path.Combine(Gadgets, gadget), true);
        }
    }

    [Fact]
    public void RunGadgetSaysWhatIsMissing()
    {
        // With no project loaded the command writes only this message.
        Start().Run("RunGadgetCommand");
        Assert.Equal("Load in IDE some project, please!", studio.Output);
        // The next start replaces the field, and Dispose stops that second Studio.
        studio.Stop();

        StartWithGadgetProject("Missing.gadget");
        // Changed after Start: the add-in reads ArchivatorPath when the command runs, so the
        // missing archiver is reported and no cab is written.
        Set("ArchivatorPath", "0");
        studio.Run("RunGadgetCommand");
        Assert.Contains("Could not find required application CABARC.EXE", studio.Output);
        Assert.False(File.Exists(dir + "/out/Missing.gadget"));
    }

    [Theory]
    [InlineData("OpenGadgetOutputDirectoryCommand")]
    [InlineData("OpenVistaSidebarControlConsoleCommand")]
    [InlineData("OpenVistaSidebarPropertiesCommand")]
    public void TheWindowsProgramsStart(string command)
    {
        // These commands need only an output path; with it set each returns true and reports
        // success.
        Set("GadgetOutputPath", dir + "/My.gadget");
        Assert.True(Start().Run(command));
        Assert.Equal("Application has been run sucessfully.", studio.Output);
    }
}
