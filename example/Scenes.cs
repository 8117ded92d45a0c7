// The game's two scenes, built in code as the engine would load them, with the fields wired as the
// Inspector would. Meshes, sounds and animations are blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Layer number named "Animals" when InGame runs, so LayerMask.GetMask ("Animals") gives 1
	/// &lt;&lt; 8 = 256, and a raycast with that mask only sees objects on layer 8.
	/// </summary>
	const int Animals = 8;

	/// <summary>The item assets of the loaded scene, by name.</summary>
	public static Dictionary<string, Item> items = new Dictionary<string, Item> ();

	/// <summary>
	/// Both builders must be registered before LoadScene, because Engine.Load throws on a name it
	/// does not know.
	/// </summary>
	public static void Start () {
		Engine.RegisterScene ("Title", () => new GameObject ("StartButton").AddComponent<ChangeScenes> ());
		Engine.RegisterScene ("InGame", InGame);
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Title");
	}

	static void InGame () {
		// Set on each load, before any script can call GetMask.
		LayerMask.names[Animals] = "Animals";
		// Keeps only this load's assets, which Commands looks up by name for Item arguments.
		items.Clear ();
		foreach (string name in new[] { "Meat", "Wood", "Stone", "Axe" }) {
			Item item = ScriptableObject.CreateInstance<Item> ();
			item.name = name;
			item.ItemModel = ItemModel (name);
			// A model taken out of the roots is an asset: it is inactive and skipped by the frame
			// loop, and Instantiate copies it back into the scene as a new root.
			Engine.roots.Remove (item.ItemModel);
			items[name] = item;
		}

		GameObject hud = new GameObject ("HUD");
		hud.AddComponent<CtrlSave> ();
		GameObject player = new GameObject ("Player") { tag = "Player" };
		player.AddComponent<Rigidbody> ();
		Animator animator = player.AddComponent<Animator> ();
		// One weight per WEAPONTYPE value (three), so SetLayerWeight with a weapon's value stays
		// in range; only HAND's layer starts at full weight.
		animator.layerWeights = new float[Enum.GetValues<WEAPONTYPE> ().Length];
		animator.layerWeights[0] = 1.0f;
		// The "state" command finds these by their type name.
		animator.behaviours.Add (ScriptableObject.CreateInstance<BackToIdle> ());
		animator.behaviours.Add (ScriptableObject.CreateInstance<JumpAniProcess> ());
		player.AddComponent<CapsuleCollider> ();
		PlayerCtrl playerCtrl = player.AddComponent<PlayerCtrl> ();
		// The Text sits on the HUD beside CtrlSave, which writes to the Text on its own object.
		playerCtrl.tx = hud.AddComponent<Text> ();
		playerCtrl.HPbar = new GameObject ("HPBar").AddComponent<SimpleHealthBar> ();
		playerCtrl.HGbar = new GameObject ("HungerBar").AddComponent<SimpleHealthBar> ();
		PlayerItemCtrl itemCtrl = player.AddComponent<PlayerItemCtrl> ();
		itemCtrl.InvenM = player.AddComponent<InventoryManager> ();
		itemCtrl.Player = player;
		player.AddComponent<Player3DExample> ();
		foreach (string hand in new[] { "HandL", "HandR" })
			Trigger<SphereCollider> (Child (player, hand)).gameObject.AddComponent<WeaponProcess> ();
		itemCtrl.HairGroup = Group (player, "Hair", "head_01_short_A", "head_22_afro_B");
		itemCtrl.BodyGroup = Group (player, "Body", "Body_01_basic", "Body_08_sportschain");
		itemCtrl.GlassesGroup = Group (player, "Glasses", "head_add_glasses_A", "head_add_glasses_B");
		itemCtrl.WeaponGroup = Group (player, "Weapons", "Axe", "Gun");
		// The path only resolves after Group has built Weapons with its Axe child.
		Trigger<BoxCollider> (Engine.Find ("Player/Weapons/Axe", true)).gameObject.AddComponent<WeaponProcess> ();
		GameObject gun = Engine.Find ("Player/Weapons/Gun", true);
		gun.AddComponent<GunProcess> ();
		gun.AddComponent<LineRenderer> ();
		itemCtrl.PickUpItemC = Trigger<BoxCollider> (Child (player, "PickUpArea"));
		itemCtrl.PickUpItemC.gameObject.AddComponent<PickUpItem> ().Player = player;
		Trigger<BoxCollider> (Child (player, "Foot")).gameObject.AddComponent<LandCheck> ();
		itemCtrl.DorpItemTr = Child (player, "DropPoint").transform;
		// With the player at the origin and unrotated, this is world point (0, 1, 1).
		itemCtrl.DorpItemTr.localPosition = new Vector3 (0, 1, 1);

		GameObject camera = new GameObject ("Main Camera");
		camera.AddComponent<CameraCtrl> ();
		camera.AddComponent<Animator> ();
		GameObject bgm = new GameObject ("BGM");
		bgm.AddComponent<AudioSource> ();
		bgm.AddComponent<BgmController> ().scrollbar = Child (bgm, "VolumeBar").AddComponent<Scrollbar> ();

		itemCtrl.ItemGroup = new GameObject ("Items") { tag = "ItemGroup" };
		// ItemModel makes a new root; setting the parent moves it under Items and keeps its world
		// position.
		ItemModel ("Axe").transform.parent = itemCtrl.ItemGroup.transform;
		ItemModel ("Meat").transform.parent = itemCtrl.ItemGroup.transform;
		new GameObject ("Ground") { tag = "MAP" }.AddComponent<BoxCollider> ();

		HostileAnimal ("Bear", AnimalsType.Bear, 20, 20);
		HostileAnimal ("Wolf", AnimalsType.Wolf, -20, 20);
		// The tag and layer let an Animals-mask raycast hit the deer at (20, 0, -20).
		GameObject deer = Place (new GameObject ("Deer") { tag = "Animal2", layer = Animals }, 20, -20);
		deer.AddComponent<AnimalCtrl2> ().dropItem = items["Meat"];
		deer.AddComponent<Animator> ();
		deer.AddComponent<BoxCollider> ();
		deer.AddComponent<NavMeshAgent> ();
		// No tag or layer is set, so the tiger stays on layer 0 and an Animals-mask raycast skips
		// it.
		GameObject tiger = Place (new GameObject ("Tiger"), -20, -20);
		tiger.AddComponent<TigerCtrl> ();
		tiger.AddComponent<Animator> ().behaviours.Add (ScriptableObject.CreateInstance<TigerBehaviour> ());
		tiger.AddComponent<NavMeshAgent> ();
		GameObject tree = Place (new GameObject ("Tree") { tag = "TREE" }, 5, 5);
		tree.AddComponent<BoxCollider> ();
		tree.AddComponent<TreeCtrl> ().dropItem = items["Wood"];
		GameObject rock = Place (new GameObject ("Rock") { tag = "ROCK" }, -5, 5);
		rock.AddComponent<BoxCollider> ();
		rock.AddComponent<RockCtrl> ().dropItem = items["Stone"];
	}

	static void HostileAnimal (string name, AnimalsType type, float x, float z) {
		GameObject animal = Place (new GameObject (name) { tag = "Animal", layer = Animals }, x, z);
		animal.AddComponent<Animator> ().behaviours.Add (ScriptableObject.CreateInstance<TigerBehaviour> ());
		animal.AddComponent<BoxCollider> ();
		// The solid box plus a trigger capsule makes "touch" send trigger messages, since any
		// trigger on either side chooses that path.
		Trigger<CapsuleCollider> (animal);
		animal.AddComponent<NavMeshAgent> ();
		animal.AddComponent<AudioSource> ();
		AnimalCtrl animalCtrl = animal.AddComponent<AnimalCtrl> ();
		animalCtrl.animalsType = type;
		animalCtrl.dropItem = items["Meat"];
		// Start fills each empty slot with the animal's AudioSource.
		animalCtrl.BearSound = new AudioSource[type == AnimalsType.Bear ? 2 : 0];
		// A Bear gets two BearSound slots and an empty WolfSound array; a Wolf gets the reverse.
		animalCtrl.WolfSound = new AudioSource[type == AnimalsType.Wolf ? 2 : 0];
	}

	/// <summary>An item as it lies in the world, and the model an item asset spawns.</summary>
	static GameObject ItemModel (string name) {
		GameObject model = new GameObject (name) { tag = "Item" };
		model.AddComponent<MeshCollider> ();
		model.AddComponent<SphereCollider> ();
		model.AddComponent<Rigidbody> ();
		// TreeCtrl.Hit calls ItemSetting and DropItem2 on the clone's ItemCtrl, so every dropped
		// model needs this component.
		model.AddComponent<ItemCtrl> ();
		return model;
	}

	static GameObject Place (GameObject g, float x, float z) {
		// Height is always 0; callers give only x and z.
		g.transform.position = new Vector3 (x, 0, z);
		return g;
	}

	static GameObject Child (GameObject parent, string name) {
		// The child starts as a root; setting its parent moves it under that parent and keeps it
		// at the world origin, so under a parent at the origin its local position is zero.
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}

	static Transform Group (GameObject parent, string name, params string[] variants) {
		GameObject group = Child (parent, name);
		foreach (string variant in variants) Child (group, variant);
		return group.transform;
	}

	/// <summary>
	/// Returns the collider so callers can reach its object and add a script beside it.
	/// </summary>
	static T Trigger<T> (GameObject g) where T : Collider, new () {
		T collider = g.AddComponent<T> ();
		collider.isTrigger = true;
		return collider;
	}
}
