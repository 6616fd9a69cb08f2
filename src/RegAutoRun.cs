/*
 * Turns start-at-logon on or off for the current user through a value named AppName under the Run
 * registry key. That value holds the quoted executable path followed by Args. Reading State
 * reports whether the stored value matches exactly, writing State adds or removes it, and both
 * swallow every exception.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace PhotoCopyTool
{
    class RegAutoRun
    {
        private static readonly string runKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

        public static string AppName { get; set; } = "PhotoCopyTool";
        public static string AppFile { get; set; } = Process.GetCurrentProcess().MainModule.FileName;
        public static string Args { get; set; } = "-auto";

        /// <summary>
        /// Static initializers run in textual order, so AppFile and Args are already set here.
        /// KeyValue is fixed at that point and does not follow later changes to them.
        /// </summary>
        private static string KeyValue { get; set; } = $"\"{AppFile}\" {Args}";

        public static bool State
        {
            get
            {
                return Get();
            }
            set
            {
                Set(value);
            }
        }

        /// <summary>
        /// 获取键值
        /// </summary>
        /// <returns></returns>
        private static bool Get()
        {
            try
            {
                using (var reg = Registry.CurrentUser.OpenSubKey(runKey, true))
                {
                    // A value stored with a different path or different arguments reads as off.
                    return (string)reg.GetValue(AppName) == KeyValue;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 设置键值
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        private static void Set(bool flag)
        {
            try
            {
                using (var reg = Registry.CurrentUser.OpenSubKey(runKey, true))
                {
                    if (flag)
                    {
                        reg.SetValue(AppName, KeyValue);
                    }
                    else
                    {
                        // DeleteValue throws when the value is absent, and the empty catch below
                        // turns that into a no-op.
                        reg.DeleteValue(AppName);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
