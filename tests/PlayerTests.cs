/*
 * Checks the player's walking from the joystick and arrow keys, running and charging from the
 * buttons, and the enemies' paths, shots, hit and death clips, commands and the intro dialog.
 * Distances and health are read after set amounts of game time, so the expected numbers follow
 * from each speed or damage times that time. Clip state is read as the enabled flag of a named
 * state in the object's Animation, and Host.Run with a condition is given a time limit, after
 * which the test checks the outcome it waited for where that matters.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
	/// <summary>
	/// Looked up on each read, so the checks see the Animation on the player as it is at that
	/// moment.
	/// </summary>
	Animation PlayerAnimation
	{
		get { return level.player.GetComponent<Animation>(); }
	}

	[Fact]
	public void JoystickUpWalksForwardThenIdlesOnce()
	{
		Host.Frame();
		// Pushing straight up for one second must leave z between 2.8 and 3.1, about three units a
		// second, with no height change.
		level.joystick.Touch(0, 1);
		Host.Run(1);
		Vector3 position = level.player.transform.position;
		Assert.InRange(position.z, 2.8f, 3.1f);
		Assert.Equal(0, position.y);
		Assert.True(PlayerAnimation["Walk"].enabled);
		Assert.True(level.player.GetComponent<AudioSource>().isPlaying);
		Assert.Same(level.player.GetComponent<PlayerControll>().walkClip, level.player.GetComponent<AudioSource>().clip);
		level.joystick.Touch(0, 0);
		Host.Run(0.2f);
		Assert.True(PlayerAnimation["Idle"].enabled);
		// Letting go switches to Idle and logs the attack-up line exactly once.
		Assert.Equal(1, Count("Inside BTNAttackUp"));
		// After AnimalDied the same push moves the player no further, compared to one decimal
		// place.
		level.player.SendMessage("AnimalDied", true);
		level.joystick.Touch(0, 1);
		Host.Run(0.5f);
		Assert.Equal(position.z, level.player.transform.position.z, 1);
	}

	// The sign of the step aside and of the step forward after 0.2 s.
	[Theory]
	[InlineData(44, 0, 1)]
	[InlineData(46, 1, 1)]
	[InlineData(-46, -1, 1)]
	[InlineData(134, 1, 1)]
	[InlineData(136, 0, -1)]
	[InlineData(-136, 0, -1)]
	public void JoystickSectorsSplitAtTheirBorders(float degrees, int aside, int forward)
	{
		Host.Frame();
		// The angle is given in degrees and turned into radians; rows sit one degree on each side
		// of 45 and 135, so 44 moves straight ahead, 46 ahead and to +x, and 136 straight back.
		level.joystick.outputAngleRad = degrees / Mathf.Rad2Deg;
		level.joystick.outputForce = 1;
		Host.Run(0.2f);
		Vector3 position = level.player.transform.position;
		// Rounding to two places makes a tiny drift count as no step at all before the sign is
		// taken.
		Assert.Equal(aside, Math.Sign(Math.Round(position.x, 2)));
		Assert.Equal(forward, Math.Sign(Math.Round(position.z, 2)));
	}

	[Fact]
	public void KeysWalkOnlyWhileTheJoystickIsNotPushedPastItsThreshold()
	{
		Host.Frame();
		// With the joystick at 0.8 the held down arrow walks the player back with the Backward
		// clip; at force 1 the joystick takes over and z rises again.
		Input.heldKeys.Add(KeyCode.DownArrow);
		level.joystick.outputForce = 0.8f;
		Host.Run(0.2f);
		float z = level.player.transform.position.z;
		Assert.True(z < 0);
		Assert.True(PlayerAnimation["Backward"].enabled);
		level.joystick.outputForce = 1;
		Host.Run(0.2f);
		Assert.True(level.player.transform.position.z > z);
	}

	[Fact]
	public void RunAndChargeMoveAtSixteenUnitsASecond()
	{
		Host.Frame();
		level.player.SendMessage("RunFastDown");
		level.player.SendMessage("RunFastAttack");
		float z = level.player.transform.position.z;
		// One call moves 0.32, which is sixteen units a second times a 0.02 s step.
		level.player.SendMessage("RunFastAttack");
		Assert.Equal(0.32f, level.player.transform.position.z - z, 3);
		Assert.True(PlayerAnimation["Run"].enabled);
		level.player.SendMessage("RunFastUp");
		Assert.True(PlayerAnimation["Standby"].enabled);
		level.player.SendMessage("BtnAttackDown");
		// With the attack button held, running becomes a charge; one frame moves the same 0.32 and
		// plays Run Attack.
		level.player.SendMessage("RunFastDown");
		z = level.player.transform.position.z;
		Host.Frame();
		Assert.Equal(0.32f, level.player.transform.position.z - z, 3);
		Assert.True(PlayerAnimation["Run Attack"].enabled);
		Host.Run(2.1f);
		GameObject[] items = level.player.GetComponent<PlayerControll>().helpScreenItems;
		Assert.False(items[0].activeSelf || items[1].activeSelf || items[2].activeSelf);
		level.player.SendMessage("BtnAttackUp");
		Assert.True(PlayerAnimation["Idle"].enabled);
	}

	// A touch while not charging costs nothing, and a dead enemy is not counted again.
	[Fact]
	public void ChargingIntoAnEnemyHitsThenKillsIt()
	{
		Host.Frame();
		TerrorBehaviour1 enemy = level.enemies[0];
		// Places the player 1.4 units behind the enemy in z, close enough for the calls below to
		// reach it.
		level.player.transform.position = enemy.transform.position - new Vector3(0, 0, 1.4f);
		level.player.SendMessage("RunFastAttack");
		Assert.Equal(100, enemy.GetComponent<Status>().hp);
		// Each charging frame costs the enemy 50: 100 after the plain run, 50 after one frame, 0
		// after the next.
		level.player.SendMessage("BtnAttackDown");
		Host.Frame();
		Assert.Equal(50, enemy.GetComponent<Status>().hp);
		Assert.True(enemy.GetComponent<Animation>()["HittedStand"].enabled);
		Host.Frame();
		Assert.Equal(0, enemy.GetComponent<Status>().hp);
		Assert.False(enemy.GetComponent<CharacterController>().enabled);
		ControllerColliderHit hit = new ControllerColliderHit();
		hit.gameObject = enemy.gameObject;
		level.player.SendMessage("OnControllerColliderHit", hit);
		Host.Frame();
		Assert.Equal(1, manager.NumOfEnemiesHit);
	}

	[Fact]
	public void EnemiesWaitForPlayThenAboveLevelOneRunAPath()
	{
		TerrorBehaviour1 runner = level.enemies[0];
		// Only an enemy above level one takes a path; its three waypoint lists are cut to their
		// first stop plus one shared last waypoint.
		runner.enemyLevel = 2;
		runner.isMoveable = true;
		runner.gameObject.AddComponent<MovePopulation>();
		Transform last = Level.Make("Waypoint", null, -1, 0, 25).transform;
		runner.attackwaypoints1 = new Transform[] { runner.attackwaypoints1[0], last };
		runner.attackwaypoints2 = new Transform[] { runner.attackwaypoints2[0], last };
		runner.attackwaypoints3 = new Transform[] { runner.attackwaypoints3[0], last };
		Vector3 start = level.enemies[1].transform.position;
		// Before play the enemy does not shoot but carries an iTween; starting play removes it and
		// MovePopulation.
		Host.Run(1);
		Assert.False(runner.shotAudio.isPlaying);
		Assert.NotNull(runner.GetComponent<iTween>());
		StartPlay();
		// Raised so the runner's shots cannot end the level during the long waits below.
		manager.PlayerHealth = 1000;
		Assert.Null(runner.GetComponent<MovePopulation>());
		Assert.Null(runner.GetComponent<iTween>());
		// Waits until the runner fires, then expects it within 2.1 units of one of its three first
		// stops.
		Host.Run(30, () => runner.shotAudio.isPlaying);
		Transform[] stops = { runner.attackwaypoints1[0], runner.attackwaypoints2[0], runner.attackwaypoints3[0] };
		Assert.Contains(stops, w => Vector3.Distance(w.position, runner.transform.position) < 2.1f);
		Assert.True(runner.GetComponent<Animation>()["ShootForward"].enabled);
		Vector3 stop = runner.transform.position;
		// It leaves its stop only after running out of bullets; 1.5 units in the next 0.5 s is a
		// speed of three units a second.
		Host.Run(60, () => Vector3.Distance(stop, runner.transform.position) > 1);
		Assert.Contains("Bullets limit reached !", log.ToString());
		Assert.Contains(new string[] { "Run2", "Walking2", "InjuryRun" }, s => runner.GetComponent<Animation>()[s].enabled);
		stop = runner.transform.position;
		Host.Run(0.5f);
		Assert.Equal(1.5f, Vector3.Distance(stop, runner.transform.position), 1);
		Host.Run(30, () => Vector3.Distance(last.position, runner.transform.position) < 2);
		Assert.True(Vector3.Distance(last.position, runner.transform.position) < 2);
		// The enemy left at its default level stays where it started and shoots.
		Assert.Equal(start, level.enemies[1].transform.position);
		Assert.True(level.enemies[1].GetComponent<Animation>()["ShootForward"].enabled);
	}

	// The shot of a dying enemy still clears its blood.
	[Fact]
	public void ADyingEnemysHitStillClearsTheBlood()
	{
		TerrorBehaviour1 shooter = level.enemies[0];
		shooter.shootAccuracy = 0;
		// Without targets the other two enemies do not shoot, so all damage comes from the first.
		level.enemies[1].target = null;
		level.enemies[2].target = null;
		Host.Frame();
		level.controller.SendMessage("hideHelpScreen");
		// Starting from 50, health of 45 after its death means the dying enemy's one shot still
		// landed for 5.
		shooter.DeadAction();
		Host.Run(2);
		Assert.Equal(45, manager.PlayerHealth);
		Assert.False(shooter.blood.activeSelf);
	}

	// A shot that hits something else costs nothing.
	[Fact]
	public void OnlyAShotThatHitsThePlayerCostsHealth()
	{
		TerrorBehaviour1 shooter = level.enemies[0];
		shooter.shootAccuracy = 0;
		// A range of 1 keeps the second enemy looking around without firing.
		level.enemies[1].shotRange = 1;
		level.enemies[2].target = null;
		// The wall with a collider of radius 1 takes the first shot, so health is still 50; once
		// it is hidden, 3 s bring health to between 30 and 45, one to four more hits of 5.
		GameObject wall = Level.Make("Wall", null, -0.5f, 0.75f, 3.5f);
		wall.AddComponent<Collider>().radius = 1;
		StartPlay();
		Assert.True(shooter.shotAudio.isPlaying);
		Assert.NotNull(Find("Bullet(Clone)"));
		Assert.Equal(50, manager.PlayerHealth);
		wall.SetActive(false);
		Host.Run(3);
		Assert.InRange(manager.PlayerHealth, 30, 45);
		Assert.Equal(manager.PlayerHealth, shooter.slider.value);
		Assert.True(shooter.GetComponent<Animation>()["ShootForward"].enabled);
		// Compares forward directions instead of quaternions, which within the tolerance shows the
		// enemy faces the player.
		Near(Quaternion.LookRotation(level.player.transform.position - shooter.transform.position) * new Vector3(0, 0, 1), shooter.transform.rotation * new Vector3(0, 0, 1));
		Assert.True(level.enemies[1].GetComponent<Animation>()["LookAround2"].enabled);
		Assert.False(level.enemies[1].shotAudio.isPlaying);
	}

	// From the shooting pose either hit clip plays, and a standing enemy takes up its pose again.
	[Fact]
	public void HitsAndDeathPlayTheClipOfThePose()
	{
		StartPlay();
		TerrorBehaviour1 enemy = level.enemies[0];
		Animation animation = enemy.GetComponent<Animation>();
		enemy.HittedAction();
		Host.Run(1);
		Assert.True(animation["ShootForward"].enabled);
		// The hit clip from the shooting pose is picked by chance, so 40 tries are made and both
		// clips must have appeared; index 0 marks HittedShootPos.
		bool[] seen = new bool[2];
		for (int i = 0; i < 40; i++)
		{
			animation.Play("ShootForward");
			enemy.HittedAction();
			seen[animation["HittedShootPos"].enabled ? 0 : 1] = true;
		}
		Assert.Equal(new bool[] { true, true }, seen);
		Host.Run(1);
		animation.Play("Run2");
		enemy.HittedAction();
		Assert.True(animation["HittedStand"].enabled);
		Host.Run(1);
		Assert.True(animation["InjuryRun"].enabled);
		// A hit while running switches to InjuryRun at speed 2.
		Assert.Equal(2, enemy.moveSpeed);
		animation.Play("SitdownLookAround");
		enemy.HittedAction();
		Assert.True(animation["HittedSitdown"].enabled);
		animation.Play("ShootForward");
		enemy.DeadAction();
		Assert.False(enemy.GetComponent<CharacterController>().enabled);
		Host.Run(0.6f);
		Assert.True(animation["SlowmotionDieShooting"].enabled);
		Host.Run(3);
		Assert.False(enemy.shotAudio.isPlaying);
		Assert.False(animation.enabled || enemy.enabled);
	}

	[Fact]
	public void CommandsLookAroundFreezeAndPause()
	{
		Host.Frame();
		TerrorBehaviour1 enemy = level.enemies[0];
		Animation animation = enemy.GetComponent<Animation>();
		enemy.doCommand(4);
		Host.Run(0.3f);
		Assert.Contains(new string[] { "LookAround2", "SitdownLookAround", "IdleSitdownOnce" }, s => animation[s].enabled);
		// The pause stops the animation and speed for 0.5 s, after which both come back at speed
		// 2.
		enemy.SetPauseAnimation(0.5f);
		Assert.False(animation.enabled);
		Assert.Equal(0, enemy.moveSpeed);
		Host.Run(0.6f);
		Assert.True(animation.enabled);
		Assert.Equal(2, enemy.moveSpeed);
		enemy.setAttack();
		Assert.True(enemy.autoattackplayerflag);
		// Command 5 switches off the enemy's animation and the behaviour itself.
		enemy.doCommand(5);
		Assert.False(animation.enabled);
		Assert.False(enemy.enabled);
	}

	[Fact]
	public void DialogTypesItsTextThenSlidesAway()
	{
		Text text = level.intro.GetComponent<Text>();
		string message = text.text;
		Host.Frame();
		Assert.True(manager.pauseStatus);
		// After one frame only the first character is shown, the game is paused and the typing
		// sound plays.
		Assert.Equal(message.Substring(0, 1), text.text);
		Assert.True(level.intro.GetComponent<AudioSource>().isPlaying);
		Host.Run(30, () => !level.intro.gameObject.activeSelf);
		Assert.Equal(message, text.text);
		// Once the dialog hides itself, the full text is shown and its parent has slid to y 400.
		Near(new Vector3(0, 400, 0), level.intro.transform.parent.localPosition);
		Assert.False(manager.pauseStatus);
		Assert.False(level.intro.finalDialogCam.activeSelf);
	}

	[Fact]
	public void SkipTextEndsTheDialogAtOnce()
	{
		Host.Run(0.5f);
		level.intro.skipText();
		Assert.False(manager.pauseStatus);
		Assert.False(level.intro.finalDialogCam.activeSelf);
		Host.Run(0.6f);
		Assert.False(level.intro.gameObject.activeSelf);
		// Skipping stops the typing where it was instead of filling in the full text.
		Assert.True(level.intro.GetComponent<Text>().text.Length < 6);
	}
}
