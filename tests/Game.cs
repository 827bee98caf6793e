using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and the tweens are static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The start's scene, played through the start's own Player.
/// </summary>
class Game
{
	readonly StringWriter output = new StringWriter ();
	readonly Player player;

	public Game (bool sliders = false)
	{
		Scene.Build (sliders);
		player = new Player (output);
	}

	public string Printed { get { return output.ToString (); } }

	/// <summary>
	/// Runs the commands; Printed then holds what the last one printed.
	/// </summary>
	public Game Play (params string[] commands)
	{
		foreach (var command in commands) {
			output.GetStringBuilder ().Clear ();
			player.Command (command);
		}
		return this;
	}

	public Game StartLevel (int n)
	{
		return Play ("click 0.25 " + (0.95f - 0.08f * n).ToString (System.Globalization.CultureInfo.InvariantCulture), "wait 1");
	}

	public MainScript Main { get { return Camera.mainCamera.GetComponent (typeof(MainScript)) as MainScript; } }
	public Audio Audio { get { return Camera.mainCamera.GetComponent (typeof(Audio)) as Audio; } }
	public AudioSource LevelMusic { get { return (AudioSource)Camera.mainCamera.GetComponents (typeof(AudioSource))[0]; } }
	public AudioSource MenuMusic { get { return (AudioSource)Camera.mainCamera.GetComponents (typeof(AudioSource))[1]; } }

	public T Get<T> (string name) where T : Component
	{
		return Engine.Scene.Find (o => o.name == name).GetComponent (typeof(T)) as T;
	}
}
