/*
 * Asks the user where a program lives, either by picking a folder or by picking the file itself,
 * and returns the full path, or an empty string when the dialog is cancelled. In folder mode a
 * file name is appended: the name from the previous path when one is given, otherwise the default
 * name.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace RunVistaGadget31
{
    class FilePathDeterminer
    {
        public enum FileOpenDialogType {FolderBrowserDialog, OpenFileDialog}

        /// <summary>
        /// FolderDialogDescription is used both as the folder dialog's description and as the file
        /// dialog's title.
        /// </summary>
        string FolderDialogDescription;
        string FileName;
        string PreviousFilePath;
        FileOpenDialogType FODT;

        public FilePathDeterminer(string folderDialogDescription, string defaultFileName,
            string prevFilePath, FileOpenDialogType fodt)
        {
            FolderDialogDescription = folderDialogDescription;
            FileName = defaultFileName;
            PreviousFilePath = prevFilePath;
            FODT = fodt;
        }

        public string GetFilePath()
        {
            string selectedPath = GetSelectedPath();

            if (!String.IsNullOrEmpty(selectedPath))
            {
                string prevFileName = TryGetPreviousFileName();
                if(!String.IsNullOrEmpty(prevFileName))
                    FileName = prevFileName;

                // If selected and opening file, then don't append to path original app name

                if (FODT == FileOpenDialogType.FolderBrowserDialog)
                {
                    // in case disk root selected, don't add one more directory separator:
                    if (Path.GetPathRoot(selectedPath) != selectedPath)
                        selectedPath += Path.DirectorySeparatorChar;

                    // Example: folder C:\Tools with previous path D:\old\CABARC.EXE gives
                    // C:\Tools\CABARC.EXE. Choosing the root C:\ gives C:\CABARC.EXE, because
                    // GetPathRoot returns the selection itself and no second separator is added.
                    selectedPath += FileName;
                }
            }
            return selectedPath;
        }

        private string TryGetPreviousFileName()
        {
            string result = String.Empty;

            // get previous name of original app, if any, for correct combining suggested path location with app name
            if (!String.IsNullOrEmpty(PreviousFilePath))
                result = Path.GetFileName(PreviousFilePath);

            return result;
        }

        private string GetSelectedPath()
        {
            string selectedPath = String.Empty;

            bool confirmed = false;

            // select folder if it needs, else - select file
            if (FODT == FileOpenDialogType.FolderBrowserDialog)
            {
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                fbd.ShowNewFolderButton = true;
                fbd.Description = FolderDialogDescription;
                confirmed = (fbd.ShowDialog() == DialogResult.OK);
                selectedPath = fbd.SelectedPath;
            }
            else if (FODT == FileOpenDialogType.OpenFileDialog)
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Title = FolderDialogDescription;
                // Two filter entries: one that matches only the default file name, labelled with
                // that name in brackets, and one for all files.
                ofd.Filter = FileName + "(" + FileName + ")|" + FileName + "|All files (*.*)|*.*";
                confirmed = (ofd.ShowDialog() == DialogResult.OK);
                selectedPath = ofd.FileName;
            }

            // A cancelled dialog yields an empty string even if the dialog still holds a path, and
            // GetFilePath treats that as no choice.
            return confirmed ? selectedPath : String.Empty;
        }
    }
}
