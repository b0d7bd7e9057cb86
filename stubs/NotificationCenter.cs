// Stand-in for the community NotificationCenter script: observers register for a name, and a post
// calls the method of that name on each observer still alive (a scene's observers go with it).
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
	public static NotificationCenter DefaultCenter = new NotificationCenter();

	readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public void AddObserver(Component observer, string name)
	{
		if (!observers.TryGetValue(name, out var list)) observers[name] = list = new List<Component>();
		if (!list.Contains(observer)) list.Add(observer);
	}

	public void PostNotification(Component sender, string name)
	{
		if (!observers.TryGetValue(name, out var list)) return;
		list.RemoveAll(o => !o);
		foreach (var observer in list.ToArray()) Engine.Send(observer, name, null);
	}
}
