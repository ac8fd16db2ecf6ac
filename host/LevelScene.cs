// The level scenes. Every level shares one grid, x 0..4 by z 0..3 (floor tiles with their top face at
// y = 0): Kaia starts at (0,0), the exit is (4,0), the caged dog (2,1) and, in world levels, the entrance
// to the world's bonus level (0,3). Each world adds its mechanic:
//   Box             pushable box (3,2), pressure plate (3,3) that opens the door (4,2)
//   Light           beam from (5,3) going -x, pushable mirror (1,2), crystal (1,4) raising the bridge (4,2)
//   Ice             ice tiles (1,2) (2,2) (3,2) (3,1), a gap at (4,2) (sliding east, Kaia falls), a boulder
//                   (Destructable) at (3,3) (sliding north from (3,0), she stops on (3,2): Slide2Stop), a
//                   pushable box (1,1) (pushed north, it slides over (1,2) to (1,3))
//   Wind            wind from (4,0.5,0.5) blowing +z up column 4 to a rock at (4,4), a pushable box (3,2)
//   PushableMirror  beam from (5,5) going -x onto the turning mirror (3,5), turn switch (1,1) that turns it
//                   to send the beam down column 3 onto the crystal (3,-1), which raises the bridge (4,2);
//                   pushable mirror (1,2)
//   BonusLevel      hidden tiles on the perfect path only (the BonusLevelTrigger preview shows them), no dog
// Some worlds add switchable objects (LevelSwitches.cs).
using UnityEngine;
using static Kit;
using static LevelKit;

public static class LevelScene
{
	static readonly Vector3 StartTile = new Vector3(0f, 0f, 0f), ExitTile = new Vector3(4f, 0f, 0f), DogTile = new Vector3(2f, 0f, 1f);
	/// <summary>The tiles of the bonus levels' perfect path, from the start to the exit.</summary>
	static readonly Vector3[] BonusPath = { new Vector3(0, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 1), new Vector3(2, 0, 1), new Vector3(2, 0, 0), new Vector3(3, 0, 0), new Vector3(4, 0, 0) };

	public static void Build(int id)
	{
		string type = SceneList.GetScenes()[id].Split('_')[0];
		bool bonus = type == "BonusLevel", gap = type == "Light" || type == "PushableMirror" || type == "Ice";

		Camera cam = Cam("Main Camera", true);
		cam.gameObject.Add<AudioListener>();
		cam.gameObject.Add<GameManager>();
		cam.gameObject.Add<ScrollCameraScript>();
		cam.gameObject.Add<CameraFade>();

		GameObject music = Obj("AudioManager");
		AudioManager audioManager = music.Add<AudioManager>();
		audioManager.myAudioSource = music.Add<AudioSource>();
		audioManager.myAudioSource.loop = true;
		audioManager.isInGameLevel = true;
		audioManager.musicArray = Clips(7);

		Obj("Start", null, StartTile.x, 0f, StartTile.z).Tagged("Start");
		Obj("CamTarget", null, 2f, 0f, 1.5f);
		Obj("CamExtentLeft", null, -4f);
		Obj("CamExtentRight", null, 6f);
		Obj("CamExtentUp", null, 0f, 0f, 8f);
		Obj("CamExtentDown", null, 0f, 0f, -2f);

		GameObject floor = Obj("Floor");
		if (bonus)
		{
			foreach (Vector3 p in BonusPath) BonusTile(floor, p);
			BonusLevelTrigger trigger = Obj("BonusLevelTrigger").Add<BonusLevelTrigger>();
			Body(trigger.gameObject);
			trigger.gameObject.Add<SphereCollider>().radius = 0.3f;
			trigger.collider.isTrigger = true;
		}
		else
		{
			for (int x = 0; x <= 4; x++)
				for (int z = 0; z <= 3; z++)
					if (!(x == 4 && z == 2 && gap))
						Tile(floor, x, z, type == "Ice" && (z == 2 && x >= 1 || x == 3 && z == 1));
		}

		// the floor takes its world's material at LevelStart
		OnLevelStart_ChangeMaterial look = floor.Add<OnLevelStart_ChangeMaterial>();
		look.materialArray = new Material[7];
		for (int i = 0; i < 7; i++) look.materialArray[i] = new Material { name = ((LevelType)i).ToString() };
		look.rendererArray = floor.GetComponentsInChildren<Renderer>();

		Exit();
		Player();
		if (!bonus)
		{
			Dog();
			// world n's level k leads to that world's bonus level 1 + (k - 1) / 4
			int world = (id - 3) / 16, level = (id - 3) % 16;
			GameObject entrance = Obj("Bonus Level Entrance", null, 0f, 0f, 3f).OnLayer("Ignore Raycast");
			Box(entrance, 0.6f, 1f, true);
			entrance.Add<OnTriggerEnter_LevelLoad>().levelID = 83 + world * 4 + level / 4;
		}
		LevelTutorials.Build(id);

		switch (type)
		{
			case "Box":
				GameObject door = States(Obj("Door", null, 4f, 0f, 2f), "Door Closed", "Door Open");
				Box(door.transform.Find("Door Closed").gameObject.OnLayer("Door"), 0.9f, 1f);
				Pushable(Obj("Pushable Box", null, 3f, 0f, 2f).Tagged("Box"));
				GameObject plate = Obj("Pressure Plate", null, 3f, 0f, 3f).OnLayer("PressurePlate");
				Box(plate, 0.8f, 0.2f, true);	// low, so that the move tests from its tile pass over it
				plate.Add<OnTriggerStay_SetState>();
				Switches(States(plate, "Plate Up", "Plate Down"), door);
				break;
			case "Light":
				Beam(5f, 3f);
				Pushable(Mirror("Mirror", 1f, 2f, 45f));
				Switches(Crystal(1f, 4f), Bridge());
				break;
			case "Ice":
				Box(Obj("Boulder", null, 3f, 0f, 3f).Tagged("Destructable"), 0.9f, 1f);
				Pushable(Obj("Pushable Box", null, 1f, 0f, 1f).Tagged("Box"));
				break;
			case "Wind":
				Wind();
				// a box to push into the wind, which blows it up the column to the rock at its end (narrower
				// than a tile, so it ends the wind without hiding Kaia from it); the box's model follows it
				// (MoveModel) and its collider fills the tile, so that the wind reaches it
				Box(Obj("Rock", null, 4f, 0f, 4f), 0.9f, 1f);
				GameObject box = Obj("Pushable Box", null, 3f, 0f, 2f).Tagged("Box");
				Box(box, 1f, 0.9f);
				MoveModel model = box.Add<MoveModel>();
				model.Model = Obj("Box Model", box);
				model.time = 0.25f;
				Pushable(box, model);
				break;
			case "PushableMirror":
				Beam(5f, 5f);
				GameObject turning = Mirror("Turning Mirror", 3f, 5f, 45f);
				turning.Add<RotatingMirror>();
				TurnSwitch(turning);
				Pushable(Mirror("Mirror", 1f, 2f, 45f));
				Switches(Crystal(3f, -1f), Bridge());
				break;
		}
		LevelSwitches.Build(type);
	}

	static void Tile(GameObject parent, int x, int z, bool ice)
	{
		GameObject tile = Obj((ice ? "Ice " : "Floor ") + x + "," + z, parent, x, 0f, z).Tagged("Floor").OnLayer("Floor");
		Box(tile, 1f, 1f, false, -1f);
		tile.Add<MeshRenderer>();
		if (!ice) return;
		IceTile slide = tile.Add<IceTile>();
		slide.boxSlide = new AudioClip("boxSlide", 1f);
		slide.playerSlide = new AudioClip("playerSlide", 1f);
	}

	/// <summary>A bonus level tile: hidden until the preview, the torch or Kaia's step lights it.</summary>
	static void BonusTile(GameObject parent, Vector3 p)
	{
		GameObject tile = Obj("BonusTile", parent, p.x, 0f, p.z).Tagged("BonusLevelObject").OnLayer("BonusTile");
		Box(tile, 1f, 1f, false, -1f);
		BonusLevelTile lit = tile.Add<BonusLevelTile>();
		lit.myRenderer = tile.Add<MeshRenderer>();
		lit.myRenderer.enabled = false;
		lit.enabled = false;
	}

	/// <summary>
	/// The exit: Kaia entering its trigger toggles its state to "End Game", whose OnEnable_EndGame (it hides
	/// itself in Awake) tells everyone that the player reached the end, and deletes the ghost Kaia.
	/// </summary>
	static void Exit()
	{
		GameObject exit = Obj("Exit", null, ExitTile.x, 0f, ExitTile.z).Tagged("Exit").OnLayer("Ignore Raycast");
		Box(exit, 0.6f, 1f, true);
		exit.Add<OnTriggerEnter_DeleteGhostKaia>();
		OnTriggerEnter_ToggleState toggle = exit.Add<OnTriggerEnter_ToggleState>();
		toggle.ValidTags = new[] { "Player" };
		toggle.ToggleOnce = true;
		States(exit, "Exit Closed", "End Game").GetComponent<LevelObjectState>().CameraPanOnStateChange = false;
		exit.transform.Find("End Game").gameObject.SetActiveRecursively(true);
		exit.transform.Find("End Game").gameObject.Add<OnEnable_EndGame>();
	}

	/// <summary>A LevelObjectState with an (active) inactive state and a (hidden) active state child.</summary>
	public static GameObject States(GameObject go, string inactive, string active)
	{
		LevelObjectState state = go.Add<LevelObjectState>();
		state.InactiveState = Obj(inactive, go);
		state.ActiveState = Obj(active, go).Hidden();
		return go;
	}

	/// <summary>go's states pass their changes on to the paired objects (OnEnable_SetStateActive/Inactive).</summary>
	static void Switches(GameObject go, params GameObject[] paired)
	{
		go.Add<LevelObjectPair>().PairedGameObjectList = paired;
		LevelObjectState state = go.GetComponent<LevelObjectState>();
		OnEnable_SetStateActive on = state.ActiveState.Add<OnEnable_SetStateActive>();
		on.PlayOnLevelPair = true;
		on.GameObjectList = new GameObject[0];
		OnEnable_SetStateInactive off = state.InactiveState.Add<OnEnable_SetStateInactive>();
		off.PlayOnLevelPair = true;
		off.GameObjectList = new GameObject[0];
	}

	static void Player()
	{
		GameObject kaia = Obj("Kaia Player", null, StartTile.x, 0f, StartTile.z).Tagged("Player").OnLayer("Kaia");
		Body(kaia);
		Box(kaia, 0.5f, 1f);
		kaia.Add<AudioSource>();
		KaiaSimpleMoveController controller = kaia.Add<KaiaSimpleMoveController>();
		controller.LastMove = new KaiaSimpleMoveRequest(Vector3.zero);
		KaiaSimpleMoveAnimation mover = kaia.Add<KaiaSimpleMoveAnimation>();
		controller.SimpleMover = mover;
		CJAnimationComponent anim = KaiaModel(kaia);
		Anims(mover, anim, "Slide2Stop", "Dig", "PlaceBomb");
		anim.gameObject.Add<KaiaCostumeSwap>().Costumes = new[] { new KaiaCostumeSwap.CostumeKVPair { Key = "Explorer", Value = MainMenuScene.CostumePrefab("Explorer") } };
		PlayVO vo = Sfx<PlayVO>(Obj("Kaia VO", kaia), 24);
		vo.randomize = false;

		KaiaDrawPathInput draw = kaia.Add<KaiaDrawPathInput>();
		draw.KaiaController = controller;
		draw.CustomPathLineRenderer = Obj("Path Line", kaia).Add<CustomLineRenderer>();
		draw.OutlineRenderer = Obj("Path Outline", kaia).Add<CustomLineRenderer>();
		draw.MovementHalo = Obj("Movement Halo", kaia);
		draw.moveTile = Engine.Asset(() =>
		{
			GameObject tile = Obj("moveTile").OnLayer("MovementTile");
			Obj("Marker", tile).Add<MeshRenderer>();
			return tile;
		});
		// the mark of a rejected move fades out and is destroyed
		draw.cantMovePrefab = Engine.Asset(() => { GameObject mark = Obj("cantMove"); mark.Add<Fade>().myRenderer = mark.Add<MeshRenderer>(); return mark; });
		draw.cancelSound = new AudioClip("cancel", 0.5f);
		draw.confirmSound = new AudioClip("confirm", 0.5f);
		draw.soundList = Clips(10);
		draw.NumTilesToStartRunning = 5;
		draw.PathLayers = 1 << LayerMask.NameToLayer("Floor");

		kaia.Add<KaiaSimpleMoveRejectByRayTrace>()._KaiaController = controller;
		KaiaSimpleMoveRejectByMoveMode byMode = kaia.Add<KaiaSimpleMoveRejectByMoveMode>();
		byMode.InvalidMoveModes = new MovementMode[0];
		byMode.CustomModes = new string[0];
		kaia.Add<KaiaSimpleMoveRejectByTurnSwitch>()._KaiaController = controller;
		KaiaKeyboardInput keys = kaia.Add<KaiaKeyboardInput>();
		keys.SimpleMoveController = controller;
		keys.MoveMode = MovementMode.Walk;
		// the solution recorder is a tool of the level makers: in the scene, switched off
		kaia.Add<PathRecorder>().enabled = false;
	}

	/// <summary>
	/// The caged dog: Kaia moving onto its tile opens the cage (OnMoveToThisTile_RescueDog) and toggles its
	/// state to "Dog Rescued", whose OnEnable_PickUpCollectable sets the animal star and spawns the follower.
	/// </summary>
	static void Dog()
	{
		GameObject dog = States(Obj("Dog", null, DogTile.x, 0f, DogTile.z), "Dog Caged", "Dog Rescued");
		GameObject cageRoot = Obj("Cage Root", dog).Tagged("Collectable").OnLayer("Dog"), cage = Obj("Cage", cageRoot);
		Box(cageRoot, 0.8f, 1f);
		cage.Add<MeshRenderer>();
		Animation cageAnim = cageRoot.Add<Animation>();
		cageAnim.AddClip(new AnimationClip("CageOpen", 0.5f), "CageOpen");
		cageAnim.AddClip(new AnimationClip("CageClose", 0.5f), "CageClose");
		GameObject caged = Obj("Caged Dog", dog);
		caged.Add<MeshRenderer>();
		Sfx<PlayDogSFX>(caged, 5);

		OnMoveToThisTile_RescueDog rescue = dog.Add<OnMoveToThisTile_RescueDog>();
		rescue.ValidTags = new[] { "Player" };
		rescue.CageRoot = cageRoot;
		rescue.Cage = cage;
		rescue.AnimComponent = cageAnim;
		rescue.ClipName = "CageOpen";
		rescue.EffectDelay = 0.5f;
		rescue.EffectPos = dog.transform;
		rescue.Effect = Effect("Rescue Sparkle");
		rescue.OnceOnly = true;

		LevelObjectState state = dog.GetComponent<LevelObjectState>();
		state.CameraPanOnStateChange = false;
		OnEnable_UndoPickUpCollectable undo = state.InactiveState.Add<OnEnable_UndoPickUpCollectable>();
		undo.Cage = cage;
		undo.CageDog = caged;
		undo.AnimComponent = cageAnim;
		undo.ClipName = "CageClose";
		OnEnable_PickUpCollectable pick = state.ActiveState.Add<OnEnable_PickUpCollectable>();
		pick.Cage = cage;
		pick.CageDog = caged;
		pick.DogFollower = Engine.Asset(() =>
		{
			GameObject follower = Obj("Dog Follower").Tagged("Dog").OnLayer("Dog");
			Box(follower, 0.5f, 0.6f);
			DogFollowerSimpleMoveController walk = follower.Add<DogFollowerSimpleMoveController>();
			DogFollowerSimpleMoveAnimation mover = follower.Add<DogFollowerSimpleMoveAnimation>();
			walk.SimpleMover = mover;
			GameObject model = Obj("Dog Model", follower);
			CJAnimationComponent anim = model.Add<CJAnimationComponent>();
			anim.RootMotionBone = Obj("Root_Dog", model).transform;
			anim.RootMotionReceiver = follower.transform;
			Anims(mover, anim, "Victory");
			Sfx<PlayDogSFX>(follower, 5);
			return follower;
		});
	}

	/// <summary>
	/// A pushable object (box or mirror): its own mover (a rigid body unless given), pushed when Kaia moves
	/// onto its tile; the push ends before her step does, so that she can push it on.
	/// </summary>
	static void Pushable(GameObject go, KaiaSimpleMover mover = null)
	{
		if (go.GetComponent<Collider>() == null) Box(go, 0.9f, 0.9f);
		Body(go);
		KaiaSimpleMoveController controller = go.Add<KaiaSimpleMoveController>();
		controller.LastMove = new KaiaSimpleMoveRequest(Vector3.zero);
		if (mover == null) { KaiaSimpleMoveRigidBody body = go.Add<KaiaSimpleMoveRigidBody>(); body.time = 0.25f; mover = body; }
		controller.SimpleMover = mover;
		PushableObject push = go.Add<PushableObject>();
		push.SimpleMoveController = controller;
		push.Delay = 0.1f;
		push.boxPush = new AudioClip("boxPush", 0.5f);
		push.myRenderer = go.Add<MeshRenderer>();
		go.Add<KaiaSimpleMoveRejectByRayTrace>()._KaiaController = controller;
		Sfx<PlaySFX>(go, 4);
		if (go.layer == 0) go.OnLayer("Pushable");
	}

	/// <summary>A mirror turned by yaw degrees: it reflects light hitting its front (forward) face.</summary>
	static GameObject Mirror(string name, float x, float z, float yaw)
	{
		GameObject mirror = Obj(name, null, x, 0f, z).Tagged("Box").OnLayer("Mirror");
		mirror.transform.localRotation = Quaternion.Euler(0f, yaw, 0f);
		BoxCollider box = mirror.Add<BoxCollider>();
		box.size = new Vector3(1.2f, 1f, 0.3f);
		box.center = new Vector3(0f, 0.5f, 0f);
		mirror.Add<OnLightHit_ReflectByNormal>();
		return mirror;
	}

	/// <summary>A light beam starting at (x, z), going -x (turned 90 degrees).</summary>
	static void Beam(float x, float z)
	{
		GameObject beam = Obj("Light Beam", null, x, 0f, z).Tagged("Light");
		beam.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
		LightBeam light = beam.Add<LightBeam>();
		light.useCustomLineRenderer = true;
		light._CustomLineRender = beam.Add<CustomLineRenderer>();
		light.LayersThatBlockLight = new[] { "Default", "Pushable", "Door", "LightCrystal" };
	}

	/// <summary>A crystal: lit, it sets its state active (OnLightHit_SetState); the light stops on it (OnLightHit_StopLight).</summary>
	static GameObject Crystal(float x, float z)
	{
		GameObject crystal = States(Obj("Crystal", null, x, 0f, z).OnLayer("LightCrystal"), "Crystal Off", "Crystal On");
		Box(crystal, 0.8f, 1.4f);
		crystal.Add<OnLightHit_SetState>();
		crystal.Add<OnLightHit_StopLight>();
		return crystal;
	}

	/// <summary>
	/// The bridge over the gap at (4,2): a floor tile whose collider its states switch on while it is up
	/// (OnEnable_SetCollision); they play its raising, backwards when it goes down (OnEnable_PlayAnim).
	/// </summary>
	public static GameObject Bridge()
	{
		GameObject bridge = States(Obj("Bridge", null, 4f, 0f, 2f), "Bridge Down", "Bridge Up");
		GameObject deck = Obj("Bridge Deck", bridge).Tagged("Floor").OnLayer("Floor");
		Box(deck, 1f, 1f, false, -1f).enabled = false;
		deck.Add<Animation>();
		AnimationClip raise = new AnimationClip("BridgeRaise", 0.5f);
		foreach (Transform state in new[] { bridge.transform.Find("Bridge Down"), bridge.transform.Find("Bridge Up") })
		{
			bool up = state.name == "Bridge Up";
			OnEnable_SetCollision floor = state.gameObject.Add<OnEnable_SetCollision>();
			floor.CollisionGameObject = deck;
			floor.EnableCollision = up;
			OnEnable_PlayAnim anim = state.gameObject.Add<OnEnable_PlayAnim>();
			anim.AnimGameObject = deck;
			anim.AnimClip = raise;
			anim.Speed = up ? 1f : -1f;
		}
		return bridge;
	}

	/// <summary>
	/// The turn switch at (1,1): stepping on it from the west (moving +x) turns it and its paired mirror
	/// 90 degrees clockwise, from the east counter-clockwise; it can't be entered moving -z.
	/// </summary>
	static void TurnSwitch(GameObject mirror)
	{
		GameObject root = Obj("Turn Switch", null, 1f, 0f, 1f).OnLayer("TurnSwitch");
		Box(root, 0.6f, 1f);
		root.Add<LevelObjectPair>().PairedGameObjectList = new[] { mirror };
		GameObject model = Obj("Switch Model", root);
		Animation anim = model.Add<Animation>();
		OnTriggerEnter_TurnSwitch turn = root.Add<OnTriggerEnter_TurnSwitch>();
		turn.RootObject = root.transform;
		turn.CWAnimation = new AnimationClip("SwitchCW", 0.5f);
		turn.CCWAnimation = new AnimationClip("SwitchCCW", 0.5f);
		turn.IdleAnimation = new AnimationClip("SwitchIdle", 1f);
		foreach (AnimationClip clip in new[] { turn.CWAnimation, turn.CCWAnimation, turn.IdleAnimation }) anim.AddClip(clip, clip.name);
		turn.handle = Obj("Handle", model);
		turn.ValidTags = new[] { "Player" };
		turn.ValidIncomingMoveModes = new[] { MovementMode.Walk, MovementMode.Run };
		turn.ClockWiseMoveMode = MovementMode.Push;
		turn.CCWMoveMode = MovementMode.Push;
		turn.AnimPlayDelay = 0.2f;
	}

	/// <summary>Wind blowing +z up column 4 from z = 1 (the volume starts half a tile before).</summary>
	static void Wind()
	{
		GameObject wind = Obj("Wind Volume", null, 4f, 0.5f, 0.5f).Tagged("Wind").OnLayer("Wind");
		Sfx<PlaySFX>(wind, 4);
		WindVolume volume = wind.Add<WindVolume>();
		volume.WindVolumeLength = 4;
		volume.OcclusionLayerMask = 1;
		foreach (string layer in new[] { "Pushable", "Mirror", "LightCrystal", "Door" }) volume.OcclusionLayerMask |= 1 << LayerMask.NameToLayer(layer);
		Obj("Wind Particles", wind).Add<ParticleSystem>();
		Obj("Wind End", wind);
		Obj("Wind Leaves", wind);
		WindSpawner spawner = Obj("Wind Spawner").Add<WindSpawner>();
		GameObject gust = Effect("Wind Gust");
		spawner.windTexture = new[] { gust, gust };
	}
}
