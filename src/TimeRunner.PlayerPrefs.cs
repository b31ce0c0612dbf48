/// <summary>
/// The game's own settings store, used by GameInfo. It keeps every value in the engine's
/// PlayerPrefs; a bool is stored as the int 1 or 0. Flush writes them to the device.
/// </summary>
namespace TimeRunner
{
	public static class PlayerPrefs
	{
		public static bool HasKey(string key)
		{
			return UnityEngine.PlayerPrefs.HasKey(key);
		}

		public static void SetInt(string key, int value)
		{
			UnityEngine.PlayerPrefs.SetInt(key, value);
		}

		public static int GetInt(string key)
		{
			return UnityEngine.PlayerPrefs.GetInt(key);
		}

		public static void SetFloat(string key, float value)
		{
			UnityEngine.PlayerPrefs.SetFloat(key, value);
		}

		public static float GetFloat(string key)
		{
			return UnityEngine.PlayerPrefs.GetFloat(key);
		}

		public static void SetBool(string key, bool value)
		{
			UnityEngine.PlayerPrefs.SetInt(key, value ? 1 : 0);
		}

		public static bool GetBool(string key)
		{
			return UnityEngine.PlayerPrefs.GetInt(key) == 1;
		}

		public static void SetString(string key, string value)
		{
			UnityEngine.PlayerPrefs.SetString(key, value);
		}

		public static string GetString(string key)
		{
			return UnityEngine.PlayerPrefs.GetString(key);
		}

		public static void Flush()
		{
			UnityEngine.PlayerPrefs.Save();
		}
	}
}
