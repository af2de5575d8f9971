// Stand-in for the Unity player on a phone: a text host that plays the scene one command a line
// (show, click, mine, wait, key escape, pause, resume, scene, quit). Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using com.microeyes.admob;

namespace UnityEngine
{
	public class TextHost
	{
		public TextHost(Action level0)
		{
			AdmobManager.banners.Clear();
			Debug.output = new StringWriter();
			Engine.Load(level0);
		}

		public bool stopped { get { return Engine.stopped; } }

		/// <summary>Runs commands until the application quits; the end of the input quits it.</summary>
		public void Run(TextReader input, TextWriter output)
		{
			string line;
			while (!stopped && (line = input.ReadLine()) != null) { output.Write(Execute(line)); }
			if (!stopped) { output.Write(Execute("quit")); }
		}

		/// <summary>Carries out one command and returns what it printed.</summary>
		public string Execute(string line)
		{
			StringBuilder text = new StringBuilder();
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string command = words.Length > 0 ? words[0].ToLowerInvariant() : string.Empty;
			string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : string.Empty;
			int count;
			float seconds;
			if (command == "show")
			{
				Engine.Frame();
				foreach (string drawn in GUI.drawn) { text.AppendLine(drawn); }
				foreach (KeyValuePair<string, BannerAd> banner in AdmobManager.banners)
				{
					if (banner.Value.shown) { text.AppendLine("banner " + banner.Key + " shown"); }
				}
				List<string> sounds = new List<string>();
				foreach (KeyValuePair<string, int> sound in Engine.heard) { sounds.Add(sound.Key + " x" + sound.Value); }
				text.AppendLine("sounds: " + (sounds.Count > 0 ? string.Join(", ", sounds) : "none"));
				Engine.heard.Clear();
			}
			else if (command == "click" && rest.Length > 0)
			{
				GUI.clickText = rest;
				GUI.clickIndex = 1;
				if (words.Length > 2 && int.TryParse(words[words.Length - 1], out count))
				{
					GUI.clickText = rest.Substring(0, rest.LastIndexOf(' ')).Trim();
					GUI.clickIndex = count;
				}
				GUI.clicked = null;
				Engine.Frame();
				text.AppendLine(GUI.clicked != null ? "clicked " + GUI.clicked : "nothing matched " + GUI.clickText);
				GUI.clickText = null;
				GUI.clicked = null;
			}
			else if (command == "mine" && (rest.Length == 0 || int.TryParse(rest, out count)))
			{
				count = rest.Length == 0 ? 1 : int.Parse(rest);
				Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0f);
				for (int i = 0; i < count && !stopped; i++)
				{
					Engine.pointer = GameObject.FindGameObjectWithTag("Mineral");
					Input.mouseDown = true;
					Engine.Frame();
				}
				Input.mouseDown = false;
				Engine.pointer = null;
			}
			else if (command == "wait" && float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			{
				for (int i = 0; i < Math.Round(seconds / Time.step) && !stopped; i++) { Engine.Frame(); }
			}
			else if (command == "key" && rest.ToLowerInvariant() == "escape")
			{
				Input.keyDown = KeyCode.Escape;
				Engine.Frame();
				Input.keyDown = KeyCode.None;
			}
			else if (command == "pause" || command == "resume")
			{
				Engine.SendAll("OnApplicationPause", command == "pause");
			}
			else if (command == "scene")
			{
				foreach (GameObject obj in Engine.live) { text.AppendLine(Describe(obj)); }
			}
			else if (command == "quit")
			{
				Application.Quit();
				Engine.Frame();
			}
			else
			{
				text.AppendLine("unknown command: " + line.Trim() + " (show, click TEXT [N], mine [N], wait SECONDS, key escape, pause, resume, scene, quit)");
			}
			string log = Debug.output.ToString();
			Debug.output = new StringWriter();
			return log + text;
		}

		static string Describe(GameObject obj)
		{
			string line = obj.name + " tag=" + obj.tag + " active=" + obj.activeInHierarchy + " position=" + obj.transform.position;
			if (obj.renderer != null)
			{
				Texture texture = obj.renderer.sharedMaterial.mainTexture;
				line += " texture=" + (texture != null ? texture.name : "none") + (obj.renderer.enabled ? string.Empty : " hidden");
			}
			if (obj.audio != null)
			{
				line += " audio=" + (obj.audio.clip != null ? obj.audio.clip.name : "none") + (obj.audio.enabled ? string.Empty : " disabled") + (obj.audio.mute ? " muted" : string.Empty);
			}
			if (obj.particleSystem != null) { line += " particles=" + obj.particleSystem.particleCount; }
			return line;
		}
	}
}
