// Stand-in for BepInEx 6 (IL2CPP) and HarmonyX: what the plug-in calls, and a log line on the console as BepInEx writes it.
using System;
using System.Reflection;
using BepInEx.Logging;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        /// <summary>
        /// GUID and Version are dropped here; BepInEx keeps both on the attribute.
        /// </summary>
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.Name = Name;
        }

        public string Name { get; }
    }

    namespace Logging
    {
        public class ManualLogSource
        {
            private readonly string _sourceName;

            public ManualLogSource(string sourceName)
            {
                _sourceName = sourceName;
            }

            public void LogMessage(object data) => Log("Message", data);

            public void LogWarning(object data) => Log("Warning", data);

            private void Log(string level, object data) => Console.WriteLine($"[{level}:{_sourceName,10}] {data}");
        }
    }

    namespace Unity.IL2CPP
    {
        public abstract class BasePlugin
        {
            // BepInEx names the log after the plug-in before it calls Load.
            protected BasePlugin()
            {
                Log = new ManualLogSource(GetType().GetCustomAttribute<BepInPlugin>().Name);
            }

            public ManualLogSource Log { get; }

            public abstract void Load();
        }
    }
}

namespace HarmonyLib
{
    // HarmonyX's try/catch around the patch is not rebuilt.
    public class HarmonyWrapSafe : Attribute
    {
    }
}
