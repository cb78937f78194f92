// Stand-in for Microsoft.Win32.TaskScheduler.ExecAction (NuGet package TaskScheduler): runs a program
// with arguments. ToString gives the command line, which callers search for the scan type.
using System.Xml;

namespace Microsoft.Win32.TaskScheduler
{
    public class ExecAction : Action
    {
        public string Path { get; set; }
        public string Arguments { get; set; }
        public string WorkingDirectory { get; set; }

        public ExecAction(string path, string arguments, string workingDirectory)
        {
            Path = path;
            Arguments = arguments;
            WorkingDirectory = workingDirectory;
        }

        public override string ToString()
        {
            return (Path + " " + Arguments).Trim();
        }

        internal override void WriteTo(XmlElement oNode)
        {
            oNode.SetAttribute("Path", Path ?? string.Empty);
            oNode.SetAttribute("Arguments", Arguments ?? string.Empty);
            oNode.SetAttribute("WorkingDirectory", WorkingDirectory ?? string.Empty);
        }
    }
}
