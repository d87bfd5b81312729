/*
 * Registers the BepInEx plugin, which on load publishes its logger for the other classes and
 * applies the Harmony patch classes in this assembly.
 */
using BepInEx;
using BepInEx.Unity.IL2CPP;
using BepInEx.Logging;
using HarmonyLib;

using System.Reflection;
using GameData;

namespace Doughnut
{
    [BepInPlugin(GUID, MOD_NAME, VERSION_STRING)]
    public class EntryPoint : BasePlugin
    {
        public const string GUID = "dev.lorratra.doughnut";
        public const string MOD_NAME = "Doughnut";
        public const string VERSION_STRING = "0.0.1";

        /// <summary>
        /// Assigned first in Load; the patches and AssetLoader log through it, so it must be set
        /// before any patch runs.
        /// </summary>
        internal static new ManualLogSource Logger;
        private static Harmony _harmony;

        public override void Load()
        {
            Logger = this.Log;
            Logger.LogMessage($"Initializing {MOD_NAME}");

            _harmony = new Harmony(GUID);

            _harmony.PatchAll(Assembly.GetExecutingAssembly());
        }
    }
}
