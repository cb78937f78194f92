// Stand-in for Microsoft.Win32.TaskScheduler.Action (NuGet package TaskScheduler): the base of a
// task's actions. Each action stores itself in the task's file (see TaskDefinition).
using System.Xml;

namespace Microsoft.Win32.TaskScheduler
{
    public abstract class Action
    {
        internal abstract void WriteTo(XmlElement oNode);

        internal static Action ReadFrom(XmlElement oNode)
        {
            return new ExecAction(oNode.GetAttribute("Path"), oNode.GetAttribute("Arguments"), oNode.GetAttribute("WorkingDirectory"));
        }
    }
}
