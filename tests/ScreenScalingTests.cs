/*
 * Sets a 640×400 screen, half the 1280×800 layout, and checks that the resize scripts and
 * TextLabelGUI halve rects, offsets and font sizes. It also checks that the left menu scrolls for
 * a touch at x 100 but not at x 200, and that GUI boxes anchored to a corner are placed in layout
 * coordinates and then halved by GUI.matrix.
 */
using UnityEngine;
using Xunit;

/// <summary>U1: on a 640×400 screen the scripts scale the 1280×800 layout by a half.</summary>
public class ScreenScalingTests : Scene
{
	/// <summary>
	/// The base constructor runs first, so Host.Reset there does not undo these sizes.
	/// </summary>
	public ScreenScalingTests() { Screen.width = 640; Screen.height = 400; }

	static GUITexture Resized(ResizeTexture.Scale scale)
	{
		// Both scale modes turn (100, 60, 200, 80) into (50, 30, 100, 40).
		GameObject g = Button("texture", new Rect(100, 60, 200, 80));
		g.AddComponent<ResizeTexture>().scale = scale;
		return g.guiTexture;
	}

	[Fact]
	public void TexturesTextsAndFontsScale()
	{
		GUITexture vertical = null, stretched = null;
		GUIText text = null;
		Host.Load(() =>
		{
			vertical = Resized(ResizeTexture.Scale.Vertical);
			stretched = Resized(ResizeTexture.Scale.ScreenProporsion);
			text = Obj("text").AddComponent<ResizeText>().guiText;
			text.pixelOffset = new Vector2(100, 60);
			// Halving 41 gives 20.5, and the test expects 20.
			text.fontSize = 41;
		});
		var label = new TextLabelGUI { fontSize = 41 };
		label.setGUIStyle();
		Assert.Equal(new Rect(50, 30, 100, 40), vertical.pixelInset);
		Assert.Equal(new Rect(50, 30, 100, 40), stretched.pixelInset);
		Assert.Equal(new Vector2(50, 30), text.pixelOffset);
		Assert.Equal(20, text.fontSize);
		Assert.Equal(20, label.GetGUIStyle().fontSize);
	}

	[Fact]
	public void LeftMenuScrollsOnlyInsideItsScaledTouchArea()
	{
		GameObject menu = Obj("left menu");
		// The menu starts at y 1, so a scroll shows as y moving above 1.
		menu.transform.position = new Vector3(0, 1, 0);
		Host.Load(() =>
		{
			var left = menu.AddComponent<TouchScrollControlMenuLeft>();
			left.heightMenu = 1600;
			left.topPullScrollGM = left.bottomPullScrollGM = Button("pull marker", new Rect());
			left.menuLeftScroll = Obj("items", parent: menu);
		});
		// Each drag moves 40 px up from y 100. It raises the menu to 1.1 at x 100 and leaves it at
		// 1 at x 200.
		foreach (float x in new[] { 200f, 100f })
		{
			Host.SetTouches(Finger(x, 100, TouchPhase.Began));
			Host.Step();
			Host.SetTouches(Finger(x, 140, TouchPhase.Moved));
			Host.Step();
			Assert.Equal(x < 170 ? 1.1f : 1f, menu.transform.position.y, 4);
		}
	}

	[Fact]
	public void GuiBoxesAnchorInTheLayoutAndTheMatrixScalesThem()
	{
		CreditsScript credits = null;
		DashBoard dash = null;
		Host.Load(() =>
		{
			credits = Obj("credits").AddComponent<CreditsScript>();
			credits.container.location = ScrollablBoxGUI.Point.TopRight;
			// Anchored top right with a 100-wide box: 1280 - 40 - 100 gives x 1140, and the offset
			// gives y 20.
			credits.container.offsetBox = new Vector2(-40, 20);
			Obj("alert", "popUpAlert").AddComponent<PopUpAlert>();
			Obj("lamps", "lampsCounter").AddComponent<LampsCounter>();
			Obj("points", "pointsCounter").AddComponent<PointsCounter>();
			TimeCounter clock = Obj("clock", "timeCounter").AddComponent<TimeCounter>();
			clock.minuteUnits = clock.secondUnits = Obj("digits").AddComponent<GUIText>();
			dash = Obj("results").AddComponent<DashBoard>();
			dash.backgroundGM = dash.restartGM = dash.goMenuGM = dash.TextGM = Obj("panel");
			dash.positionResults.location = PositionGUIText.Point.BottomRight;
			// Anchored bottom right with a 100-high box: 800 - 20 - 100 gives y 680.
			dash.positionResults.offsetBox = new Vector2(-40, -20);
		});
		dash.SendMessage("GameDashBoard");
		Host.Step();

		Assert.Equal(new Rect(1140, 20, 100, 100), credits.container.GetPosition());
		Assert.Equal(new Rect(1140, 680, 100, 100), dash.positionResults.GetPosition());
		// The matrix halves layout points, so (1140, 680) becomes (570, 340).
		Assert.Equal(new Vector3(570, 340, 0), GUI.matrix.MultiplyPoint3x4(new Vector3(1140, 680, 0)));
	}
}
