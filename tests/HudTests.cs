/*
 * Checks HUD and control helpers around a small car scene: the interior camera toggle,
 * parking-sensor alerts, speed label, brake lights, blob shadows, control-mode buttons, a screen
 * fade and chunk-picking mesh colliders. Most tests build the car with Scenes.HudScene and read
 * components back after simulated frames. The control-mode test builds its objects through
 * MainMenuScene.Add and runs no frames.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : SceneTest
{
	[Fact]
	public void InteriorCamToggleSwitchesBetweenInteriorAndChaseCamera()
	{
		var car = Scenes.HudScene();
		var ic = InteriorCamera.I;
		var cam = ic.interiorCamObject.transform;
		// The interior camera is not yet under the car at 0.5 s. One frame later it sits at (10,
		// 1, 0.5) as the car's child, still inactive.
		Host.Run(0.5f);
		Assert.NotSame(car.transform, cam.parent);
		Host.Frame();
		Assert.Equal((new Vector3(10, 1, 0.5f), car.transform), (cam.position, cam.parent));
		Assert.False(cam.gameObject.activeSelf);
		// Each toggle flips four things together: the interior camera object, the chase
		// VehicleCamera, the main camera object and icam.
		ic.interiorCamToggle();
		Assert.Equal((true, false, false, true), (cam.gameObject.activeSelf, ic.mainCamObjectParent.GetComponent<VehicleCamera>().enabled, ic.mainCamObject.activeSelf, ic.icam));
		ic.interiorCamToggle();
		Assert.Equal((false, true, true, false), (cam.gameObject.activeSelf, ic.mainCamObjectParent.GetComponent<VehicleCamera>().enabled, ic.mainCamObject.activeSelf, ic.icam));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SensorsBlinkTheirAlertThreeTimesInInteriorViewOffTheParkingSpot()
	{
		GameObject car = null;
		Host.AddScene("MainMenu", null);
		Host.AddScene("Parking", () => car = Scenes.HudScene());
		// Index 1 is expected to load Parking, the second scene added, and car is captured when
		// that scene builds.
		Application.LoadLevel(1);
		Host.Run(0.6f);
		var ui = Object.FindObjectOfType<UIAlerts>();
		Collider left = car.transform.Find("Left").GetComponent<Collider>(), wall = new GameObject("Wall", typeof(BoxCollider)).GetComponent<Collider>(), spot = new GameObject("Spot", typeof(BoxCollider)).GetComponent<Collider>();
		spot.gameObject.tag = "ParkingSpot";
		// The left sensor first touches a wall in chase view. In interior view, touching an object
		// tagged ParkingSpot leaves the alert off.
		Host.BeginContact(left, wall);
		InteriorCamera.I.interiorCamToggle();
		Host.BeginContact(left, spot);
		Assert.False(ui.left.enabled);
		Host.BeginContact(left, wall);
		int blinks = 0;
		// Counts off-to-on edges of the left alert until two simulated seconds have passed.
		// Exactly three blinks are expected, with both alerts off at the end.
		for (bool was = false; Time.time < 2; Host.Frame()) { if (ui.left.enabled && !was) blinks++; was = ui.left.enabled; }
		Assert.Equal(3, blinks);
		Assert.False(ui.left.enabled || ui.up.enabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SpeedLabelBrakeLightsAndShadowFollowTheCar()
	{
		var car = Scenes.HudScene();
		var ai = new GameObject("AI");
		new GameObject("BlobShadow").transform.SetParent(ai.transform);
		var aiBlob = ai.AddComponent<BlobFollow>();
		var bl = car.GetComponent<EVP_BrakeLights>();
		bl.intensity = 2;
		// 10.3 m/s backward is 10.3 × 3.6 = 37.08 km/h, shown whole as 37, so the label uses the
		// speed's size regardless of direction.
		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -10.3f);
		Host.Frame();
		Assert.Equal("Speed: 37 km/h", Object.FindObjectOfType<SpeedUI>().speedLabel.text);
		Assert.False(bl.leftBrake.enabled || bl.rightBrake.enabled);
		car.GetComponent<EVP.VehicleController>().brakeInput = 1;
		// Brake input 1 lights both lamps at the set intensity 2, and release brings them to 0.
		// The car's blob sits 3 above the car at (1, 5, 3), while the AI's BlobShadow child lands
		// at (1, 2, 3) and is detached.
		car.transform.position = ai.transform.position = new Vector3(1, 2, 3);
		Host.Frame();
		Assert.Equal((true, true, 2f, 2f), (bl.leftBrake.enabled, bl.rightBrake.enabled, bl.leftBrake.intensity, bl.rightBrake.intensity));
		Assert.Equal((new Vector3(1, 5, 3), new Vector3(1, 2, 3)), (car.GetComponent<BlobFollow>().blob.transform.position, aiBlob.blob.transform.position));
		Assert.Null(aiBlob.blob.transform.parent);
		car.GetComponent<EVP.VehicleController>().brakeInput = 0;
		Host.Frame();
		Assert.Equal((0f, 0f), (bl.leftBrake.intensity, bl.rightBrake.intensity));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ControlButtonsSwitchPanelsFlagsAndTheWheel()
	{
		var ti = MainMenuScene.Add<TiltInput>("TiltInput");
		ti.sw = MainMenuScene.Add<SteeringWheel>("SteeringWheel");
		var mode = new GameObject("Controls").AddComponent<SetControlMode>();
		mode.ti = ti;
		// Tilt shows only the tilt panel and clears the arrow flag.
		mode.SetTilt(true);
		Assert.Equal((true, false, true, false, false), (ti.useTilt, ti.useArrows, ti.tiltControls.activeSelf, ti.wheelControls.activeSelf, ti.arrowControls.activeSelf));
		// Arrows hide the tilt and wheel panels and disable the wheel image.
		mode.SetArrows();
		Assert.Equal((false, true, false, true, false, false), (ti.useTilt, ti.useArrows, ti.wheelControls.activeSelf, ti.arrowControls.activeSelf, ti.sw.steeringWheel.enabled, ti.tiltControls.activeSelf));
		mode.SetTilt(true);
		// Turning tilt off after tilt brings back the wheel panel with its image enabled, and both
		// flags are false.
		mode.SetTilt(false);
		Assert.Equal((false, false, true, false, true, false), (ti.useTilt, ti.useArrows, ti.wheelControls.activeSelf, ti.arrowControls.activeSelf, ti.sw.steeringWheel.enabled, ti.tiltControls.activeSelf));
	}

	[Fact]
	public void FadeTurnsTheImageClearOrOpaqueAndSmartColliderTakesTheChosenChunk()
	{
		var fade = new GameObject("Fade", typeof(Image)).AddComponent<FadeOutIn>();
		var img = fade.GetComponent<Image>();
		// Each fade finishes within one test frame: fading out leaves alpha 0, and fading in
		// leaves alpha at least 1 with its flag cleared.
		fade.isFadingOut = true;
		Host.Frame();
		Assert.Equal(0, img.color.a);
		fade.isFadingIn = true;
		Host.Frame();
		Assert.True(img.color.a >= 1 && !fade.isFadingIn);
		var chunks = new GameObject("Chunks");
		var meshes = new[] { new Mesh(), new Mesh() };
		foreach (var m in meshes)
		{
			var c = new GameObject("Chunk", typeof(MeshFilter));
			c.GetComponent<MeshFilter>().sharedMesh = m;
			c.transform.SetParent(chunks.transform);
		}
		// Both colliders keep an empty mesh until just after one second. Then the front one takes
		// the second chunk's mesh and the back one the first's.
		SmartCollider front = Smart(chunks, true), back = Smart(chunks, false);
		Host.Run(0.98f);
		Assert.Null(front.GetComponent<MeshCollider>().sharedMesh);
		Host.Run(0.04f);
		Assert.Equal((meshes[1], meshes[0]), (front.GetComponent<MeshCollider>().sharedMesh, back.GetComponent<MeshCollider>().sharedMesh));
		Assert.Empty(Host.Exceptions);
	}

	static SmartCollider Smart(GameObject chunks, bool isFront)
	{
		var s = new GameObject("Collider", typeof(MeshCollider)).AddComponent<SmartCollider>();
		s.chunkContainer = chunks;
		s.isFront = isFront;
		return s;
	}
}
