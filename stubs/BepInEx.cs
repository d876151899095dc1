// Stand-in for BepInEx, the game's plug-in loader: the attributes and the base class the plug-in
// uses, and a log source that writes to the console.
using System;
using System.Reflection;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
	[AttributeUsage(AttributeTargets.Class)]
	public class BepInPlugin : Attribute
	{
		public BepInPlugin(string GUID, string Name, string Version)
		{
			this.Name = Name;
		}

		public string Name { get; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class BepInDependency : Attribute
	{
		public BepInDependency(string DependencyGUID) { }
	}

	public abstract class BaseUnityPlugin : MonoBehaviour
	{
		protected BaseUnityPlugin()
		{
			Logger = new ManualLogSource(GetType().GetCustomAttribute<BepInPlugin>().Name);
		}

		public ManualLogSource Logger { get; }
	}
}

namespace BepInEx.Logging
{
	public class ManualLogSource
	{
		private readonly string sourceName;

		public ManualLogSource(string sourceName)
		{
			this.sourceName = sourceName;
		}

		public void LogWarning(object data) => Console.WriteLine($"[Warning:{sourceName}] {data}");

		public void LogError(object data) => Console.WriteLine($"[Error:{sourceName}] {data}");
	}
}

namespace BepInEx.Configuration
{
	// The type of BepInEx's plug-in settings; here only so that the namespace exists.
	public class ConfigFile { }
}
