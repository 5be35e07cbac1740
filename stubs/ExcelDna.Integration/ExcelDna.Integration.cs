// Stand-in for the Excel-DNA library (not served by any registry here) and for Excel's RTD part:
// only the members that BelteRia calls, plus the host calls that the Excel stand-in makes when a
// cell is cleared and when Excel quits.
using System;
using System.Collections.Generic;
using System.Linq;
using ExcelDna.Integration.Rtd;

namespace ExcelDna.Integration
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ExcelFunctionAttribute : Attribute
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
    }

    public static class XlCall
    {
        /// <summary>
        /// Excel's RTD call: starts the server of progID on first use, connects a topic on the
        /// first call with its strings, and returns the topic's current value.
        /// </summary>
        public static object RTD(string progID, string server, params string[] topics)
        {
            return RtdHost.Value(progID, topics);
        }
    }
}

namespace ExcelDna.Integration.Rtd
{
    public abstract class ExcelRtdServer
    {
        public class Topic
        {
            internal object Value;
            internal ExcelRtdServer Server;
            public int TopicId { get; internal set; }

            public void UpdateValue(object value)
            {
                lock (RtdHost.Sync) { Value = value; }
            }
        }

        internal bool Start() { return ServerStart(); }
        internal object Connect(Topic topic, IList<string> topicInfo) { bool newValues = true; return ConnectData(topic, topicInfo, ref newValues); }
        internal void Disconnect(Topic topic) { DisconnectData(topic); }
        internal void Terminate() { ServerTerminate(); }

        protected virtual bool ServerStart() { return true; }
        protected virtual void ServerTerminate() { }
        protected virtual object ConnectData(Topic topic, IList<string> topicInfo, ref bool newValues) { return null; }
        protected virtual void DisconnectData(Topic topic) { }
    }

    /// <summary>
    /// Excel's side of RTD: one server per progID, one topic per distinct set of strings, and the
    /// cells that use each topic.
    /// </summary>
    public static class RtdHost
    {
        internal static readonly object Sync = new object();
        static readonly Dictionary<string, ExcelRtdServer> servers = new Dictionary<string, ExcelRtdServer>();
        static readonly Dictionary<string, ExcelRtdServer.Topic> topics = new Dictionary<string, ExcelRtdServer.Topic>();
        static readonly Dictionary<string, string> cellTopics = new Dictionary<string, string>();
        static int nextTopicId;

        /// <summary>
        /// The value Excel shows for an RTD call whose server failed to start.
        /// </summary>
        public const string ErrorValue = "#N/A";

        /// <summary>
        /// The cell being calculated, set by the host before it calls a worksheet function.
        /// </summary>
        public static string Caller;

        internal static object Value(string progID, string[] topicInfo)
        {
            ExcelRtdServer server;
            if (!servers.TryGetValue(progID, out server))
            {
                var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(progID)).FirstOrDefault(t => t != null);
                server = type == null ? null : (ExcelRtdServer)Activator.CreateInstance(type);
                if (server != null && !server.Start()) { server = null; }
                servers[progID] = server;
            }
            if (server == null) { return ErrorValue; }

            var key = progID + "\n" + string.Join("\n", topicInfo);
            ExcelRtdServer.Topic topic;
            if (!topics.TryGetValue(key, out topic))
            {
                topic = new ExcelRtdServer.Topic { TopicId = ++nextTopicId, Server = server };
                topics[key] = topic;
                topic.UpdateValue(server.Connect(topic, topicInfo));
            }
            if (Caller != null) { cellTopics[Caller] = key; }
            lock (Sync) { return topic.Value; }
        }

        /// <summary>
        /// A cell is cleared: its topic is disconnected once no other cell uses it.
        /// </summary>
        public static void Clear(string cell)
        {
            string key;
            if (!cellTopics.TryGetValue(cell, out key)) { return; }
            cellTopics.Remove(cell);
            if (cellTopics.ContainsValue(key)) { return; }
            var topic = topics[key];
            topics.Remove(key);
            topic.Server.Disconnect(topic);
        }

        /// <summary>
        /// Excel quits: every started server is terminated and forgotten.
        /// </summary>
        public static void Quit()
        {
            foreach (var server in servers.Values.Where(s => s != null)) { server.Terminate(); }
            servers.Clear();
            topics.Clear();
            cellTopics.Clear();
        }
    }
}
