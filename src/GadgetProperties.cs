/*
 * Stores the add-in's settings as string values under the current user's registry key for this
 * Visual Studio version, reading and writing on every property access with no caching. A stored
 * "0" doubles as the marker for no value: empty input is written as "0", and "0" reads back as
 * empty, so two settings fall back to built-in defaults. The key must already exist, since it is
 * only opened, never created.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace RunVistaGadget31
{
    public class GadgetProperties
    {
        private const string ADDIN_REGISTRYKEY = @"SOFTWARE\Microsoft\VisualStudio\10.0";
        /// <summary>
        /// Sentinel for an unset value. A real setting equal to "0" therefore reads back as empty.
        /// </summary>
        public static string DefaultRegKey = "0";

        #region Public members
        public string GadgetOutputPath
        {
            get
            {
                return GetRegistryKey("GadgetOutputPath");
            }
            set
            {
                SetRegistryKey(value, "GadgetOutputPath");
            }
        }

        public string ArchivatorPath
        {
            get
            {
                return GetRegistryKey("ArchivatorPath");
            }
            set
            {
                SetRegistryKey(value, "ArchivatorPath");
            }
        }

        public string SigntoolPath
        {
            get
            {
                return GetRegistryKey("SigntoolPath");
            }
            set
            {
                SetRegistryKey(value, "SigntoolPath");
            }
        }

        public string PfxFilePath
        {
            get
            {
                return GetRegistryKey("PfxFilePath");
            }
            set
            {
                SetRegistryKey(value, "PfxFilePath");
            }
        }

        public string PfxPassword
        {
            get
            {
                // kept encrypted for the current user; a password saved before in plain text is read as it is
                string regKey = GetRegistryKey("PfxPassword");
                try
                {
                    // Reverses the setter: Base64 decode, then DPAPI decrypt for the current user,
                    // then UTF-8. Text that is not Base64, or that this user cannot decrypt, falls
                    // to the catches below.
                    return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(regKey), null, DataProtectionScope.CurrentUser));
                }
                catch (FormatException)
                {
                    return regKey;
                }
                catch (CryptographicException)
                {
                    return regKey;
                }
            }
            set
            {
                // Empty input is not encrypted, so it is stored as the "0" marker and reads back
                // as empty.
                if (!string.IsNullOrEmpty(value))
                    value = Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser));
                SetRegistryKey(value, "PfxPassword");
            }
        }

        public string AllowedExtensionsForGadget
        {
            get
            {
                string regKey = GetRegistryKey("AllowedExtensionsForGadget");
                if (string.IsNullOrEmpty(regKey))
                {
                    // Default list used when nothing is stored; it is not written back to the
                    // registry.
                    regKey = "*.html;*.js;*.vbs;*.xml;*.jpg;*.png;*.css;*.gif";
                }
                return regKey;
            }
            set
            {
                SetRegistryKey(value, "AllowedExtensionsForGadget");
            }
        }

        public string ShortcutForRunGadget
        {
            get
            {
                string regKey = GetRegistryKey("ShortcutForRunGadget");
                if (string.IsNullOrEmpty(regKey))
                {
                    // Default shortcut, likewise returned only on read when no value is stored.
                    regKey = "ctrl+r, ctrl+r";
                }
                return regKey;
            }
            set
            {
                SetRegistryKey(value, "ShortcutForRunGadget");
            }
        }

        public bool IsBuildSignedGadget
        {
            get
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(ADDIN_REGISTRYKEY, false);
                // Reads the flag directly instead of through GetRegistryKey. Only a stored value
                // other than "0" counts as true, and the setter writes "1" or "0".
                string regKeyStr = (string)key.GetValue("IsBuildSignedGadget", DefaultRegKey);
                if (regKeyStr == DefaultRegKey)
                    regKeyStr = string.Empty;
                return !string.IsNullOrEmpty(regKeyStr);
            }
            set
            {
                string valueStr;
                RegistryKey key = Registry.CurrentUser.OpenSubKey(ADDIN_REGISTRYKEY, true);
                if (value)
                    valueStr = "1";
                else
                    valueStr = "0";
                key.SetValue("IsBuildSignedGadget", valueStr, RegistryValueKind.String);
            }
        }
        #endregion

        #region Private utilits
        private string GetRegistryKey(string regKey)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(ADDIN_REGISTRYKEY, false);
            // A missing value yields DefaultRegKey, so a missing value and a stored "0" both map
            // to empty.
            string regKeyStr = (string)key.GetValue(regKey, DefaultRegKey);

            if (regKeyStr == DefaultRegKey)
                return string.Empty;
            else
                return regKeyStr;
        }

        private void SetRegistryKey(string value, string regKey)
        {
            string valueStr;
            RegistryKey key = Registry.CurrentUser.OpenSubKey(ADDIN_REGISTRYKEY, true);
            // Null or empty is saved as "0" instead, which GetRegistryKey turns back into empty.
            if (!string.IsNullOrEmpty(value))
                valueStr = value;
            else
                valueStr = DefaultRegKey;

            key.SetValue(regKey, valueStr, RegistryValueKind.String);
        }
        #endregion
    }
}
