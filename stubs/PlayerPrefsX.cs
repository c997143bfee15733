// Stands in for PlayerPrefsX, the script a Unity project carries to keep more types in PlayerPrefs:
// a bool is kept as the int 1 or 0.
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool GetBool(string name)
	{
		return PlayerPrefs.GetInt(name, 0) == 1;
	}
}
