// J17 light, mirrors, crystals; J18 turn switches; J19 switchable objects: in worlds 2-5 (the paid game) and
// on level 1, through the host's level scenes and typed input.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MechanicTests
{
	static GameObject Find(string path) { return GameObject.Find(path); }
	static bool Up(string bridge = "Bridge") { return GameObject.Find(bridge + "/Bridge Deck").collider.enabled; }
	static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " " + actual); }
	static Vector3[] Beam() { return GameObject.Find("Light Beam").GetComponent<CustomLineRenderer>().positions; }

	[Fact]	// J17, and issue 4: the beam reflected by a mirror stops on a crystal, which activates
	public void PushedMirrorSendsTheBeamOntoTheCrystalWhichRaisesTheBridge()
	{
		TestGame.Level(19, paid: true);
		Near(new Vector3(5f, 0.7f, 3f), Beam()[1]);
		Assert.True(Beam()[19].x < -100f);	// past the mirror at (1,2)
		Assert.False(Up());

		GameHost.Do("drag 0,0 1,0 1,1 1,2");
		GameHost.Do("wait 3");
		Near(new Vector3(1f, 0f, 3f), Find("Mirror").transform.position);
		Near(new Vector3(1f, 0.7f, 3f), Beam()[2]);
		Near(new Vector3(1f, 0.7f, 3.6f), Beam()[19]);
		Assert.NotNull(Find("Crystal/Crystal On"));
		Assert.True(Up());

		LineRenderer line = null;	// a beam on the plain line renderer, turned a hair under 90 degrees, goes -x too
		Transform source = Find("Light Beam").transform;
		Engine.Build(() =>
		{
			LightBeam plain = new GameObject("Plain Beam").AddComponent<LightBeam>();
			plain.transform.position = source.position + new Vector3(0f, 0.7f, 0f);
			plain.transform.localRotation = Quaternion.Euler(0f, 89.99999f, 0f);
			plain._LineRender = line = plain.gameObject.AddComponent<LineRenderer>();
			plain.LayersThatBlockLight = new string[0];
		});
		Engine.Run(0.5f);
		Assert.True(line.GetPosition(2).x < source.position.x - 1f);

		GameHost.Click("Undo Button");
		GameHost.Do("wait 2");
		Assert.Null(Find("Crystal/Crystal On"));
		Assert.False(Up());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J18
	public void TurnSwitchTurnsTheMirrorOntoTheCrystalAndOnToItsBack()
	{
		TestGame.Level(67, paid: true);
		Transform mirror = Find("Turning Mirror").transform;
		List<MovementMode> modes = new List<MovementMode>();
		System.EventHandler<KaiaSimpleMoveEventArgs> log = (s, e) => { if (e.End == new Vector3(1f, 0f, 1f)) modes.Add(e.MoveMode); };
		KaiaSimpleMoveController.SimpleMoveEvent += log;
		try
		{
			GameHost.Do("drag 0,0 0,1 0,2 1,2 1,1");	// the last step meets the switch's back (moving -z): rejected
			GameHost.Do("wait 3");
			Near(new Vector3(1f, 0f, 2f), Find("Kaia Player").transform.position);
			Assert.Equal(45f, mirror.eulerAngles.y, 2);

			GameHost.Do("drag 1,2 0,2 0,1 1,1");	// onto it moving +x, along its right: clockwise
			GameHost.Do("wait 3");
			Assert.Equal(135f, mirror.eulerAngles.y, 2);
			Assert.Equal(90f, Find("Turn Switch").transform.eulerAngles.y, 2);
			Assert.True(Up());
			Assert.Equal(new[] { MovementMode.Push }, modes);

			GameHost.Do("drag 1,1 0,1 0,2 1,2");
			GameHost.Do("wait 3");
			GameHost.Do("drag 1,2 1,1");	// moving -z, now along its right: clockwise again
			GameHost.Do("wait 2");
			Assert.Equal(225f, mirror.eulerAngles.y, 2);
			Near(new Vector3(3f, 0.7f, 5f), Beam()[19]);	// the light stops on the mirror's back
			Assert.False(Up());

			GameHost.Click("Undo Button");
			GameHost.Do("wait 2");
			Assert.Equal(135f, mirror.eulerAngles.y, 2);
			Assert.True(Up());
		}
		finally { KaiaSimpleMoveController.SimpleMoveEvent -= log; }
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J18: the switch's face decides, not the way Kaia faces: off it and straight back on
	public void KaiaStepsOffTheTurnSwitchAndBackOntoIt()
	{
		TestGame.Level(67, paid: true);
		GameHost.Do("drag 0,0 1,0 1,1");
		GameHost.Do("wait 4");
		GameHost.Do("drag 1,1 1,0");
		GameHost.Do("wait 2");
		float turned = Find("Turn Switch").transform.eulerAngles.y;
		GameHost.Do("drag 1,0 1,1");
		GameHost.Do("wait 4");
		Near(new Vector3(1f, 0f, 1f), Find("Kaia Player").transform.position);
		Assert.NotEqual(turned, Find("Turn Switch").transform.eulerAngles.y);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J19: a switch plate toggles its paired bridge half a second later; both light in their colour
	public void SwitchPlateTogglesTheColouredBridge()
	{
		TestGame.Level(35, paid: true);
		Renderer plate = Find("Switch Plate").renderer, bridge = Find("Bridge").renderer;
		Animation deck = Find("Bridge/Bridge Deck").animation;
		Assert.Equal("Colour 0", plate.materials[0].mainTexture.name);
		Assert.Equal("Colour 0", bridge.materials[1].mainTexture.name);

		GameHost.Do("drag 0,0 1,0 2,0 2,1 2,2");	// up the ice, sliding onto the plate (2,3)
		for (int i = 0; i < 200 && Find("Switch Plate/Switch Down") == null; i++) Engine.Step();
		Assert.False(Up());
		GameHost.Do("wait 1.5");
		Assert.True(Up());
		Assert.Equal(1f, deck["BridgeRaise"].speed);	// raised, and lowered by playing it backwards
		Assert.NotNull(Find("Plate Dust(Clone)"));
		Assert.Equal("Colour 0 Lit", plate.materials[0].mainTexture.name);
		Assert.Equal(new Vector2(0f, 0.5f), plate.materials[0].mainTextureOffset);
		Assert.Equal("Colour 0 Lit", bridge.materials[0].mainTexture.name);
		Assert.Equal("Colour 0 Lit", bridge.materials[1].mainTexture.name);

		GameHost.Do("drag 2,3 1,3 2,3");	// off and on again: both back
		GameHost.Do("wait 3");
		Assert.False(Up());
		Assert.Equal(-1f, deck["BridgeRaise"].speed);
		Assert.Equal("Colour 0", plate.materials[0].mainTexture.name);
		Assert.Equal("Colour 0", bridge.materials[0].mainTexture.name);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J19: the sand slide pushes Kaia on, and she stops sliding where it ends; onto the mirror she pushes
	public void SandSlidePushesKaiaOnAndSheMovesOntoTheMirrorPushing()
	{
		TestGame.Level(19, paid: true);
		GameObject kaia = Find("Kaia Player");
		List<MovementMode> modes = new List<MovementMode>();
		System.EventHandler<KaiaSimpleMoveEventArgs> log = (s, e) => { if (e.End == new Vector3(1f, 0f, 2f)) modes.Add(e.MoveMode); };
		KaiaSimpleMoveController.SimpleMoveEvent += log;
		try
		{
			GameHost.Do("drag 0,0 1,0 2,0 2,1 2,2");
			for (int i = 0; i < 200 && kaia.transform.position != new Vector3(3f, 0f, 2f); i++) Engine.Step();
			GameHost.Do("wait 0.3");
			Assert.True(kaia.transform.Find("Kaia").animation["Slide2Stop"].weight > 0.5f);

			GameHost.Do("wait 1");
			GameHost.Do("drag 3,2 3,3 2,3 1,3 1,2");
			GameHost.Do("wait 3");
			Assert.Equal(new[] { MovementMode.Push }, modes);
			Near(new Vector3(1f, 0f, 1f), Find("Mirror").transform.position);
		}
		finally { KaiaSimpleMoveController.SimpleMoveEvent -= log; }
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J19: the mark of a rejected run fades out and is destroyed (Fade)
	public void RejectedRunMarkFadesAway()
	{
		TestGame.Level(3);
		GameHost.Do("drag 0,0 0,1 1,1 2,1 3,1 4,1 4,2");	// a run into the closed door
		GameHost.Do("wait 3");
		GameObject mark = Find("cantMove(Clone)");
		Assert.InRange(mark.renderer.material.color.a, 0.01f, 0.9f);
		GameHost.Do("wait 1.5");
		Assert.Null(Find("cantMove(Clone)"));
		Assert.Empty(Engine.Exceptions);
	}
}
