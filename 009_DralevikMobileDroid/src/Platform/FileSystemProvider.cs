/*
 * Finds the app's private data directory on Android by asking the package manager for this
 * package's info and returning the data folder path it records.
 */
using System;
using Dralevik.Mobile.Interfaces.Platform;
using Android.App;
using Android.Content;
using AndroidX.Core.Content;
using Java.IO;
using Environment = Android.OS.Environment;
using Uri = Android.Net.Uri;

namespace Dralevik.Mobile.Droid.Platform
{
    public class FileSystemProvider : IFileSystemProvider
    {
        private Context _context => Application.Context;

        public string GetApplicationFolderPath()
        {
            var info = _context.PackageManager.GetPackageInfo(_context.PackageName, 0);
            return info.ApplicationInfo.DataDir;
        }
    }
}
