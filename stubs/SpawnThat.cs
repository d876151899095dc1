// Replacement for SpawnThat, the spawn-configuration mod: its configuration pass hands each
// subscriber a collection, whose world-spawner builders record what is set on them.
using System;
using System.Collections.Generic;

namespace SpawnThat.Spawners
{
	public interface ISpawnerConfigurationCollection
	{
		WorldSpawnBuilder ConfigureWorldSpawner(uint id);
	}

	public class SpawnerConfigurationCollection : ISpawnerConfigurationCollection
	{
		public readonly SortedDictionary<uint, WorldSpawnBuilder> WorldSpawners = new SortedDictionary<uint, WorldSpawnBuilder>();

		public WorldSpawnBuilder ConfigureWorldSpawner(uint id)
		{
			if (!WorldSpawners.TryGetValue(id, out WorldSpawnBuilder builder))
				WorldSpawners[id] = builder = new WorldSpawnBuilder();
			return builder;
		}
	}

	public static class SpawnerConfigurationManager
	{
		public static event Action<ISpawnerConfigurationCollection> OnConfigure;

		// The configuration pass, which the host runs when the world's spawners are set up.
		public static SpawnerConfigurationCollection Configure()
		{
			SpawnerConfigurationCollection collection = new SpawnerConfigurationCollection();
			// SpawnThat runs this pass itself when it sets up the world. Here it runs only when
			// Configure is called, with a new collection each time.
			OnConfigure?.Invoke(collection);
			return collection;
		}
	}

	public class WorldSpawnBuilder
	{
		// Each setting under its setter's name less "Set", in the order first set.
		public readonly Dictionary<string, object> Settings = new Dictionary<string, object>();

		private WorldSpawnBuilder Set(string setter, object value)
		{
			Settings[setter.Substring(3)] = value;
			return this;
		}

		public WorldSpawnBuilder SetPrefabName(string prefabName) => Set(nameof(SetPrefabName), prefabName);
		public WorldSpawnBuilder SetTemplateName(string templateName) => Set(nameof(SetTemplateName), templateName);
		public WorldSpawnBuilder SetConditionBiomes(Heightmap.Biome biomes) => Set(nameof(SetConditionBiomes), biomes);
		public WorldSpawnBuilder SetSpawnChance(float chance) => Set(nameof(SetSpawnChance), chance);
		public WorldSpawnBuilder SetSpawnInterval(TimeSpan interval) => Set(nameof(SetSpawnInterval), interval);
		public WorldSpawnBuilder SetPackSizeMin(int min) => Set(nameof(SetPackSizeMin), min);
		public WorldSpawnBuilder SetPackSizeMax(int max) => Set(nameof(SetPackSizeMax), max);
		public WorldSpawnBuilder SetMaxSpawned(int max) => Set(nameof(SetMaxSpawned), max);
		public WorldSpawnBuilder SetConditionAltitudeMin(float altitude) => Set(nameof(SetConditionAltitudeMin), altitude);
		public WorldSpawnBuilder SetConditionAltitudeMax(float altitude) => Set(nameof(SetConditionAltitudeMax), altitude);
		public WorldSpawnBuilder SetModifierFaction(Character.Faction faction) => Set(nameof(SetModifierFaction), faction);
		public WorldSpawnBuilder SetSpawnAtDistanceToPlayerMin(float distance) => Set(nameof(SetSpawnAtDistanceToPlayerMin), distance);
		public WorldSpawnBuilder SetSpawnAtDistanceToPlayerMax(float distance) => Set(nameof(SetSpawnAtDistanceToPlayerMax), distance);
		public WorldSpawnBuilder SetConditionRequiredGlobalKey(string globalKey) => Set(nameof(SetConditionRequiredGlobalKey), globalKey);
	}
}
