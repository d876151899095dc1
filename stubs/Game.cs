// Stand-in for the game's own assembly: the classes of the game that the plug-in names, with only
// what it reads and calls.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class Localization
{
	private Dictionary<string, string> m_words = new Dictionary<string, string>();

	// Starts a fresh word table for the language; mods add their words after it.
	public void SetupLanguage(string language)
	{
		m_words = new Dictionary<string, string>();
	}

	private void AddWord(string key, string value)
	{
		m_words[key] = value;
	}

	public string Localize(string key) => m_words.GetValueOrDefault(key, key);
}

public class AudioMan : MonoBehaviour
{
	public static AudioMan instance;

	public AudioMixerGroup m_ambientMixer;

	private void Awake()
	{
		instance = this;
	}
}

public class Heightmap
{
	public enum Biome { Meadows, Swamp, Mountain, BlackForest, Plains, AshLands, Mistlands }
}

public class Character
{
	public enum Faction { Undead, Demon, MountainMonsters, PlainsMonsters }
}

namespace GUIFramework
{
	public class GUIManager { }
}
