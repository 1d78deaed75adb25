/*
 * Tests drive a TouchTextureCTRL with simulated finger phases and check the callbacks it sends and
 * the texture it shows. Build puts one button and a Recorder on the same object and runs one
 * frame. Each test then sets touches, steps once per phase and compares the recorded call sequence
 * or the texture name.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>U2: touch buttons report press, click and release, and swap their textures.</summary>
public class TouchButtonTests : Scene
{
	/// <summary>
	/// The tests never call these methods directly, so every entry in the list comes from the
	/// button, in the order it arrives.
	/// </summary>
	class Recorder : MonoBehaviour
	{
		public List<string> calls = new List<string>();
		void TouchPhaseBegan() { calls.Add("Began"); }
		void TouchPhaseClick() { calls.Add("Click"); }
		void TouchPhaseEnded() { calls.Add("Ended"); }
	}

	Recorder recorder;
	TouchTextureCTRL button;

	/// <summary>
	/// Both components go on the same object inside Host.Load, and one Step follows so the scene
	/// has run once before any touch is set.
	/// </summary>
	void Build(TouchTextureCTRL.DeadSpaceType type)
	{
		Host.Load(() =>
		{
			GameObject g = Button("button", new Rect(100, 100, 200, 100));
			button = g.AddComponent<TouchTextureCTRL>();
			button.deadSpaceType = type;
			recorder = g.AddComponent<Recorder>();
		});
		Host.Step();
	}

	[Fact]
	public void TapGivesBeganClickEnded()
	{
		Build(TouchTextureCTRL.DeadSpaceType.Both);
		Tap(150, 150);
		Assert.Equal(new[] { "Began", "Click", "Ended" }, recorder.calls);
	}

	[Fact]
	public void DragPastTheDeadSpaceReleasesWithoutClick()
	{
		// With a vertical dead space, a move of 10 units (y 150 to 160) is expected to drop the
		// click but still end the press.
		Build(TouchTextureCTRL.DeadSpaceType.Vertical);
		Host.SetTouches(Finger(150, 150, TouchPhase.Began));
		Host.Step();
		Host.SetTouches(Finger(150, 160, TouchPhase.Moved));
		Host.Step();
		Host.SetTouches(Finger(150, 160, TouchPhase.Ended));
		Host.Step();
		Assert.Equal(new[] { "Began", "Ended" }, recorder.calls);
	}

	[Fact]
	public void HorizontalDeadSpaceIgnoresVerticalDrag()
	{
		// The expected click shows that a 20-unit vertical move does not cancel this dead-space
		// type.
		Build(TouchTextureCTRL.DeadSpaceType.Horizzontal);
		Host.SetTouches(Finger(150, 150, TouchPhase.Began));
		Host.Step();
		Host.SetTouches(Finger(150, 170, TouchPhase.Moved));
		Host.Step();
		Host.SetTouches(Finger(150, 170, TouchPhase.Ended));
		Host.Step();
		Assert.Equal(new[] { "Began", "Click", "Ended" }, recorder.calls);
	}

	[Fact]
	public void FingerSlidingOntoFullTextureButtonPressesIt()
	{
		Build(TouchTextureCTRL.DeadSpaceType.FullTexture);
		// The finger starts at x 50, outside the button rect (x 100 to 300), and only Began is
		// expected once it slides in to x 150.
		Host.SetTouches(Finger(50, 150, TouchPhase.Began));
		Host.Step();
		Host.SetTouches(Finger(150, 150, TouchPhase.Moved));
		Host.Step();
		Assert.Equal(new[] { "Began" }, recorder.calls);
	}

	[Fact]
	public void TextureSwapsFromOffToOnAndBack()
	{
		// The assertions read only texture names, so each file holds a single byte.
		string folder = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Textures", "TestButtons");
		Directory.CreateDirectory(folder);
		File.WriteAllBytes(Path.Combine(folder, "stats-on.png"), new byte[] { 0 });
		File.WriteAllBytes(Path.Combine(folder, "stats-off.png"), new byte[] { 0 });
		Build(TouchTextureCTRL.DeadSpaceType.Both);
		button.subFolderTexture = "TestButtons";
		button.guiTexture.texture = Resources.Load("Textures/TestButtons/stats-off") as Texture;

		Host.SetTouches(Finger(150, 150, TouchPhase.Began));
		Host.Step();
		Assert.Equal("stats-on", button.guiTexture.texture.name);
		Host.SetTouches(Finger(150, 150, TouchPhase.Ended));
		Host.Step();
		Assert.Equal("stats-off", button.guiTexture.texture.name);
	}
}
