// Stand-in for Unity's UnityEngine services: time, log, input, random, JSON, attributes and yield instructions.
using System;
using System.Text.Json;

namespace UnityEngine {
	/// <summary>
	/// Imitates small Unity services; deltaTime and Quit go through Host.
	/// </summary>
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get { return Host.FrameTime; } }
	}

	public static class Debug {
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class Application {
		public static void Quit() { Host.HasQuit = true; }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Input {
		public static Vector3 mousePosition { get; internal set; }
	}

	public static class JsonUtility {
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		/// <summary>
		/// Fills public fields and properties but not private [SerializeField] fields, which
		/// Unity's JsonUtility fills.
		/// </summary>
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class PropertyAttribute : Attribute { }

	public class HeaderAttribute : PropertyAttribute {
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	public sealed class RangeAttribute : PropertyAttribute {
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
}
