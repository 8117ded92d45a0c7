/*
 * Drives the game through Commands.Run with text commands such as click, touch, wait, state, move,
 * set and show, then checks the state that show reports. xUnit makes a fresh instance for each
 * test, so the constructor's Scenes.Start runs before each one, and every test then calls InGame
 * to press the start button. Run fails a test at the first command that returns anything but an
 * empty string. Field pulls one value out of show's text, so asserts compare formatted strings
 * such as "(0.00, 250.00, 0.00)". A few asserts read objects directly through GameObject.Find
 * instead.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts the game as the start does and drives it with the start's commands.</summary>
public class JobTests {
	/// <summary>
	/// Clicks the player's attack handler. Hits from HandR, an axe or a gun count only after this,
	/// as SwingHitsOnceUntilAttackStateChanges shows.
	/// </summary>
	const string Swing = "click Player PlayerCtrl.AttackProcess";

	public JobTests () {
		Scenes.Start ();
	}

	static void Run (params string[] lines) {
		// Commands run in the given order, and any error text from one fails the test at that
		// command rather than at a later assert.
		foreach (string line in lines) Assert.Equal ("", Commands.Run (line));
	}

	static void InGame () {
		// Afterwards Player exists and StartButton is gone, as StartButtonLoadsInGame checks.
		Run ("click StartButton ChangeScenes.OnClickButton", "wait 0.1");
	}

	/// <summary>The first value shown for that field or animator parameter of the object.</summary>
	static string Field (string name, string field) {
		// Captures what follows "field=": a parenthesised vector, a bracketed list, or text up to
		// a comma, brace or newline. For "position=(3.00, 1.00, 1.00), active=True" and field
		// "position" it gives "(3.00, 1.00, 1.00)". When nothing matches, Groups[1].Value is "",
		// which FullInventoryRefusesAndTheItemStays relies on for IsPicking.
		return Regex.Match (Commands.Run ("show " + name), "\\b" + field + "=(\\([^)]*\\)|\\[[^\\]]*\\]|[^,}\\n]*)").Groups[1].Value;
	}

	[Fact]
	public void StartButtonLoadsInGame () {
		Assert.StartsWith ("error: unknown object", Commands.Run ("show Player"));
		InGame ();
		Assert.Equal ("True", Field ("Player", "active"));
		Assert.StartsWith ("error: unknown object", Commands.Run ("show StartButton"));
	}

	[Fact]
	public void JumpGoesUpLandsAndReturnsToIdle () {
		InGame ();
		Run ("click Player PlayerCtrl.JumpProcess");
		// The jump sets an upward velocity of 250. JumpState then goes 2 in the air, 3 once the
		// foot touches Ground, and 0 back at idle.
		Assert.Equal ("(0.00, 250.00, 0.00)", Field ("Player", "velocity"));
		Run ("state Player JumpAniProcess");
		Assert.Equal ("2", Field ("Player", "JumpState"));
		Run ("touch Player/Foot Ground");
		Assert.Equal ("3", Field ("Player", "JumpState"));
		Run ("state Player BackToIdle");
		Assert.Equal ("0", Field ("Player", "JumpState"));
	}

	[Fact]
	public void JumpIsRefusedWhileAttackingOrPickingUp () {
		InGame ();
		// A jump during a swing is refused, then BackToIdle ends the swing so that the refusal
		// during pick-up is tested on its own.
		Run (Swing, "click Player PlayerCtrl.JumpProcess", "state Player BackToIdle");
		Run ("click Player PlayerCtrl.PickUpProcess", "click Player PlayerCtrl.JumpProcess");
		Assert.Equal ("(0.00, 0.00, 0.00)", Field ("Player", "velocity"));
		Assert.Equal ("0", Field ("Player", "JumpState"));
	}

	[Fact]
	public void HandOrAxeSwingHitsAnimalTreeOrRock () {
		InGame ();
		// The Bear starts at 10, as the gun test shows, so one hand hit leaves 9.
		Run (Swing, "wait 0.02", "touch Player/HandR Bear");
		Assert.Equal ("9", Field ("Bear", "hpCount"));
		Run ("click Player PlayerItemCtrl.UseItem Axe", "click Player PlayerCtrl.WeaponProcess AXE");
		// One swing: the axe touch lowers Tree to 4, while the HandR touch that follows in the
		// same swing leaves Rock at 5.
		Run (Swing, "wait 0.02", "touch Player/Weapons/Axe Tree", "touch Player/HandR Rock");
		Assert.Equal ("4", Field ("Tree", "hpCount"));
		Assert.Equal ("5", Field ("Rock", "hpCount"));
	}

	[Fact]
	public void SwingHitsOnceUntilAttackStateChanges () {
		InGame ();
		// The touch before any swing does nothing. The swing's first touch takes 10 to 9, and the
		// touch 0.1 s later in the same swing adds no hit, so only a new swing reaches 8.
		Run ("touch Player/HandR Bear", Swing, "wait 0.02", "touch Player/HandR Bear", "wait 0.1", "touch Player/HandR Bear");
		Assert.Equal ("9", Field ("Bear", "hpCount"));
		Run (Swing, "wait 0.02", "touch Player/HandR Bear");
		Assert.Equal ("8", Field ("Bear", "hpCount"));
	}

	[Fact]
	public void TreeAndRockDropTheirResourceWhenHitsRunOut () {
		InGame ();
		foreach (string target in new[] { "Tree", "Rock" })
			for (int i = 0; i < 5; i++) Run (Swing, "wait 0.02", "touch Player/HandR " + target);
		Assert.Equal ("(5.00, 0.00, 5.00)", Field ("Items/Wood(Clone)", "position"));
		Assert.Equal ("(-5.00, 0.00, 5.00)", Field ("Items/Stone(Clone)", "position"));
		Run ("wait 2.1");
		Assert.StartsWith ("error: unknown object", Commands.Run ("show Tree"));
	}

	[Fact]
	public void GunShotHitsTheFirstAnimalInThePlayersFacing () {
		InGame ();
		// Deer at z 12 stands in front of Bear at z 20 along the player's facing.
		Run ("click Player PlayerItemCtrl.UseItem Gun", "click Player PlayerCtrl.WeaponProcess GUN", "move Deer 0 0 12", "move Bear 0 0 20");
		Run ("wait 0.02", Swing, "wait 0.02");
		// The drawn line ends at z 11.5, short of Deer's 12, and only Deer is hit.
		Assert.Equal ("[(0.00, 0.00, 0.00), (0.00, 0.00, 11.50)]", Field ("Player/Weapons/Gun", "positions"));
		Run ("wait 0.1");
		Assert.Equal ("0", Field ("Deer", "hpCount"));
		Assert.Equal ("10", Field ("Bear", "hpCount"));
	}

	[Fact]
	public void GunShotThatMissesDrawsToFullRange () {
		InGame ();
		Run ("click Player PlayerItemCtrl.UseItem Gun", "click Player PlayerCtrl.WeaponProcess GUN", "wait 0.02", Swing, "wait 0.02");
		// With nothing in front, the line reaches z 100.
		Assert.Equal ("[(0.00, 0.00, 0.00), (0.00, 0.00, 100.00)]", Field ("Player/Weapons/Gun", "positions"));
	}

	[Fact]
	public void EquipShowsTheWeaponAndSetsLayersAndHands () {
		InGame ();
		Run ("click Player PlayerItemCtrl.UseItem Axe(Clone)", "click Player PlayerCtrl.WeaponProcess AXE");
		Assert.Equal ("True", Field ("Player/Weapons/Axe", "active"));
		Assert.Equal ("False", Field ("Player/Weapons/Gun", "active"));
		// With the axe the weights are [0, 1, 0] and HandL is off; back to HAND, they return to
		// [1, 0, 0] and HandL is on.
		Assert.Equal ("[0, 1, 0]", Field ("Player", "layerWeights"));
		Assert.Equal ("False", Field ("Player/HandL", "enabled"));
		Run ("click Player PlayerItemCtrl.UnUseItem", "click Player PlayerCtrl.WeaponProcess HAND");
		Assert.Equal ("False", Field ("Player/Weapons/Axe", "active"));
		Assert.Equal ("[1, 0, 0]", Field ("Player", "layerWeights"));
		Assert.Equal ("True", Field ("Player/HandL", "enabled"));
	}

	[Fact]
	public void PickUpTakesTheItemIntoTheInventory () {
		InGame ();
		Run ("click Player/PickUpArea PickUpItem.ButtonDown", "touch Player/PickUpArea Items/Meat", "wait 0.02");
		Assert.Equal ("[Meat]", Field ("Player", "items"));
		Assert.Equal ("True", Field ("Player", "IsPicking"));
		Assert.StartsWith ("error: unknown object", Commands.Run ("show Items/Meat"));
	}

	[Fact]
	public void FullInventoryRefusesAndTheItemStays () {
		InGame ();
		// slotCount 0 leaves no free slot, so the pick-up is refused. IsPicking is then absent
		// from show's output, and Field gives "".
		Run ("set Player InventoryManager.slotCount 0", "click Player/PickUpArea PickUpItem.ButtonDown", "touch Player/PickUpArea Items/Meat", "wait 0.02");
		Assert.Equal ("[]", Field ("Player", "items"));
		Assert.Equal ("", Field ("Player", "IsPicking"));
		Assert.Equal ("True", Field ("Items/Meat", "active"));
	}

	[Fact]
	public void DroppedItemIsThrownFromTheDropPointAndFreezesOnTheMap () {
		InGame ();
		// With the player at x 3, the dropped Meat starts at (3, 1, 1) moving up at 5. It is still
		// non-kinematic 0.9 s after touching Ground and kinematic by 1.1 s.
		Run ("move Player 3 0 0", "click Player PlayerItemCtrl.DropItem Meat", "touch Items/Meat(Clone) Ground");
		Assert.Equal ("(3.00, 1.00, 1.00)", Field ("Items/Meat(Clone)", "position"));
		Assert.Equal ("(0.00, 5.00, 0.00)", Field ("Items/Meat(Clone)", "velocity"));
		Run ("wait 0.9");
		Assert.Equal ("False", Field ("Items/Meat(Clone)", "isKinematic"));
		Run ("wait 0.2");
		Assert.Equal ("True", Field ("Items/Meat(Clone)", "isKinematic"));
	}

	[Fact]
	public void DroppingNoItemDoesNothing () {
		InGame ();
		Run ("click Player PlayerItemCtrl.DropItem");
		Assert.StartsWith ("error: unknown object", Commands.Run ("show Items/Meat(Clone)"));
	}

	[Fact]
	public void OutfitChangesStepThroughTheVariantsAndWrap () {
		InGame ();
		Run ("click Player PlayerItemCtrl.ChangeHair", "click Player PlayerItemCtrl.ChangeBody", "click Player PlayerItemCtrl.ChangeGlasses");
		// One click each switches hair from head_22_afro_B to head_01_short_A; a second ChangeHair
		// brings head_22_afro_B back.
		Assert.Equal ("False", Field ("Player/Hair/head_22_afro_B", "active"));
		Assert.Equal ("True", Field ("Player/Hair/head_01_short_A", "active"));
		Assert.Equal ("True", Field ("Player/Body/Body_01_basic", "active"));
		Assert.Equal ("True", Field ("Player/Glasses/head_add_glasses_A", "active"));
		Run ("click Player PlayerItemCtrl.ChangeHair");
		Assert.Equal ("True", Field ("Player/Hair/head_22_afro_B", "active"));
	}

	[Fact]
	public void CameraFollowsFromBehindAboveAndTurns () {
		InGame ();
		Run ("move Player 5 0 5", "wait 1");
		// Player at (5, 0, 5) puts the camera at (5, 10, -5), an offset of (0, 10, -10). After Q
		// the camera is at (-5, 10, 5), an offset of (-10, 10, 0).
		Assert.Equal ("(5.00, 10.00, -5.00)", Field ("\"Main Camera\"", "position"));
		Run ("click \"Main Camera\" CameraCtrl.DirectionProcessQ", "wait 1");
		Assert.Equal ("(-5.00, 10.00, 5.00)", Field ("\"Main Camera\"", "position"));
		Run ("click \"Main Camera\" CameraCtrl.Click");
		Assert.Equal ("True", Field ("\"Main Camera\"", "click"));
		Run ("click \"Main Camera\" CameraCtrl.unClick");
		Assert.Equal ("False", Field ("\"Main Camera\"", "click"));
	}

	[Fact]
	public void CameraDirectionsWrapAtBothEnds () {
		InGame ();
		Run ("click \"Main Camera\" CameraCtrl.DirectionProcessE");
		// One E gives LEFT, and one Q from there gives FORWARD again.
		Assert.Equal ("LEFT", Field ("\"Main Camera\"", "cameraDirection"));
		Run ("click \"Main Camera\" CameraCtrl.DirectionProcessQ");
		Assert.Equal ("FORWARD", Field ("\"Main Camera\"", "cameraDirection"));
	}

	[Fact]
	public void HostileAnimalWandersChasesBitesAndDies () {
		InGame ();
		Run ("wait 5.5");
		// After 5.5 s the Wolf is no longer at (-20, 0, 20). Moved to z 10, two seconds later it
		// is attacking.
		Assert.NotEqual ("(-20.00, 0.00, 20.00)", Field ("Wolf", "position"));
		Run ("move Wolf 0 0 10", "wait 2");
		Assert.Equal ("1", Field ("Wolf", "AttackState"));
		Run ("touch Wolf Player", "wait 0.02");
		Assert.Equal ("0.8", Field ("HPBar", "fill"));
		// hpCount 1 makes one hit fatal. Meat drops where the Wolf died, and the Wolf is removed
		// 2.1 s later.
		Run ("set Wolf AnimalCtrl.hpCount 1", Swing, "wait 0.02", "touch Player/HandR Wolf", "wait 0.02");
		Assert.Equal ("True", Field ("Wolf", "isPlaying"));
		Assert.Equal (Field ("Wolf", "position"), Field ("Items/Meat(Clone)", "position"));
		Run ("wait 2.1");
		Assert.StartsWith ("error: unknown object", Commands.Run ("show Wolf"));
		// The chase sound plays through instead of restarting every frame.
		Run ("move Bear 0 0 8", "wait 0.5");
		Assert.True (float.Parse (Field ("Bear", "time"), CultureInfo.InvariantCulture) > 0.4f);
	}

	[Fact]
	public void HostileAnimalBitesOncePerAttackAndWaitsThreeSeconds () {
		InGame ();
		// The two touches in one attack lower the player's hpCount only to 4. After
		// TigerBehaviour, AttackState stays 0 at 2.5 s and is 1 again by 3.1 s.
		Run ("wait 3", "move Bear 0 0 1", "wait 0.02", "touch Bear Player", "touch Bear Player", "state Bear TigerBehaviour", "wait 2.5");
		Assert.Equal ("4", Field ("Player", "hpCount"));
		Assert.Equal ("0", Field ("Bear", "AttackState"));
		Run ("wait 0.6");
		Assert.Equal ("1", Field ("Bear", "AttackState"));
	}

	[Fact]
	public void PreyFleesAndDiesDroppingItsItem () {
		InGame ();
		Run ("move Deer 0 0 5", "wait 0.5");
		// GameObject.Find is used here because the flee check needs a numeric comparison: the
		// Deer, set at z 5, is past 5.5 after 0.5 s.
		Assert.True (GameObject.Find ("Deer").transform.position.z > 5.5f);
		Run ("set Deer AnimalCtrl2.hpCount 1", Swing, "wait 0.02", "touch Player/HandR Deer", "wait 0.02");
		Assert.Equal ("True", Field ("Deer", "isDead"));
		Assert.Equal (Field ("Deer", "position"), Field ("Items/Meat(Clone)", "position"));
	}

	[Fact]
	public void TigerChasesAndAlternatesAttacks () {
		InGame ();
		Run ("move Tiger 0 0 10", "wait 2");
		// After 2 s of chase the Tiger is in AttackState 2, and after TigerBehaviour plus 0.5 s it
		// is in 1.
		Assert.Equal ("2", Field ("Tiger", "AttackState"));
		Run ("state Tiger TigerBehaviour", "wait 0.5");
		Assert.Equal ("1", Field ("Tiger", "AttackState"));
	}

	[Fact]
	public void HungerFallsAndStarvationKills () {
		InGame ();
		Run ("wait 5");
		// Five seconds lower the hunger bar to 0.99. Hunger set to 50 earns Achievement07 within 5
		// s, and hunger 0 earns Achievement08 and disables Player3DExample.
		Assert.Equal ("0.99", Field ("HungerBar", "fill"));
		Run ("set Player PlayerCtrl.hunger 50", "wait 5");
		Assert.Equal ("Achievement07 complete", Field ("HUD", "text"));
		Run ("set Player PlayerCtrl.hunger 0", "move Wolf 0 0 10", "wait 1");
		Assert.Equal ("Achievement08 complete", Field ("HUD", "text"));
		Assert.False (GameObject.Find ("Player").GetComponent<Player3DExample> ().enabled);
		// One second later the Wolf is still where it was moved.
		Assert.Equal ("(0.00, 0.00, 10.00)", Field ("Wolf", "position"));
	}

	[Fact]
	public void EatFoodRaisesHungerToAtMost100 () {
		InGame ();
		Run ("set Player PlayerCtrl.hunger 50", "click Player PlayerCtrl.EatFood 30");
		// 50 + 30 gives 80. A further 30 would give 110, which is capped at 100.
		Assert.Equal ("80", Field ("Player", "hunger"));
		Run ("click Player PlayerCtrl.EatFood 30");
		Assert.Equal ("100", Field ("Player", "hunger"));
	}

	[Fact]
	public void MusicVolumeFollowsTheBarAndClickTogglesMute () {
		InGame ();
		Run ("set VolumeBar Scrollbar.value 0.2", "wait 0.02", "click BGM BgmController.OnClick");
		// The BGM volume takes the bar's 0.2, and each OnClick flips mute.
		Assert.Equal ("0.2", Field ("BGM", "volume"));
		Assert.Equal ("True", Field ("BGM", "mute"));
		Run ("click BGM BgmController.OnClick");
		Assert.Equal ("False", Field ("BGM", "mute"));
	}
}
