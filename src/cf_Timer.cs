using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One-shot callbacks after a delay in game time, so they wait while Time.timeScale is 0. The
/// timers live on a plain scene object named "cf_Timer", so a scene load drops those still
/// pending, and the next In makes a new object.
/// </summary>
public class cf_Timer : MonoBehaviour
{
	private class Entry
	{
		public float seconds;
		public cf_GlobalCallback callback;
	}

	private static cf_Timer _timer;
	private List<Entry> _entries = new List<Entry>();

	public static void In(float seconds, cf_GlobalCallback callback)
	{
		if (_timer == null) {
			_timer = new GameObject("cf_Timer").AddComponent<cf_Timer>();
		}
		Entry entry = new Entry();
		entry.seconds = seconds;
		entry.callback = callback;
		_timer._entries.Add(entry);
	}

	void Update()
	{
		// Runs over a copy, since callbacks may call In; timers added here start counting next frame.
		foreach (Entry entry in new List<Entry>(_entries)) {
			entry.seconds -= Time.deltaTime;
			if (entry.seconds > 0) {
				continue;
			}
			_entries.Remove(entry);
			// A callback on a destroyed object is dropped.
			if (entry.callback.Target is Object && (Object)entry.callback.Target == null) {
				continue;
			}
			entry.callback();
		}
	}
}
