/*
 * Settings form that copies values between its controls and GadgetProperties, which reads and
 * writes the registry. Loading fills each text box only when a stored value is non-empty and
 * otherwise leaves the designer text. Saving writes every field back, asks before replacing an
 * existing run shortcut, and writes the signing fields only when the signed-build flag has just
 * been saved as on. The browse buttons open a path picker and copy its result into the matching
 * box unless the result is empty.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace RunVistaGadget31
{
    public partial class GadgetSettings : Form
    {
        /// <summary>
        /// Created lazily by LoadSettings or SaveSettings, whichever runs first. Since the form's
        /// Load handler calls LoadSettings, it normally exists before Save is clicked.
        /// </summary>
        GadgetProperties GadgetProp;

        public GadgetSettings()
        {
            InitializeComponent();
        }

        private void btnCancelSaveGadgetSettings_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnSaveGadgetSettings_Click(object sender, EventArgs e)
        {
            // Settings are written before the form closes; Cancel closes without writing anything.
            SaveSettings();
            Close();
        }

        private void SaveSettings()
        {
            if (GadgetProp == null)
            {
                GadgetProp = new GadgetProperties();
            }

            SaveShortcutForRunGadget();
            SaveGadgetOutputPath();
            SaveArchivatorPath();
            // The flag is saved before it is tested below, so the check reflects the checkbox and
            // not the earlier registry state.
            SaveIsBuildSignedGadget();
            SaveAllowedFileExtensions();

            // With signing off, the signtool path, .pfx path and password keep their previously
            // stored values.
            if (GadgetProp.IsBuildSignedGadget)
            {
                SaveSigntoolPath();
                SavePfxFilePath();
                SavePfxPassword();
            }
        }

        private void SaveShortcutForRunGadget()
        {
            string enterredKey = txtShortcutForRunGadget.Text;
            // The getter returns the default ctrl+r, ctrl+r when none is stored, so it is never
            // empty here. The new text is written only if it differs and the user presses OK; an
            // unchanged shortcut is not rewritten.
            if (!string.IsNullOrEmpty(GadgetProp.ShortcutForRunGadget) &&
                GadgetProp.ShortcutForRunGadget != enterredKey)
            {
                Form dialogForm = CreateDialogForm(string.Format("You are alredy have shortcut:'{0}' that is associated with this command. Do you want to rewrite it?", GadgetProp.ShortcutForRunGadget));
                if (dialogForm.ShowDialog() == DialogResult.OK)
                {
                    GadgetProp.ShortcutForRunGadget = txtShortcutForRunGadget.Text;
                }
                dialogForm.Close();
            }
        }

        private void SaveIsBuildSignedGadget()
        {
            GadgetProp.IsBuildSignedGadget = chkIsBuildSignedGadget.Checked;
        }

        private void SaveGadgetOutputPath()
        {
            // An empty box is stored as the "0" marker and so reads back as empty.
            GadgetProp.GadgetOutputPath = txtOutputGadgetPath.Text;
        }

        private void SaveArchivatorPath()
        {
            GadgetProp.ArchivatorPath = txtCabarcPath.Text;
        }

        private void SaveSigntoolPath()
        {
            GadgetProp.SigntoolPath = txtSigntoolPath.Text;
        }

        private void SavePfxFilePath()
        {
            GadgetProp.PfxFilePath = txtPfxFilePath.Text;
        }

        private void SavePfxPassword()
        {
            // The setter encrypts non-empty text for the current Windows user before it is stored.
            GadgetProp.PfxPassword = txtPrivateKeyPassword.Text;
        }

        private void SaveAllowedFileExtensions()
        {
            GadgetProp.AllowedExtensionsForGadget = txtAllowedFileExtension.Text;
        }

        private void LoadGadgetSettings(object sender, EventArgs e)
        {
            LoadSettings();
        }

        private void LoadSettings()
        {
            if (GadgetProp == null)
            {
                GadgetProp = new GadgetProperties();
            }

            LoadShortcutRunGadget();
            LoadGadgetOutputPath();
            LoadArchivatorPath();
            LoadIsBuildSignedGadget();
            LoadSigntoolPath();
            LoadPfxFilePath();
            LoadPfxPassword();
            LoadAllowedFileExtensions();
        }

        private void LoadShortcutRunGadget()
        {
            if (!string.IsNullOrEmpty(GadgetProp.ShortcutForRunGadget))
            {
                txtShortcutForRunGadget.Text = GadgetProp.ShortcutForRunGadget;
            }
        }

        private void LoadIsBuildSignedGadget()
        {
            // Setting the checkbox raises CheckedChanged when the value changes, which syncs the
            // signing panel's Enabled state; the designer starts that panel disabled.
            chkIsBuildSignedGadget.Checked = GadgetProp.IsBuildSignedGadget;
        }

        private void LoadGadgetOutputPath()
        {
            if (!string.IsNullOrEmpty(GadgetProp.GadgetOutputPath))
            {
                txtOutputGadgetPath.Text = GadgetProp.GadgetOutputPath;
            }
        }

        private void LoadArchivatorPath()
        {
            if (!string.IsNullOrEmpty(GadgetProp.ArchivatorPath))
            {
                txtCabarcPath.Text = GadgetProp.ArchivatorPath;
            }
        }

        private void LoadSigntoolPath()
        {
            if (!string.IsNullOrEmpty(GadgetProp.SigntoolPath))
            {
                txtSigntoolPath.Text = GadgetProp.SigntoolPath;
            }
        }

        private void LoadPfxFilePath()
        {
            if (!string.IsNullOrEmpty(GadgetProp.PfxFilePath))
            {
                txtPfxFilePath.Text = GadgetProp.PfxFilePath;
            }
        }

        private void LoadPfxPassword()
        {
            if (!string.IsNullOrEmpty(GadgetProp.PfxPassword))
            {
                // The getter returns the decrypted password, or the raw stored text if it cannot
                // be decrypted, so the box shows plain text behind its mask character.
                txtPrivateKeyPassword.Text = GadgetProp.PfxPassword;
            }
        }

        private void LoadAllowedFileExtensions()
        {
            if (!string.IsNullOrEmpty(GadgetProp.AllowedExtensionsForGadget))
            {
                // Because the getter has a default extension list, this box is filled even when
                // nothing was stored.
                txtAllowedFileExtension.Text = GadgetProp.AllowedExtensionsForGadget;
            }
        }

        private void chkIsBuildSignedGadget_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the signing fields editable only while signing is requested; their contents
            // stay as they are.
            pnlSignedGadgetBuildOptions.Enabled = chkIsBuildSignedGadget.Checked;
        }

        private void btnDefineOuputGadgetPath_Click(object sender, EventArgs e)
        {
            // The current box text is passed in, and SetValueToTextBox ignores an empty result, so
            // an empty pick leaves the box unchanged.
            FilePathDeterminer pathDeterminer = new FilePathDeterminer(
                "Define Vista Gadget Path",
                "newgadget.gadget",
                txtOutputGadgetPath.Text,
                FilePathDeterminer.FileOpenDialogType.FolderBrowserDialog);
            string foundPath = pathDeterminer.GetFilePath();
            SetValueToTextBox(txtOutputGadgetPath, foundPath);
        }

        private void btnDefineCabarcPath_Click(object sender, EventArgs e)
        {
            FilePathDeterminer pathDeterminer = new FilePathDeterminer(
                "Define Archivator Path", 
                "cabarc.exe", 
                txtCabarcPath.Text, 
                FilePathDeterminer.FileOpenDialogType.OpenFileDialog);
            string foundPath = pathDeterminer.GetFilePath();
            SetValueToTextBox(txtCabarcPath, foundPath);
        }

        private void btnDefineSigntoolPath_Click(object sender, EventArgs e)
        {
            FilePathDeterminer pathDeterminer = new FilePathDeterminer(
                "Define signtool.exe Path",
                "signtool.exe",
                txtSigntoolPath.Text,
                FilePathDeterminer.FileOpenDialogType.OpenFileDialog);
            string foundPath = pathDeterminer.GetFilePath();
            SetValueToTextBox(txtSigntoolPath, foundPath);
        }

        private void btnDefinePfxFilePath_Click(object sender, EventArgs e)
        {
            FilePathDeterminer pathDeterminer = new FilePathDeterminer(
                "Define .pfx Path",
                "*.pfx",
                txtPfxFilePath.Text,
                FilePathDeterminer.FileOpenDialogType.OpenFileDialog);
            string foundPath = pathDeterminer.GetFilePath();
            SetValueToTextBox(txtPfxFilePath, foundPath);
        }

        /// <summary>
        /// Null or empty values are skipped, so a picker that returns nothing never clears a field.
        /// </summary>
        private void SetValueToTextBox(TextBox ctrl, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                ctrl.Text = value;
            }
        }

        /// <summary>
        /// Builds, but does not show, a modal OK/Cancel prompt; the caller reads the DialogResult
        /// from ShowDialog.
        /// </summary>
        private Form CreateDialogForm(string message)
        {
            Form prompt = new Form();
            Button ok = new Button();
            Button cancel = new Button();
            Label textLabel = new Label();

            // Create dialog from code.
            textLabel.Text = message;
            textLabel.Location = new System.Drawing.Point(10, 10);
            // The label spans the default client width minus 10 pixels on each side, and the
            // message also becomes the window title.
            textLabel.Width = prompt.ClientSize.Width - 20;
            textLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            textLabel.Height = 100;

            ok.Text = "OK";
            ok.Location = new System.Drawing.Point(100, 170);
            cancel.Text = "Cancel";
            cancel.Location = new System.Drawing.Point(ok.Right + 20, ok.Top);

            prompt.Text = message;
            prompt.HelpButton = true;
            prompt.FormBorderStyle = FormBorderStyle.FixedDialog;
            // The Accept and Cancel buttons map Enter to OK and Esc to Cancel, and their
            // DialogResult values end ShowDialog with that result.
            prompt.AcceptButton = ok;
            ok.DialogResult = DialogResult.OK;
            prompt.CancelButton = cancel;
            cancel.DialogResult = DialogResult.Cancel;
            prompt.StartPosition = FormStartPosition.CenterScreen;

            prompt.Controls.Add(textLabel);
            prompt.Controls.Add(ok);
            prompt.Controls.Add(cancel);

            return prompt;
        }
    }
}
