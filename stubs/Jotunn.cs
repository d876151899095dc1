// Replacement for Jotunn, the game's modding library: the managers keep what the plug-in registers,
// and the host raises the event that tells that the game's own prefabs are available.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Jotunn.Configs;
using Jotunn.Entities;
using UnityEngine;

namespace Jotunn
{
	public static class Main
	{
		public const string ModGuid = "Jotunn";
	}
}

namespace Jotunn.Utils
{
	public enum CompatibilityLevel { EveryoneMustHaveMod }

	public enum VersionStrictness { Minor }

	[AttributeUsage(AttributeTargets.Class)]
	public class NetworkCompatibilityAttribute : Attribute
	{
		public NetworkCompatibilityAttribute(CompatibilityLevel enforceModOnClients, VersionStrictness enforceSameVersion) { }
	}

	public static class AssetUtils
	{
		// Null when the assembly has no resource of that name.
		public static AssetBundle LoadAssetBundleFromResources(string bundleName, Assembly resourceAssembly)
		{
			Stream stream = resourceAssembly.GetManifestResourceStream(bundleName);
			return stream == null ? null : AssetBundle.LoadFromStream(stream);
		}
	}
}

namespace Jotunn.Configs
{
	public class CreatureConfig
	{
		public DropConfig[] DropConfigs;
	}

	public class DropConfig
	{
		public string Item;
		public int MinAmount;
		public int MaxAmount;
		public float Chance;
	}
}

namespace Jotunn.Entities
{
	public class CustomPrefab
	{
		public CustomPrefab(GameObject prefab, bool fixReference)
		{
			Prefab = prefab ?? throw new ArgumentNullException(nameof(prefab));
			FixReference = fixReference;
		}

		public GameObject Prefab { get; }

		public bool FixReference { get; }
	}

	public class CustomItem : CustomPrefab
	{
		public CustomItem(GameObject itemPrefab, bool fixReference) : base(itemPrefab, fixReference) { }
	}

	public class CustomCreature : CustomPrefab
	{
		public CustomCreature(GameObject creaturePrefab, bool fixReference, CreatureConfig creatureConfig) : base(creaturePrefab, fixReference)
		{
			Config = creatureConfig;
		}

		public CreatureConfig Config { get; }
	}
}

namespace Jotunn.Managers
{
	public class PrefabManager
	{
		public static PrefabManager Instance { get; } = new PrefabManager();

		public readonly List<CustomPrefab> Prefabs = new List<CustomPrefab>();

		/// <summary>
		/// Jotunn raises this event itself once the game's prefabs load. Here it fires only when
		/// the host calls RaiseVanillaPrefabsAvailable, once for each call.
		/// </summary>
		public static event Action OnVanillaPrefabsAvailable;

		// The host calls this once the game's own prefabs are loaded.
		public static void RaiseVanillaPrefabsAvailable() => OnVanillaPrefabsAvailable?.Invoke();

		public void AddPrefab(CustomPrefab customPrefab) => Prefabs.Add(customPrefab);

		public static class Cache
		{
			/// <summary>
			/// Jotunn's cache searches all of the game's loaded objects. This one only finds the
			/// first prefab of that name registered through AddPrefab.
			/// </summary>
			public static T GetPrefab<T>(string name) where T : UnityEngine.Object => Instance.Prefabs.Find(prefab => prefab.Prefab.name == name)?.Prefab as T;
		}
	}

	public class ItemManager
	{
		public static ItemManager Instance { get; } = new ItemManager();

		public readonly List<CustomItem> Items = new List<CustomItem>();

		public void AddItem(CustomItem customItem) => Items.Add(customItem);
	}

	public class CreatureManager
	{
		public static CreatureManager Instance { get; } = new CreatureManager();

		public readonly List<CustomCreature> Creatures = new List<CustomCreature>();

		public void AddCreature(CustomCreature customCreature) => Creatures.Add(customCreature);
	}
}

namespace Jotunn.Extensions
{
	// Jotunn's extension methods; here only so that the namespace exists.
	public static class GameObjectExtensions { }
}
