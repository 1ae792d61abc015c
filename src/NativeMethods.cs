using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace mm
{
    /// <summary>
    /// The Windows calls of the program. Windows is not here: the INI-file members read and write
    /// the file in managed code, the window and printer members answer as a Windows without that
    /// feature would.
    /// </summary>
    internal static class NativeMethods
    {
        public const int WM_MOUSEMOVE = 0x200;
        public const int WM_LBUTTONDOWN = 0x201;
        public const int WM_LBUTTONDBLCLK = 0x203;
        public const int LB_GETITEMRECT = 0x198;
        public const int LB_ITEMFROMPOINT = 0x1A9;
        public const int EM_FORMATRANGE = 0x400 + 57;

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT { public int left, top, right, bottom; }

        [StructLayout(LayoutKind.Sequential)]
        public struct CHARRANGE { public int cpMin, cpMax; }

        [StructLayout(LayoutKind.Sequential)]
        public struct FORMATRANGE { public IntPtr hdc, hdcTarget; public RECT rc, rcPage; public CHARRANGE chrg; }

        [StructLayout(LayoutKind.Sequential)]
        public struct STRUCT_COMBOBOXINFO { public int cbSize; public RECT rcItem, rcButton; public int stateButton; public IntPtr hwndCombo, hwndEdit, hwndList; }

        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPLACEMENT { public int length, flags, showCmd; public Point ptMinPosition, ptMaxPosition; public Rectangle rcNormalPosition; }

        #region INI files

        // As in Windows: section and key names are case-insensitive, values are trimmed and lose
        // enclosing quotes, a file with the UTF-16 byte order mark stays UTF-16, others are ANSI.

        /// <summary>Copies the value (or, for a null key, the section's keys, each ending in NUL) into buffer; returns the characters copied.</summary>
        public static int GetPrivateProfileString(string section, string key, string def, char[] buffer, uint size, string file)
        {
            Encoding enc;
            List<string> lines = ReadIni(file, out enc);
            int start, end;
            bool found = FindSection(lines, section, out start, out end);
            if (key == null)
            {
                var keys = new StringBuilder();
                for (int i = start; found && i < end; i++)
                    if (lines[i].Trim().Length > 0) keys.Append(KeyOf(lines[i])).Append('\0');
                if (size < 2) return 0;
                bool cut = keys.Length + 1 > size;
                if (cut) keys.Length = (int)size - 2;
                keys.Append(cut ? "\0\0" : "\0");
                keys.CopyTo(0, buffer, 0, keys.Length);
                return cut ? (int)size - 2 : keys.Length - 1;
            }
            int j = found ? FindKey(lines, start, end, key) : -1;
            string value = j >= 0 ? ValueOf(lines[j]) : (def ?? "").TrimEnd(' ');
            if (size == 0) return 0;
            int n = Math.Min(value.Length, (int)size - 1);
            value.CopyTo(0, buffer, 0, n);
            buffer[n] = '\0';
            return n;
        }

        /// <summary>Sets key=value in section; a null value deletes the key, a null key the whole section.</summary>
        public static bool WritePrivateProfileString(string section, string key, string value, string file)
        {
            Encoding enc;
            List<string> lines = ReadIni(file, out enc);
            int start, end;
            bool found = FindSection(lines, section, out start, out end);
            int j = found && key != null ? FindKey(lines, start, end, key) : -1;
            if (key == null)
            {
                if (!found) return true;
                lines.RemoveRange(start - 1, end - start + 1);
            }
            else if (value == null)
            {
                if (j < 0) return true;
                lines.RemoveAt(j);
            }
            else if (j >= 0) lines[j] = KeyOf(lines[j]) + "=" + value;
            else if (found)
            {
                while (end > start && lines[end - 1].Trim().Length == 0) end--;
                lines.Insert(end, key + "=" + value);
            }
            else
            {
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + value);
            }
            try
            {
                var text = new StringBuilder();
                foreach (string line in lines) text.Append(line).Append("\r\n");
                var data = new List<byte>(enc == Encoding.Unicode ? enc.GetPreamble() : new byte[0]);
                data.AddRange(enc.GetBytes(text.ToString()));
                File.WriteAllBytes(file, data.ToArray());
                return true;
            }
            catch (IOException) { return false; }
            catch (UnauthorizedAccessException) { return false; }
        }

        private static List<string> ReadIni(string file, out Encoding enc)
        {
            enc = Encoding.Default;
            var lines = new List<string>();
            if (!File.Exists(file)) return lines;
            byte[] data = File.ReadAllBytes(file);
            if (data.Length >= 2 && data[0] == 0xFF && data[1] == 0xFE) enc = Encoding.Unicode;
            using (var reader = new StreamReader(new MemoryStream(data), enc, true))
                for (string line; (line = reader.ReadLine()) != null; ) lines.Add(line);
            return lines;
        }

        // start is the line after the section's header, end the next header or the end of the file.
        private static bool FindSection(List<string> lines, string section, out int start, out int end)
        {
            start = end = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (!line.StartsWith("[")) continue;
                if (start >= 0) { end = i; return true; }
                int k = line.IndexOf(']');
                string name = (k < 0 ? line.Substring(1) : line.Substring(1, k - 1)).Trim();
                if (string.Equals(name, section, StringComparison.OrdinalIgnoreCase)) start = i + 1;
            }
            end = lines.Count;
            return start >= 0;
        }

        private static int FindKey(List<string> lines, int start, int end, string key)
        {
            for (int i = start; i < end; i++)
                if (lines[i].Trim().Length > 0 && string.Equals(KeyOf(lines[i]), key.Trim(), StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }

        private static string KeyOf(string line)
        {
            int i = line.IndexOf('=');
            return (i < 0 ? line : line.Substring(0, i)).Trim();
        }

        private static string ValueOf(string line)
        {
            int i = line.IndexOf('=');
            string value = i < 0 ? "" : line.Substring(i + 1).Trim();
            if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                value = value.Substring(1, value.Length - 2);
            return value;
        }

        #endregion

        #region Windows and printers

        // No native windows here: messages reach no window procedure, so they answer 0.
        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam) { return IntPtr.Zero; }

        // No system menu to reach: none is returned.
        public static IntPtr GetSystemMenu(IntPtr hWnd, bool revert) { return IntPtr.Zero; }

        // No such menu item: -1 as Windows answers for a missing item.
        public static int EnableMenuItem(IntPtr hMenu, uint id, int flags) { return -1; }

        // No native combo box parts: fails and gives no list window.
        public static bool GetComboBoxInfo(IntPtr hWnd, out STRUCT_COMBOBOXINFO info)
        {
            info = new STRUCT_COMBOBOXINFO();
            return false;
        }

        // No native repaint of a region: fails.
        public static bool InvalidateRect(IntPtr hWnd, IntPtr rect, bool erase) { return false; }

        // No native reparenting: fails with no previous parent.
        public static IntPtr SetParent(IntPtr child, IntPtr newParent) { return IntPtr.Zero; }

        // Another window's placement and rectangle can't be read: fails.
        public static bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT placement) { return false; }

        public static bool GetWindowRect(IntPtr hWnd, out RECT rect)
        {
            rect = new RECT();
            return false;
        }

        // No movable global memory: locking fails, and freeing fails by returning the handle.
        public static IntPtr GlobalLock(IntPtr hMem) { return IntPtr.Zero; }

        public static bool GlobalUnlock(IntPtr hMem) { return false; }

        public static IntPtr GlobalFree(IntPtr hMem) { return hMem; }

        // No printer drivers: fails with a negative value.
        public static int DocumentPropertiesW(IntPtr hWnd, IntPtr hPrinter, string deviceName, IntPtr devModeOutput, IntPtr devModeInput, int mode) { return -1; }

        #endregion
    }
}
