// The in-game scenes: "InGame" (the HUD, InGameScene.cs) and every level SceneList names from id 3 on
// (LevelScene.cs), with the small helpers their builders share: colliders, blank clips, the Kaia model.
using System;
using System.Reflection;
using UnityEngine;
using static Kit;

public static partial class Scenes
{
	static partial void RegisterLevelScenes()
	{
		Engine.RegisterScene("InGame", InGameScene.Build);
		string[] scenes = SceneList.GetScenes();
		for (int id = 3; id < scenes.Length; id++)
		{
			int level = id;
			Engine.RegisterScene(scenes[id], () => LevelScene.Build(level));
		}
	}
}

public static class LevelKit
{
	/// <summary>A box collider from y0 to y0 + height, width wide, centred on the object.</summary>
	public static BoxCollider Box(GameObject go, float width, float height, bool trigger = false, float y0 = 0f)
	{
		BoxCollider box = go.Add<BoxCollider>();
		box.size = new Vector3(width, height, width);
		box.center = new Vector3(0f, y0 + height * 0.5f, 0f);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>A kinematic body, so the object's colliders meet triggers.</summary>
	public static void Body(GameObject go)
	{
		Rigidbody body = go.Add<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
	}

	public static AudioClip[] Clips(int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = new AudioClip("sfx" + i, 1f);
		return clips;
	}

	/// <summary>A sound player on its own audio source.</summary>
	public static T Sfx<T>(GameObject go, int clips) where T : PlaySFX
	{
		AudioSource source = go.GetComponent<AudioSource>() ?? go.Add<AudioSource>();
		T sfx = go.Add<T>();
		sfx.audioSource = source;
		sfx.SFXArray = Clips(clips);
		return sfx;
	}

	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static object Config(Type type, string clip, float length)
	{
		object config = Activator.CreateInstance(type, true);
		Set(config, "AnimClip", new AnimationClip(clip, length));
		return config;
	}

	/// <summary>
	/// Fills a mover's animation settings as its inspector would: the idles, one short clip for each move
	/// mode (all four directions) and the custom clips named.
	/// </summary>
	public static void Anims(KaiaSimpleMover mover, CJAnimationComponent anim, params string[] customs)
	{
		Set(mover, "AnimComponent", anim);
		foreach (FieldInfo f in mover.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			Array list = null;
			if (t.Name == "AnimConfig" && !f.FieldType.IsArray)
				f.SetValue(mover, Config(t, f.Name == "GenericIdle" ? "idle" : f.Name, 2f));
			else if (t.Name == "AnimConfig")
			{
				list = Array.CreateInstance(t, 4);
				for (int i = 0; i < 4; i++) list.SetValue(Config(t, f.Name + i, 2f), i);
			}
			else if (t.Name == "AnimMoveModeConfig")
			{
				MovementMode[] modes = { MovementMode.Walk, MovementMode.Run, MovementMode.Push, MovementMode.Ice, MovementMode.Fall, MovementMode.FallIce, MovementMode.Wind, MovementMode.WindJump, MovementMode.Torch };
				list = Array.CreateInstance(t, modes.Length);
				for (int i = 0; i < modes.Length; i++)
				{
					object group = Activator.CreateInstance(t, true);
					object clip = Config(t.DeclaringType.GetNestedType("AnimConfig", BindingFlags.NonPublic), modes[i].ToString(), 0.4f);
					Set(group, "MoveMode", modes[i]);
					foreach (string dir in new[] { "Forward", "Left", "Right", "Backward" }) Set(group, dir, clip);
					list.SetValue(group, i);
				}
			}
			else if (t.Name == "AnimCustomConfig")
			{
				list = Array.CreateInstance(t, customs.Length);
				for (int i = 0; i < customs.Length; i++)
				{
					object custom = Activator.CreateInstance(t, true);
					Set(custom, "CustomAnimName", customs[i]);
					Set(custom, "AnimParams", Config(t.DeclaringType.GetNestedType("AnimConfig", BindingFlags.NonPublic), customs[i], 0.8f));
					list.SetValue(custom, i);
				}
			}
			if (list != null) f.SetValue(mover, list);
		}
	}

	/// <summary>
	/// Kaia's model under owner, with the paths the scripts look up (Kaia/Main_Node/Kaia_Geo/KaiaBody,
	/// KaiaFace, the shovel and torch in the right hand); its CJAnimationComponent moves owner.
	/// </summary>
	public static CJAnimationComponent KaiaModel(GameObject owner)
	{
		GameObject model = Obj("Kaia", owner), main = Obj("Main_Node", model), geo = Obj("Kaia_Geo", main);
		Obj("KaiaBody", geo).Add<SkinnedMeshRenderer>();
		SkinnedMeshRenderer face = Obj("KaiaFace", geo).Add<SkinnedMeshRenderer>();
		face.sharedMaterial = new Material { mainTexture = new Texture2D(512, 512) };
		face.gameObject.Add<KaiaFaceController>();
		GameObject bone = Obj("Root_Kaia", main), hand = bone;
		foreach (string n in "Hips/BackA_M/BackB_M/Chest_M/Scapula_R/Shoulder_R/Elbow_R/Wrist_R".Split('/')) hand = Obj(n, hand);
		Obj("Shovel", hand).Add<MeshRenderer>().enabled = false;
		GameObject torch = Obj("torch", hand);
		torch.Add<MeshRenderer>().enabled = false;
		Obj("Torch Tip", torch, 0f, 0.5f);
		torch.Hidden();
		CJAnimationComponent anim = model.Add<CJAnimationComponent>();
		anim.RootMotionBone = bone.transform;
		anim.RootMotionReceiver = owner.transform;
		return anim;
	}

	/// <summary>A short-lived effect (prefab): it hides itself after a second and is then destroyed.</summary>
	public static GameObject Effect(string name)
	{
		return Engine.Asset(() =>
		{
			GameObject fx = Obj(name);
			fx.Add<ParticleSystem>();
			fx.Add<OnEnable_DeactivateAfterDelay>().delay = 1f;
			fx.Add<OnDisable_Destroy>();
			return fx;
		});
	}
}
