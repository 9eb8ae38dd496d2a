/*
 * Tests the magazine page tools. These are page areas (AreaHandler), their hover overlay and
 * clicks, and the AreaTypePanel used while drawing areas. Panel builds the panel's root, remove
 * button, game toggle and two image fields. Alpha reads the overlay alpha of an area's renderer.
 * The tests cover page metadata loading, the image-click event, opening a game through the Intro,
 * and removing a drawn area. They also cover how the panel reports its rectangle, area type and
 * image names.
 */
using EduUtils.Interface.Navigation;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PageTests {
	/// <summary>
	/// Each test calls this before it drives areas, so the areas find a panel in the scene.
	/// </summary>
	static AreaTypePanel Panel() {
		var panel = Build.Add<AreaTypePanel>("Panel");
		panel._root = Build.Obj("Root", panel.transform);
		panel._removeButton = Build.Add<Button>("Remove");
		panel._gameToggle = Build.Add<Toggle>("Game");
		panel._imageFields = new[] { Build.Add<InputField>("Left"), Build.Add<InputField>("Right") };
		return panel;
	}

	static float Alpha(AreaHandler area) { return area.areaRenderer.color.a; }

	[Fact]
	public void PageAreasShowTheirOverlayAndOpenTheirGameOrImage() {
		Build.World("VirtualRevista");
		Panel();
		// Page 0 must load and yield two areas: area 0 opens a game and area 1 is an image.
		Assert.True(PageController.Instance.LoadPageMetadata(0));
		AreaHandler[] areas = PageController.Instance._areaHandlers;
		Assert.Equal(2, areas.Length);

		Host.Hover(areas[0].gameObject, true);
		// Hovering shows the overlay at alpha 0.2, and leaving drops it back to 0.
		Assert.Equal(0.2f, Alpha(areas[0]));
		Host.Hover(areas[0].gameObject, false);
		Assert.Equal(0f, Alpha(areas[0]));

		int[] image = null;
		areas[1].OnImageClick += (page, index) => image = new[] { page, index };
		Host.Click(areas[1].gameObject);
		// The image event must pass page 2 and index 2 for this area.
		Assert.Equal(new[] { 2, 2 }, image);

		Host.Click(areas[0].gameObject);
		Assert.Equal("Intro", Build.Scene);
		// A game area stores the game name and its left and right image names in LoadHelper before
		// the Intro scene opens.
		Assert.Equal(new[] { "Fisa1Game1", "Fisa1Game1_left", "Fisa1Game1_right" },
			new[] { LoadHelper.selectedGameName, LoadHelper._leftImage, LoadHelper._rightImage });
		// The navigator keeps the magazine scene as the previous scene, so the game flow can
		// return to it.
		Assert.Equal("VirtualRevista", Navigator.getInstance().previouseScene);
	}

	[Fact]
	public void AnUnnumberedAreaIsRemovedByAClickAndTheEditedOneIgnoresThePointer() {
		Build.World();
		Panel();
		// Both areas get the same full-unit rectangle, so the setup gives no difference in size or
		// place between them.
		var definition = new PageAreaDefinition { area = new Rect(0f, 0f, 1f, 1f) };
		var drawn = Build.Add<AreaHandler>("Drawn");
		drawn.Init(definition);
		var edited = Build.Add<AreaHandler>("Edited");
		edited.Init(definition);
		bool removed = false;
		drawn.OnAreaDestroy += () => removed = true;

		// isEnabled is static, so the finally block resets it even if a hover throws, and later
		// tests never see it still on.
		DrawManager.isEnabled = true;
		try {
			Host.Hover(edited.gameObject, true);
			Host.Hover(drawn.gameObject, true);
		} finally { DrawManager.isEnabled = false; }
		// The area hovered first must keep alpha 0, while the other one must show the 0.2 overlay.
		Assert.Equal(0f, Alpha(edited));
		Assert.Equal(0.2f, Alpha(drawn));

		Host.Click(drawn.gameObject);
		Assert.True(removed);
		// The check uses Unity's overloaded ==, which treats a destroyed component as null.
		Assert.True(drawn == null);
	}

	[Fact]
	public void ThePanelRemovesTheShownRectangleAndReadsItsFields() {
		Build.World();
		AreaTypePanel panel = Panel();
		var area = Build.Add<AreaHandler>("Area");
		panel._areaHandler = area;
		var rect = Build.Add<DrawRectController>("Rect");
		Host.Run(0.02f);
		DrawRectController removedRect = null;
		AreaHandler removedArea = null;
		panel.OnDrawRectRemove += (r, a) => { removedRect = r; removedArea = a; };

		// Show takes the rectangle, and the remove button must then raise OnDrawRectRemove with
		// that rectangle and the panel's _areaHandler, and hide _root.
		panel.Show(rect);
		panel._removeButton.onClick.Invoke();
		Assert.Same(rect, removedRect);
		Assert.Same(area, removedArea);
		Assert.False(panel._root.activeSelf);

		// The game toggle picks the type: on gives GAME and off gives IMAGE.
		panel._gameToggle.isOn = true;
		Assert.Equal(PageAreaType.GAME, panel.GetAreaType());
		panel._gameToggle.isOn = false;
		Assert.Equal(PageAreaType.IMAGE, panel.GetAreaType());
		panel._imageFields[0].text = "a";
		panel._imageFields[1].text = "b";
		// GetImages returns the two field texts in the order of the fields: left, then right.
		Assert.Equal(new[] { "a", "b" }, panel.GetImages());
	}
}
