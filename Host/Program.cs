// The start: hands the engine stand-in the scene table, loads Title and runs the frame loop. Typed
// lines stand in for the touch screen: send <GameObject> <Method> [arg or object name], frames <n>, show, quit;
// network off|on takes the phone off the network and puts it back.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Application.LoadLevel("Title");
		var lines = new BlockingCollection<string>();
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
		while (!Engine.QuitRequested)
		{
			string line;
			if (lines.TryTake(out line, (int)(Engine.FrameTime * 1000)))
			{
				if (!Command(line))
					break;
			}
			else if (lines.IsCompleted)
				break;
			else
				Engine.Frame();
		}
	}

	// Runs one typed line; false on quit.
	public static bool Command(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return true;
		switch (w[0])
		{
			case "quit":
				return false;
			case "frames":
				Engine.Run(int.Parse(w[1]));
				break;
			case "show":
				Console.WriteLine("scene: " + Application.loadedLevelName);
				foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>())
					if (label.gameObject.activeInHierarchy && !string.IsNullOrEmpty(label.text))
						Console.WriteLine(label.name + ": " + label.text);
				foreach (UISysFontLabel label in UnityEngine.Object.FindObjectsOfType(typeof(UISysFontLabel)).Cast<UISysFontLabel>())
					if (label.gameObject.activeInHierarchy && !string.IsNullOrEmpty(label.Text))
						Console.WriteLine(label.name + ": " + label.Text);
				break;
			case "network":
				Application.internetReachability = w.Length > 1 && w[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
				break;
			case "send":
				GameObject target = w.Length > 2 ? GameObject.Find(w[1]) : null;
				if (target == null)
					Console.WriteLine("no active object " + (w.Length > 1 ? w[1] : ""));
				else
				{
					// An argument that names an active object is that object, as a button's message sends itself.
					GameObject sender = w.Length > 3 ? GameObject.Find(w[3]) : null;
					target.SendMessage(w[2], sender != null ? (object)sender : (w.Length > 3 ? w[3] : null), SendMessageOptions.DontRequireReceiver);
				}
				break;
			default:
				Console.WriteLine("send <GameObject> <Method> [arg] | frames <n> | show | network off|on | quit");
				break;
		}
		return true;
	}
}
