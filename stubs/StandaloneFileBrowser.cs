// Stand-in for the standalone file browser (SFB): its native dialog is a console prompt that reads one path.
using System;
using System.Linq;

namespace SFB
{
    public struct ExtensionFilter
    {
        public string name;
        public string[] extensions;
        public ExtensionFilter(string name, params string[] extensions) { this.name = name; this.extensions = extensions; }
    }

    public static class StandaloneFileBrowser
    {
        /// <summary>
        /// Ignores directory and multiselect, which SFB passes to its dialog.
        /// </summary>
        public static string[] OpenFilePanel(string title, string directory, ExtensionFilter[] extensions, bool multiselect)
        {
            Console.WriteLine(title + " (" + string.Join(", ", extensions.SelectMany(e => e.extensions)) + "):");
            var path = Console.ReadLine();
            return string.IsNullOrEmpty(path) ? new string[0] : new[] { path };
        }
    }
}

// The file browser ships this library; FileLoader.cs names its namespace, which needs a type to exist in an assembly.
namespace Ookii.Dialogs
{
    internal class Placeholder { }
}
