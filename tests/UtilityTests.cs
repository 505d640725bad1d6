/*
 * Tests cover standalone pieces: mouse and touch camera panning, mesh denting on collision, health
 * bars, AnoCrypt and its hex helpers, Julian days, the GUI scaler, DataTable rows, Keep, gamepad
 * mapping and the routine runner. Each test builds its objects directly and sets Input, Screen or
 * Application fields. It then advances time with Host.Frame or Host.Run and reads the results
 * back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jalvivio.Security;
using QuareDor;
using QuareDor.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UtilityTests : Stage
{
	private static SmoothMousePan Pan(SmoothMousePan.MovementAxes axes)
	{
		// An EventSystem must exist because the pan consults EventSystem.current, which the tests
		// toggle through pointerOverGameObject.
		new GameObject("EventSystem").AddComponent<EventSystem>();
		SmoothMousePan pan = new GameObject("Camera").AddComponent<SmoothMousePan>();
		pan.axes = axes;
		return pan;
	}

	/// <summary>
	/// Holds the left button at x with both mouse axes at 1 for the given number of frames. Per the
	/// next test, x = 100 falls in the ignore zone and x = 800 does not.
	/// </summary>
	private static void Drag(float x, int frames)
	{
		Input.mousePosition = new Vector3(x, 400, 0);
		Input.SetMouseButton(0, true);
		Input.SetAxis("Mouse X", 1);
		Input.SetAxis("Mouse Y", 1);
		for (int i = 0; i < frames; i++)
		{
			Host.Frame();
		}
	}

	[Fact]
	public void DraggingTheMouseMovesTheCameraAgainstTheDragWithinItsBounds()
	{
		SmoothMousePan pan = Pan(SmoothMousePan.MovementAxes.MouseXAndY);
		// Lowering minimumY to -5 exposes the bound: five frames push z to its -5 limit while x
		// moves negative, against the positive mouse axis, and y stays 0.
		pan.minimumY = -5;

		Drag(800, 5);

		Vector3 position = pan.transform.position;
		Assert.InRange(position.x, -75, -20);
		Assert.InRange(position.z, -5, -4.99f);
		Assert.Equal(0, position.y);

		// Releasing the button over UI leaves the camera able to coast on. After a second it moved
		// at most 20 further, and only in the same negative direction.
		EventSystem.current.pointerOverGameObject = true;
		Input.SetMouseButton(0, false);
		Host.Frame();
		EventSystem.current.pointerOverGameObject = false;
		Host.Run(1);
		Assert.InRange(pan.transform.position.x, position.x - 20, position.x);
	}

	[Fact]
	public void TheCameraStaysOverUiOrInTheIgnoreZoneAndEachAxisModeMovesOneAxis()
	{
		SmoothMousePan pan = Pan(SmoothMousePan.MovementAxes.MouseXAndY);
		Drag(100, 3);
		// At x = 100 the drag sits in the ignore zone; below, the drag at 800 is ignored because
		// the pointer is over UI.
		Assert.Equal(Vector3.zero, pan.transform.position);
		EventSystem.current.pointerOverGameObject = true;
		Drag(800, 3);
		Assert.Equal(Vector3.zero, pan.transform.position);

		pan.axes = SmoothMousePan.MovementAxes.MouseX;
		EventSystem.current.pointerOverGameObject = false;
		Drag(800, 3);
		Assert.True(pan.transform.position.x < 0);
		Assert.Equal(0, pan.transform.position.z);

		pan.transform.position = Vector3.zero;
		pan.axes = SmoothMousePan.MovementAxes.MouseY;
		Drag(800, 3);
		Assert.Equal(0, pan.transform.position.x);
		Assert.True(pan.transform.position.z < 0);
	}

	[Fact]
	public void OnAndroidATouchSwipeGlidesOnAfterTheFingerLiftsThenStops()
	{
		Application.platform = RuntimePlatform.Android;
		SmoothMousePan pan = Pan(SmoothMousePan.MovementAxes.MouseX);
		// A one-frame swipe of -30 moves the camera positive. After the touches clear, it glides
		// further, then stops within a second, so the extra 0.2 s leaves x unchanged.
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(800, 400), deltaPosition = new Vector2(-30, 0), deltaTime = 0.02f } };
		Host.Run(0.1f);
		Input.touches = new Touch[0];
		float lifted = pan.transform.position.x;

		Host.Run(0.1f);
		float glided = pan.transform.position.x;
		Host.Run(1);
		float stopped = pan.transform.position.x;
		Host.Run(0.2f);

		Assert.True(lifted > 0);
		Assert.True(glided > lifted);
		Assert.Equal(stopped, pan.transform.position.x);
	}

	[Fact]
	public void ACollisionPushesInTheVerticesNearItsContact()
	{
		MeshDeform deform = new GameObject("Box").AddComponent<MeshDeform>();
		deform.relativeVelocity = new Vector3(0, 0, 2);
		GameObject wall = new GameObject("Wall");
		wall.transform.position = new Vector3(11, 0, 0);
		wall.transform.LookAt(new Vector3(11, 0, -1), Vector3.up);
		Mesh mesh = new Mesh();
		mesh.vertices = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 1), new Vector3(0, 0, 5) };
		wall.AddComponent<MeshFilter>().mesh = mesh;
		Collider collider = wall.AddComponent<Collider>();

		deform.SendMessage("OnCollisionEnter", new Collision(collider, new ContactPoint(new Vector3(11, 0, 0), Vector3.forward)));

		// Vertices near the contact are pushed in, z 0 to 1 and z 1 to 1.5, while the vertex at z
		// 5 stays. Within a second the box itself ends at (0, 0, 2).
		Assert.Equal(new[] { new Vector3(0, 0, 1), new Vector3(0, 0, 1.5f), new Vector3(0, 0, 5) }, mesh.vertices);
		Host.Run(1);
		Assert.Equal(new Vector3(0, 0, 2), deform.transform.position);
		NoExceptions();
	}

	[Fact]
	public void AHealthBarTakesPowerOffItsHpShowsOnDamageAndFacesTheCamera()
	{
		GameObject camera = new GameObject("Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameWorldLevel.power = 2;
		GameObject bar = new GameObject("HealthBar");
		// The bar stays inactive while HP and slider are wired, so its startup code runs only
		// after both are set.
		bar.SetActive(false);
		HealthBar health = bar.AddComponent<HealthBar>();
		health.HP = 3;
		GameObject fill = new GameObject("Fill");
		fill.transform.parent = bar.transform;
		health.slider = fill.AddComponent<Slider>();
		bar.SetActive(true);
		Host.Frame();

		// HP 3 with power 2 becomes 2, so power is taken off. After one damage the slider reads
		// 0.5, one of two points left.
		Assert.Equal(2, health.HP);
		Assert.False(fill.activeSelf);
		// Facing the camera here means the bar's forward points back along -z.
		Assert.Equal(-Vector3.forward, bar.transform.rotation * Vector3.forward);
		health.AddDamage();
		Assert.True(fill.activeSelf);
		Assert.Equal(0.5f, health.slider.value);

		GameWorldLevel.power = 9;
		HealthBar strong = new GameObject("Strong").AddComponent<HealthBar>();
		new GameObject("Fill").transform.parent = strong.transform;
		Host.Frame();
		// With power 9, the default bar ends at HP 1.
		Assert.Equal(1, strong.HP);
	}

	[Fact]
	public void AnoCryptRoundTripsTextTheSameWayEachTimeAndConvertsHex()
	{
		AnoCrypt crypt = new AnoCrypt();

		string secret = crypt.Encrypt("0-9 héllo");

		Assert.NotEqual("0-9 héllo", secret);
		Assert.Equal("0-9 héllo", crypt.Decrypt(secret));
		// Equal input encrypts to equal output, which lets Stage find player rows by the encrypted
		// device id.
		Assert.Equal(secret, crypt.Encrypt("0-9 héllo"));
		Assert.Equal("0AFF10", crypt.ConvertSaltToHex(new byte[] { 0x0A, 0xFF, 0x10 }));
		Assert.Equal(new byte[] { 0x0A, 0xFF, 0x10 }, AnoCrypt.ConvertHexToByteArray("0AFF10"));
	}

	[Fact]
	public void AnoCryptRefusesEmptyTextAndAnOddHexDigitCount()
	{
		AnoCrypt crypt = new AnoCrypt();

		Assert.Throws<ArgumentNullException>(() => crypt.Encrypt(string.Empty));
		// Assert.Throws matches the exact type, so the odd digit count must raise a plain
		// Exception, not a subclass.
		Assert.Throws<Exception>(() => AnoCrypt.ConvertHexToByteArray("ABC"));
	}

	[Fact]
	public void JulianDayCountsFromNoonOfItsEpoch()
	{
		// Noon on 1 January 2000 is Julian day 2451545.0, the J2000 epoch.
		Assert.Equal(2451545.0, new JulianDay().getJulianDay(new DateTime(2000, 1, 1, 12, 0, 0)));
	}

	[Fact]
	public void GuiSizerFitsTheDesignToTheScreenAndEndRestoresTheMatrix()
	{
		Screen.width = 1280;
		Screen.height = 1024;
		GUISizer.BeginGUI(800, 600, true);
		// 1280x1024 against 800x600 gives scale min(1.6, 1.707) = 1.6. Height 600 × 1.6 = 960
		// leaves 64, split as offset.y 32.
		Assert.Equal(1.6f, GUISizer.scale, 4);
		Assert.Equal(32, GUISizer.offset.y, 3);
		Matrix4x4 fitted = Matrix4x4.identity;
		fitted.SetTRS(GUISizer.offset, Quaternion.identity, Vector3.one * GUISizer.scale);
		Assert.Equal(fitted, GUI.matrix);
		GUISizer.EndGUI();
		Assert.Equal(Matrix4x4.identity, GUI.matrix);

		Screen.width = 1920;
		Screen.height = 1080;
		GUISizer.BeginGUI(800, 600, true);
		GUISizer.EndGUI();
		// Here min(2.4, 1.8) = 1.8, so width 1440 leaves 480, split as offset.x 240. Scale and
		// offset stay set after EndGUI. Passing false keeps the offset at 0.
		Assert.Equal(1.8f, GUISizer.scale, 4);
		Assert.Equal(240, GUISizer.offset.x, 3);
		GUISizer.BeginGUI(800, 600, false);
		GUISizer.EndGUI();
		Assert.Equal(0, GUISizer.offset.x);
	}

	[Fact]
	public void ADataTableRowTakesOneValueAColumn()
	{
		DataTable table = new DataTable();
		table.Columns.Add("level");
		table.Columns.Add("score");

		table.AddRow(new object[] { "0-1", 450 });

		Assert.Equal(450, table[0]["score"]);
		// A missing column reads as null, and a short row throws without being added.
		Assert.Null(table[0]["missing"]);
		Assert.Throws<IndexOutOfRangeException>(() => table.AddRow(new object[] { "0-2" }));
		Assert.Single(table.Rows);
	}

	[Fact]
	public void KeepHoldsItsObjectAcrossALevelLoad()
	{
		GameObject kept = new GameObject("Kept");
		kept.AddComponent<Keep>();
		GameObject other = new GameObject("Other");
		Host.Frame();

		Application.LoadLevel("LevelSelectorScene");
		Host.Frame();

		Assert.True(kept);
		// Only the object without Keep is destroyed on the frame after LoadLevel.
		Assert.False(other);
	}

	[Fact]
	public void PadNamesPickTheirLayoutAndButtonsReportTheirEdges()
	{
		Input.joystickNames = new[] { "XBOX 360 For Windows", "NVIDIA Corporation NVIDIA Controller v01" };
		PadController pad = new PadController();
		pad.Start();

		// Pad 1 uses the first name's layout and pad 2 the second's, so different axes both mean
		// UP. isPressed holds only for the first update down, and isReleased for the update it
		// returns to 0.
		Input.SetAxis("1_7th axis", 1);
		Input.SetAxis("2_6th axis", -1);
		pad.Update();
		Assert.True(pad.isDown(0, ControllerButtons.UP));
		Assert.True(pad.isDown(1, ControllerButtons.UP));
		Assert.True(pad.isPressed(ControllerButtons.UP));
		pad.Update();
		Assert.False(pad.isPressed(ControllerButtons.UP));
		Assert.True(pad.isDown(ControllerButtons.UP));
		Input.SetAxis("1_7th axis", 0);
		Input.SetAxis("2_6th axis", 0);
		pad.Update();
		Assert.True(pad.isReleased(ControllerButtons.UP));
		Assert.True(pad.isNameConnected("NVIDIA"));
		Assert.True(pad.KnownPad(0));

		Input.SetAxis("1_X axis", 0.7f);
		Input.SetAxis("2_X axis", 0.6f);
		pad.Update();
		// Without a pad number, analogs across pads add up and are held to 1: 0.7 + 0.6 reads 1,
		// and 0.7 − 0.7 reads 0.
		Assert.Equal(1, pad.getAnalog(ControllerAnalogs.LEFTX));
		Input.SetAxis("2_X axis", -0.7f);
		pad.Update();
		Assert.Equal(0, pad.getAnalog(ControllerAnalogs.LEFTX), 4);
	}

	[Fact]
	public void PadCountLeavesOutEmptyNamesOnceAPadWasSeen()
	{
		Input.joystickNames = new[] { string.Empty, string.Empty };
		PadController pad = new PadController();
		pad.Start();
		// With no name seen yet, both empty entries count. Once a named pad appears, empty names
		// are left out, giving 1.
		Assert.Equal(2, pad.PadCount());

		Input.joystickNames = new[] { "Gamepad", string.Empty };
		pad.Update();
		Assert.Equal(1, pad.PadCount());
	}

	[Fact]
	public void PadsPastFourAreLeftOutAndAnUnlistedPadIsReadAsGenericWithFilteredAnalogs()
	{
		// Only four of the five names are kept. The unlisted first name is read as generic, and
		// its 0.1 analog is filtered to 0.
		Input.joystickNames = new[] { "Moga Pro", "Gamepad", "Gamepad", "Gamepad", "Gamepad" };
		PadController pad = new PadController();
		pad.Start();

		Input.SetButton("joystick 1 button 1", true);
		Input.SetAxis("1_5th axis", 0.1f);
		pad.Update();

		Assert.True(pad.isDown(0, ControllerButtons.BUTB));
		Assert.Equal(0, pad.getAnalog(0, ControllerAnalogs.LEFTX));
		Assert.False(pad.KnownPad(0));
		Assert.True(pad.KnownPad(1));
	}

	private static IEnumerator Step(List<string> steps, string name, object wait)
	{
		// The name is recorded only after the wait ends, so the list shows which waits have
		// finished.
		yield return wait;
		steps.Add(name);
	}

	[Fact]
	public void TheRoutineRunnerRunsPlainCoroutinesAndPausableOnesOnGameTime()
	{
		StartMain();
		IRoutineRunner runner = Main.GetInstance<IRoutineRunner>();
		List<string> steps = new List<string>();

		// The plain coroutine's null wait resumes on the next frame even while paused. The
		// pausable 0.1 s wait passes only on game time, so it fires after the resume.
		runner.StartCoroutine(Step(steps, "plain", null));
		runner.StartPausableCoroutine(Step(steps, "pausable", 0.1f));
		GameTime.Pause();
		Host.Run(0.5f);
		Assert.Equal(new[] { "plain" }, steps);

		GameTime.Resume();
		Host.Run(0.2f);
		Assert.Equal(new[] { "plain", "pausable" }, steps);
	}
}
