// The switchable objects some worlds add to the shared level grid (LevelScene.cs):
//   Light           a sand slide at (2,2) that pushes Kaia on east to (3,2), where she plays Slide2Stop;
//                   moving onto the pushable mirror, she pushes
//   Ice             a switch plate (2,3): each step onto it toggles it and, half a second later, the bridge
//                   over the gap (4,2); plate and bridge share a colour, lit while the plate is down; a blast
//                   that clears the boulder (3,3) raises the bridge too
//   PushableMirror  moving onto the pushable mirror, she pushes; the turn switch sets her move mode
using UnityEngine;
using static Kit;
using static LevelKit;

public static class LevelSwitches
{
	static readonly MovementMode[] Steps = { MovementMode.Walk, MovementMode.Run };

	public static void Build(string type)
	{
		if (type == "Light" || type == "PushableMirror")
		{
			OnMoveToThisTile_SetMoveMode push = GameObject.Find("Mirror").Add<OnMoveToThisTile_SetMoveMode>();
			push.ValidTags = new[] { "Player" };
			push.ValidIncomingMoveModes = Steps;
			push.MoveMode = MovementMode.Push;
			push.IsMovingObject = true;
		}
		if (type == "Light")
		{
			GameObject slide = Obj("Sand Slide", null, 2f, 0f, 2f).OnLayer("Ignore Raycast");
			Box(slide, 0.6f, 1f, true);
			OnTriggerEnter_PushMove move = slide.Add<OnTriggerEnter_PushMove>();
			move.ValidTags = new[] { "Player" };
			move.MoveToPush = new KaiaSimpleMoveRequest(Vector3.right);
			OnTriggerEnter_PlayCustomAnim stop = Obj("Slide End", null, 3f, 0f, 2f).Add<OnTriggerEnter_PlayCustomAnim>();
			stop.ValidTags = new[] { "Player" };
			stop.AnimName = "Slide2Stop";
		}
		if (type == "PushableMirror")
		{
			OnTurnSwitch_SetMoveMode mode = GameObject.Find("Turn Switch").Add<OnTurnSwitch_SetMoveMode>();
			mode.ValidTags = new[] { "Player" };
			mode.ValidIncomingMoveModes = Steps;
			mode.ClockWiseMoveMode = mode.CCWMoveMode = MovementMode.Push;
		}
		if (type == "Ice") SwitchPlate();
	}

	static void SwitchPlate()
	{
		GameObject plate = LevelScene.States(Obj("Switch Plate", null, 2f, 0f, 3f).OnLayer("PressurePlate"), "Switch Up", "Switch Down");
		plate.Add<OnMoveToThisTile_ToggleState>().ValidTags = new[] { "Player" };
		OnMoveToThisTile_SpawnParticleEffect dust = plate.Add<OnMoveToThisTile_SpawnParticleEffect>();
		dust.ValidTags = new[] { "Player" };
		dust.Effect = Engine.Asset(() => { GameObject fx = Obj("Plate Dust"); fx.Add<ParticleSystem>(); return fx; });
		GameObject bridge = LevelScene.Bridge();
		plate.Add<LevelObjectPair>().PairedGameObjectList = new[] { bridge };

		// the colour: the plate takes the next one (GameManager.currentPPColour) and gives it to the bridge
		ColourPair colour = plate.Add<ColourPair>();
		colour.ren = plate.Add<MeshRenderer>();
		ColourRecieve bridgeColour = bridge.Add<ColourRecieve>();
		bridgeColour.ren = bridge.Add<MeshRenderer>();
		bridgeColour.ren.sharedMaterials = new[] { new Material(), new Material() };
		for (int i = 0; i < 8; i++)
		{
			colour.ppColours[i] = bridgeColour.ppColours[i] = new Texture2D { name = "Colour " + i };
			colour.ppColoursAlt[i] = bridgeColour.ppColoursAlt[i] = new Texture2D { name = "Colour " + i + " Lit" };
		}
		foreach (GameObject owner in new[] { plate, bridge })
		{
			LevelObjectState state = owner.GetComponent<LevelObjectState>();
			state.InactiveState.Add<OnEnable_ChangeTexture>();
			state.ActiveState.Add<OnEnable_ChangeTexture>().useAltTexture = true;
		}
		LevelObjectState plateState = plate.GetComponent<LevelObjectState>();
		plateState.ActiveState.Add<OnEnable_OffsetUV>().offset = 0.5f;
		plateState.InactiveState.Add<OnEnable_OffsetUV>();
		plateState.ActiveState.Add<OnEnable_ToggleState>().PlayOnLevelPair = true;
		plateState.InactiveState.Add<OnEnable_ToggleState>().PlayOnLevelPair = true;

		GameObject boulder = GameObject.Find("Boulder");
		boulder.Add<LevelObjectPair>().PairedGameObjectList = new[] { bridge };
		OnDisable_SetStateActive raise = boulder.Add<OnDisable_SetStateActive>();
		raise.PlayOnLevelPair = true;
		raise.GameObjectList = new GameObject[0];
	}
}
