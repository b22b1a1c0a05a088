/*
 * Drives the camera, follow, distance and gizmo scripts through StandIn frames, then checks the
 * resulting transforms, Nearest's static distance fields, the recorded gizmo strings and the blit
 * list. Nearest's fields are static, so they keep their values from one test to the next.
 */
using UnityEngine;
using Xunit;

public class CameraTests : EngineTest
{
	/// <summary>
	/// Folds the angle difference into [-180, 180) before comparing to two decimals, so an expected
	/// -20 matches a reading of 340: (360 % 360 + 540) % 360 - 180 = 0.
	/// </summary>
	static void Near(float e, float a) { Assert.Equal(0, ((a - e) % 360 + 540) % 360 - 180, 2); }
	static MouseLook Look(MouseLook.RotationAxes a) { MouseLook l = Add<MouseLook>("L"); l.axes = a; return l; }

	[Fact]
	public void MouseLookTurnsByAxesAndFreezesItsBody()
	{
		Rigidbody r = Add<Rigidbody>("P");
		MouseLook xy = r.gameObject.AddComponent<MouseLook>(), x = Look(MouseLook.RotationAxes.MouseX), y = Look(MouseLook.RotationAxes.MouseY);
		xy.sensitivityY = 10;
		StandIn.SetAxis("Mouse X", 2); StandIn.SetAxis("Mouse Y", 1);
		StandIn.Frames(2, 0.1f);
		Assert.True(r.freezeRotation);
		Vector3 a = xy.transform.localEulerAngles, b = x.transform.localEulerAngles, c = y.transform.localEulerAngles;
		// Two frames of Mouse X 2 give 60 degrees, which is 15 per unit per frame regardless of
		// the 0.1 s step; Mouse Y 1 at sensitivityY 10 gives -20.
		Near(60, a.y); Near(-20, a.x); Near(60, b.y); Near(0, b.x); Near(0, c.y); Near(-30, c.x);
	}

	[Fact]
	public void MouseLookClampsPitch()
	{
		MouseLook l = Look(0);
		StandIn.SetAxis("Mouse Y", 3);
		StandIn.Frames(2, 0.1f);
		// Unclamped this would be -90; one frame of -1 then moves the clamped -60 by 15 to -45, so
		// the clamp holds on the stored angle.
		Near(-60, l.transform.localEulerAngles.x);
		StandIn.SetAxis("Mouse Y", -1);
		StandIn.Frame(0.1f);
		Near(-45, l.transform.localEulerAngles.x);
	}

	[Fact]
	public void ShowcaseCamOrbitsInScaledTime()
	{
		showcasecam s = Add<showcasecam>("C");
		s.rotationPoint = new GameObject("P").transform;
		s.rotationPoint.position = new Vector3(1, 0, 0);
		s.transform.position = new Vector3(11, 3, 0);
		Time.timeScale = 0.5f;
		// Nine seconds at scale 0.5 must make a quarter turn about (1,0,0): the camera goes from
		// 10 units along +x to 10 along -z and ends at yaw 90.
		StandIn.Frame(9);
		Assert.Equal("(1.0, 3.0, -10.0)", s.transform.position.ToString());
		Near(90, s.transform.rotation.eulerAngles.y);
	}

	[Fact]
	public void RelativeMotionFollowsOnTheGround()
	{
		RelativeMotion m = Add<RelativeMotion>("M");
		m.transform.position = new Vector3(0, 5, 0);
		m.RelativeObject = new GameObject("O");
		m.RelativeObject.transform.position = new Vector3(3, 1, 4);
		StandIn.Frame(0.1f);
		Assert.Equal("(3.0, 5.0, 4.0)", m.transform.position.ToString());
	}

	[Fact]
	public void LockRotationKeepsItsWorldRotation()
	{
		GameObject p = new GameObject("P"), c = new GameObject("C");
		c.transform.parent = p.transform;
		c.transform.rotation = Quaternion.Euler(0, 30, 0);
		c.AddComponent<LockRotation>();
		p.transform.rotation = Quaternion.Euler(0, 90, 0);
		StandIn.Frame(0.1f);
		Near(30, c.transform.rotation.eulerAngles.y);
	}

	[Fact]
	public void NearestPublishesDistances()
	{
		Nearest.dis7 = Nearest.dis10 = 0;
		new GameObject("Roof7").transform.position = new Vector3(3, 4, 0);
		new GameObject("idle2").transform.position = new Vector3(0, 0, -2);
		Nearest n = Add<Nearest>("N");
		StandIn.Frame(0.1f);
		// Roof7 is 5 away (a 3-4-5 triangle) and feeds dis7; idle2 is 2 away and feeds dis10,
		// which becomes 3 once the object sits at z=1.
		Assert.Equal(5, Nearest.dis7, 4); Assert.Equal(2, Nearest.dis10, 4);
		n.transform.position = new Vector3(0, 0, 1);
		StandIn.Frame(0.1f);
		Assert.Equal(3, Nearest.dis10, 4);
	}

	[Fact]
	public void NearestKeepsValuesOfMissingMarkers()
	{
		Nearest.dis1 = 7;
		GameObject g = new GameObject("ground1");
		g.transform.position = new Vector3(0, 0, 2);
		Nearest n = Add<Nearest>("N");
		StandIn.Frame(0.1f);
		Object.Destroy(g);
		StandIn.Frame(0.1f);
		n.transform.position = new Vector3(0, 0, 6);
		StandIn.Frame(0.1f);
		// ground1 feeds dis8, so dis1 keeps its 7; after ground1 is gone and the object moves 4
		// away, dis8 still holds the 2 from the first frame.
		Assert.Equal(7, Nearest.dis1); Assert.Equal(2, Nearest.dis8);
	}

	[Fact]
	public void GizmosDrawSpheresAndJointLines()
	{
		DrawGizmozz d = Add<DrawGizmozz>("D");
		d.transform.position = new Vector3(1, 2, 3);
		d.gameObject.SendMessage("OnDrawGizmos");
		VisualizeJoint j = Add<VisualizeJoint>("J");
		GameObject c = new GameObject("C"), g = new GameObject("G");
		c.transform.parent = j.transform; g.transform.parent = c.transform;
		c.transform.position = new Vector3(0, 1, 0);
		j.gameObject.SendMessage("OnDrawGizmos");
		Assert.Equal(new[] { "sphere yellow (1.0, 2.0, 3.0) 1", "sphere red (0.0, 0.0, 0.0) 0.01", "line red (0.0, 0.0, 0.0) (0.0, 1.0, 0.0)" }, StandIn.GizmosDrawn);
	}

	[Fact]
	public void ImageEffectsSetTheirMaterialAndBlitEachFrame()
	{
		Camera cam = Add<Camera>("Cam");
		ColorCorrectionEffect cc = cam.gameObject.AddComponent<ColorCorrectionEffect>();
		cc.textureRamp = new Texture2D(1, 1);
		cam.gameObject.AddComponent<EdgeDetectEffect>();
		StandIn.Frames(2, 0.1f);
		// The four blits are one per effect per frame, in the order the effects were added, so
		// index 2 is the second frame's colour correction and index 3 its edge detection.
		Assert.Equal(4, StandIn.Blits.Count);
		Assert.Same(cc.textureRamp, StandIn.Blits[2].GetTexture("_RampTex"));
		Assert.Equal(0.04f, StandIn.Blits[3].GetFloat("_Treshold"), 5);
	}
}
