/*
 * Tests drive the voxel editor through a simulated host: scenes are built, time advances with
 * Host.Run and Host.Frame, and taps come through LeanTouch. Each test ends by asserting no
 * exceptions were recorded.
 */
using System.Linq;
using Lean;
using PicaVoxel;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class VoxelEditorTests : SceneTest
{
	static readonly Vector2 centre = new Vector2(640, 360);

	// The voxel the centre ray meets first: the middle of the edited car's near face.
	static VoxelState Hit(Volume v) { return v.GetVoxelAtWorldPosition(new Vector3(0, 0, 8.1f)).Value.State; }

	[Fact]
	public void LoadVoxelEditorStoresTheShownCarAndOpensTheEditorOnItASecondLater()
	{
		Host.AddScene("MainMenu", MainMenuScene.Build);
		Host.AddScene("VoxelEditor", () => Scenes.VoxelEditor());
		MainMenuScene.Build();
		PlayerPrefs.SetInt("CarIndex", 1);
		Showroom.Instance.SpawnCar();
		Object.FindObjectOfType<EditorMenuHelper>().LoadVoxelEditor();
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("editingVehicleIndex"), Advertisement.Shown.Count));
		// The menu is still loaded at 0.98 s and level 1 by 1.02 s, so the switch comes about one
		// second after the call.
		Host.Run(0.98f);
		Assert.Equal(0, Application.loadedLevel);
		Host.Run(0.04f);
		Assert.Equal(1, Application.loadedLevel);
		Host.Frame();
		Assert.Equal("Car1(Clone)", Object.FindObjectOfType<VoxelEditorManager>().editedVolume.transform.parent.name);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TapsApplyTheActiveActionAtTheTappedVoxelThenCoolDown()
	{
		var tap = Scenes.VoxelEditor();
		tap.vem.activeClickAction = VoxelEditorManager.ClickAction.Remove;
		tap.SetTapBool(true);
		Host.Run(0.3f);
		Volume v = tap.vem.editedVolume;
		// At 0.3 s this tap is ignored; the next, at 0.34 s, removes the voxel.
		LeanTouch.Tap(centre, false);
		Assert.Equal(VoxelState.Active, Hit(v));
		Host.Run(0.04f);
		LeanTouch.Tap(centre, false);
		Assert.Equal(VoxelState.Inactive, Hit(v));
		tap.vem.activeClickAction = VoxelEditorManager.ClickAction.Add;
		Host.Run(0.6f);
		// 0.6 s after the removal a tap is still ignored; at 0.7 s Add restores the voxel.
		LeanTouch.Tap(centre, false);
		Assert.Equal(VoxelState.Inactive, Hit(v));
		Host.Run(0.1f);
		LeanTouch.Tap(centre, false);
		Assert.Equal(VoxelState.Active, Hit(v));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TapsOverTheUiOffTheCarOnAFullFaceOrAfterTapsAreOffChangeNothing()
	{
		var tap = Scenes.VoxelEditor();
		tap.vem.activeClickAction = VoxelEditorManager.ClickAction.Remove;
		tap.SetTapBool(true);
		Host.Run(0.34f);
		Volume v = tap.vem.editedVolume;
		// True marks this tap as over the UI; the origin tap misses the car.
		LeanTouch.Tap(centre, true);
		LeanTouch.Tap(Vector2.zero, false);
		Host.Run(0.7f);
		tap.vem.activeClickAction = VoxelEditorManager.ClickAction.Add;
		// Add on an already active voxel changes nothing.
		LeanTouch.Tap(centre, false);
		Host.Run(0.7f);
		tap.vem.activeClickAction = VoxelEditorManager.ClickAction.Remove;
		tap.SetTapBool(false);
		Host.Run(0.34f);
		LeanTouch.Tap(centre, false);
		// Every voxel still active shows none of the four taps had an effect.
		Assert.True(v.Voxels.All(x => x.State == VoxelState.Active));
		Assert.Empty(Host.Exceptions);
	}
}
