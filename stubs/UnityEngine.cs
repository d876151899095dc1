// Stand-in for the Unity engine (UnityEngine, UnityEngine.Audio): only the members the plug-in
// calls, enough for its code to run outside the game. Nothing is rendered or played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
		}

		// As the engine does, the new component's Awake runs as soon as it is added.
		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType, true);
			component.gameObject = this;
			components.Add(component);
			Call(component, "Awake");
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// Calls the named method on each component that has one, as the engine's frame does.
		public void SendMessage(string methodName)
		{
			foreach (Component component in components.ToList())
				Call(component, methodName);
		}

		private static void Call(Component component, string methodName) =>
			component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour { }

	public class Light : Behaviour
	{
		public Color color;
	}

	public class AudioSource : Behaviour
	{
		public Audio.AudioMixerGroup outputAudioMixerGroup;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}

	public static class Time
	{
		// Every frame lasts the same, one sixtieth of a second.
		public static float deltaTime => 1f / 60f;
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);

		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public class AssetBundle : Object
	{
		private readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// The placeholder bundle is plain text: a first line saying what it is, then one asset a
		// line, its name and the engine components it carries. Each asset is a blank GameObject.
		public static AssetBundle LoadFromStream(Stream stream)
		{
			AssetBundle bundle = new AssetBundle();
			string[] lines = new StreamReader(stream).ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
			foreach (string line in lines.Skip(1))
			{
				string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				GameObject asset = new GameObject(words[0]);
				foreach (string componentName in words.Skip(1))
					asset.AddComponent(typeof(AssetBundle).Assembly.GetType("UnityEngine." + componentName, true));
				bundle.assets[asset.name] = asset;
			}
			return bundle;
		}

		public T LoadAsset<T>(string name) where T : Object => assets.GetValueOrDefault(name) as T;

		// The bundle forgets its assets; those already loaded from it stay usable.
		public void Unload(bool unloadAllLoadedObjects) => assets.Clear();
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { }
}
