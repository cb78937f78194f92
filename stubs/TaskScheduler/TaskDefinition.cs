// Stand-in for Microsoft.Win32.TaskScheduler.TaskDefinition (NuGet package TaskScheduler): what a task
// is (registration info, principal, settings, triggers, actions). A registered definition is kept as
// one XML file, which Save writes and Load reads back:
//   <Task>
//     <RegistrationInfo Author="" Description="" />
//     <Principal LogonType="InteractiveToken" RunLevel="Highest" GroupId="" />
//     <Settings Enabled="true" Priority="Normal" DisallowStartIfOnBatteries="false" StopIfGoingOnBatteries="false" StartWhenAvailable="false" />
//     <Triggers><Trigger Type="Weekly" StartBoundary="2024-05-06T10:30:00" DaysOfWeek="Monday, Friday" /></Triggers>
//     <Actions><Exec Path="C:\app.exe" Arguments="ESM" WorkingDirectory="" /></Actions>
//   </Task>
using System;
using System.Diagnostics;
using System.Xml;

namespace Microsoft.Win32.TaskScheduler
{
    public class TaskDefinition
    {
        public TaskRegistrationInfo RegistrationInfo { get; } = new TaskRegistrationInfo();
        public TaskPrincipal Principal { get; } = new TaskPrincipal();
        public TaskSettings Settings { get; } = new TaskSettings();
        public TriggerCollection Triggers { get; } = new TriggerCollection();
        public ActionCollection Actions { get; } = new ActionCollection();

        internal TaskDefinition() { }

        internal void Save(string sFile)
        {
            XmlDocument oDoc = new XmlDocument();
            XmlElement oRoot = oDoc.CreateElement("Task");
            oDoc.AppendChild(oRoot);

            XmlElement oNode = (XmlElement)oRoot.AppendChild(oDoc.CreateElement("RegistrationInfo"));
            oNode.SetAttribute("Author", RegistrationInfo.Author ?? string.Empty);
            oNode.SetAttribute("Description", RegistrationInfo.Description ?? string.Empty);

            oNode = (XmlElement)oRoot.AppendChild(oDoc.CreateElement("Principal"));
            oNode.SetAttribute("LogonType", Principal.LogonType.ToString());
            oNode.SetAttribute("RunLevel", Principal.RunLevel.ToString());
            oNode.SetAttribute("GroupId", Principal.GroupId ?? string.Empty);

            oNode = (XmlElement)oRoot.AppendChild(oDoc.CreateElement("Settings"));
            oNode.SetAttribute("Enabled", XmlConvert.ToString(Settings.Enabled));
            oNode.SetAttribute("Priority", Settings.Priority.ToString());
            oNode.SetAttribute("DisallowStartIfOnBatteries", XmlConvert.ToString(Settings.DisallowStartIfOnBatteries));
            oNode.SetAttribute("StopIfGoingOnBatteries", XmlConvert.ToString(Settings.StopIfGoingOnBatteries));
            oNode.SetAttribute("StartWhenAvailable", XmlConvert.ToString(Settings.StartWhenAvailable));

            XmlElement oList = (XmlElement)oRoot.AppendChild(oDoc.CreateElement("Triggers"));
            foreach (Trigger oTrigger in Triggers)
                oTrigger.WriteTo((XmlElement)oList.AppendChild(oDoc.CreateElement("Trigger")));

            oList = (XmlElement)oRoot.AppendChild(oDoc.CreateElement("Actions"));
            foreach (Action oAction in Actions)
                oAction.WriteTo((XmlElement)oList.AppendChild(oDoc.CreateElement("Exec")));

            oDoc.Save(sFile);
        }

        internal static TaskDefinition Load(string sFile)
        {
            XmlDocument oDoc = new XmlDocument();
            oDoc.Load(sFile);
            XmlElement oRoot = oDoc.DocumentElement;
            TaskDefinition td = new TaskDefinition();

            XmlElement oNode = (XmlElement)oRoot.SelectSingleNode("RegistrationInfo");
            td.RegistrationInfo.Author = oNode.GetAttribute("Author");
            td.RegistrationInfo.Description = oNode.GetAttribute("Description");

            oNode = (XmlElement)oRoot.SelectSingleNode("Principal");
            td.Principal.LogonType = (TaskLogonType)Enum.Parse(typeof(TaskLogonType), oNode.GetAttribute("LogonType"));
            td.Principal.RunLevel = (TaskRunLevel)Enum.Parse(typeof(TaskRunLevel), oNode.GetAttribute("RunLevel"));
            td.Principal.GroupId = oNode.GetAttribute("GroupId");

            oNode = (XmlElement)oRoot.SelectSingleNode("Settings");
            td.Settings.Enabled = XmlConvert.ToBoolean(oNode.GetAttribute("Enabled"));
            td.Settings.Priority = (ProcessPriorityClass)Enum.Parse(typeof(ProcessPriorityClass), oNode.GetAttribute("Priority"));
            td.Settings.DisallowStartIfOnBatteries = XmlConvert.ToBoolean(oNode.GetAttribute("DisallowStartIfOnBatteries"));
            td.Settings.StopIfGoingOnBatteries = XmlConvert.ToBoolean(oNode.GetAttribute("StopIfGoingOnBatteries"));
            td.Settings.StartWhenAvailable = XmlConvert.ToBoolean(oNode.GetAttribute("StartWhenAvailable"));

            foreach (XmlElement oTrigger in oRoot.SelectNodes("Triggers/Trigger"))
                td.Triggers.Add(Trigger.Create(oTrigger));
            foreach (XmlElement oAction in oRoot.SelectNodes("Actions/Exec"))
                td.Actions.Add(Action.ReadFrom(oAction));
            return td;
        }
    }
}
