/*
 * Shows a file-open, file-save or folder-picker dialog and stores the chosen path in SelectedPath.
 * When RemoteConnection.IsLocalHost is false it uses the custom frmOpenSaveDialog form and passes
 * it the allowed extensions as a plain list. Otherwise it uses the standard Windows Forms dialogs,
 * with a filter string built from the same dictionary. The constructor only stores its arguments,
 * so the caller must call ShowDialog and then read SelectedPath once it returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace BelriMex.Utilities
{
    public class SaveOpenFileDialog
    {
        /// <summary>
        /// Keys are extensions and values are their descriptions. Null or empty leaves the local
        /// filter at All Files and gives the custom form an empty type list.
        /// </summary>
        Dictionary<string, string> _allowedFileTypes;

        DialogType _dialogType;
        string _preSelectedPath;
        /// <summary>
        /// Assigned only when the user confirms, so after a cancel it keeps its previous value
        /// (null on a new object).
        /// </summary>
        public string SelectedPath { get; private set; }
        public void ShowDialog()
        {
            if (!RemoteConnection.IsLocalHost)
            {
                // The custom form receives bare extensions with a leading dot added; the
                // descriptions are not passed to it.
                List<string> _filetype = new List<string>();
                if (_allowedFileTypes != null && _allowedFileTypes.Count > 0)
                {
                    foreach (KeyValuePair<string, string> pairs in _allowedFileTypes)
                    {
                        _filetype.Add("." + pairs.Key);
                    }
                }
                frmOpenSaveDialog _dialog = new frmOpenSaveDialog();
                _dialog.FileType = _filetype;
                switch (_dialogType)
                {
                    case DialogType.OpenFile:
                        _dialog.m_SaveDialog = false;
                        break;
                    case DialogType.SaveFile:
                        _dialog.m_SaveDialog = true;
                        break;
                    // Folder mode leaves m_SaveDialog at its default of false and sets Browse,
                    // which the form treats as a folder picker.
                    case DialogType.OpenFolder:
                        _dialog.Browse = true;
                        break;
                }
                if (_dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    SelectedPath = _dialog.FileName;
                    return;
                }
            }
            else
            {
                string _filter = "All Files|*.*";
                if (_allowedFileTypes != null && _allowedFileTypes.Count > 0)
                {
                    _filter = "";
                    foreach (KeyValuePair<string, string> pairs in _allowedFileTypes)
                    {
                        // Each entry adds a description|pattern pair, adding a dot only when the
                        // key lacks one, so {"avi": "Video"} gives "Video|*.avi|". All Files is
                        // appended last, so it is always the final choice.
                        _filter += string.Format("{0}|*{1}|", pairs.Value, pairs.Key.StartsWith(".") ? pairs.Key : "." + pairs.Key);
                    }
                    _filter += "All Files|*.*";
                }
                switch (_dialogType)
                {
                    case DialogType.OpenFile:

                        var ofd = new OpenFileDialog();
                        ofd.CheckPathExists = true;
                        ofd.InitialDirectory = _preSelectedPath;
                        ofd.FileName = string.Empty;
                        ofd.Filter = _filter;
                        if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            SelectedPath = ofd.FileName;
                            return;
                        }
                        break;
                    case DialogType.SaveFile:
                        var sfd = new SaveFileDialog();
                        sfd.InitialDirectory = _preSelectedPath;
                        sfd.Filter = _filter;
                        sfd.Title = "Select destination";
                        if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            SelectedPath = sfd.FileName;
                            return;
                        }
                        break;
                    case DialogType.OpenFolder:
                        var fbd = new FolderBrowserDialog();
                        fbd.SelectedPath = _preSelectedPath;
                        if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            SelectedPath = fbd.SelectedPath;
                        }
                        break;
                }
            }
        }
        public SaveOpenFileDialog(DialogType dialogType, string preSelectedPath, Dictionary<string, string> allowedFileTypes)
        {
            _allowedFileTypes = allowedFileTypes;
            _preSelectedPath = preSelectedPath;
            _dialogType = dialogType;
        }
    }


}
