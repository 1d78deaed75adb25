/*
 * Extends the forest build with what the health tests need: a shield collider used to deliver
 * blasts, a lantern prefab, a die sound with its script, and a results board with hidden parts.
 * Build stores the chosen level before building, so the level's scripts can read it when they
 * start, and then steps one frame. The other helpers send collision and trigger messages by hand,
 * and read the saved prefs file.
 */
using System.IO;
using UnityEngine;

/// <summary>The forest level with a blast, a lantern prefab, the die sound and the results.</summary>
public abstract class ForestPlay : ForestScene
{
	protected Collider shield;
	protected GameObject lanternPrefab;
	protected AudioSource dieSound;

	static GameObject Off(string name) { GameObject g = Obj(name); g.SetActive(false); return g; }

	protected void Build(int level, System.Action more = null)
	{
		PreviewLabs.PlayerPrefs.SetInt("LevelDifficultySelected", level);
		BuildForest(() =>
		{
			// Blast passes this collider as the argument of OnTriggerEnter.
			shield = Obj("blast", "makuraShield").AddComponent<SphereCollider>();
			lanternPrefab = Host.Prefab("lantern");
			lanternPrefab.tag = "lantern";
			// Each lantern made from this prefab carries a one-second clip, a box collider and the
			// lamp trigger script.
			lanternPrefab.AddComponent<AudioSource>().clip = Host.Clip(1f);
			lanternPrefab.AddComponent<BoxCollider>();
			lanternPrefab.AddComponent<LampTrigger>();
			dieSound = Obj("dieSound").AddComponent<AudioSource>();
			dieSound.clip = Host.Clip(1f);
			dieSound.gameObject.AddComponent<DieSound>();
			DashBoard board = Obj("dashBoard").AddComponent<DashBoard>();
			board.backgroundGM = Off("back");
			board.restartGM = Off("restart");
			board.goMenuGM = Off("menu");
			board.TextGM = Off("text");
			if (more != null) more();
		});
		Host.Step();
	}

	protected GameObject Lantern() { return (GameObject)Object.Instantiate(lanternPrefab); }

	protected void Touch(GameObject g) { g.SendMessage("OnCollisionEnter", new Collision(playerCollider)); }

	protected void Blast(GameObject g) { g.SendMessage("OnTriggerEnter", shield); }

	/// <summary>Whether the damage kills (the die sound starts).</summary>
	protected bool Kills(float damage)
	{
		health.GetDamage(damage, false);
		// Death is judged only by whether the die sound is playing after the damage is applied.
		return dieSound.isPlaying;
	}

	protected static string Saved()
	{
		string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		// Returns an empty string when nothing has been saved yet, so a Contains check fails
		// instead of throwing.
		return File.Exists(file) ? File.ReadAllText(file) : "";
	}
}
