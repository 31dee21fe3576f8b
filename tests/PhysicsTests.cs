// Physics through the scripts that rest on it: a shot's trigger on an enemy, a character landing
// and jumping on a floor, and pi_hero's aim ray stopping on a wall.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PhysicsTests
{
	static Host start(string scene)
	{
		var h = new Host { save = fresh.save(), output = s => { } };
		h.start(scene);
		return h;
	}

	[Fact]
	public void shot_overlapping_an_enemy_hits_it_once()
	{
		Host.scene("phys_shot", () =>
		{
			build.with<cat_hero>("hero").enabled = false;
			cat_enemy en = build.with<cat_enemy>("enemy");
			en.life = 1000;
			en.gameObject.AddComponent<BoxCollider2D>();
			// A claw shot stays alive through the hit, so it keeps overlapping the enemy.
			cat_bullet shot = build.with<cat_bullet>("shot", null, -1, 0);
			shot.tag = "bullet_hero";
			shot.bullettype = "claw";
			shot.spd = 1; shot.atk = 10; shot.atk_uchikomi = 0;
			shot.prefab_haretu = build.prefab("haretu");
			shot.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		});
		Host h = start("phys_shot");
		h.run(60);
		Assert.Empty(Engine.errors);
		Assert.Equal(990, Host.find("enemy").GetComponent<cat_enemy>().life);
		Assert.Single(h.events, "trigger enemy shot");
		Assert.Single(h.events, "created haretu(Clone)");
	}

	[Fact]
	public void character_lands_on_a_floor_jumps_and_lands_again()
	{
		Host.scene("phys_land", () =>
		{
			build.with<ud_god>("god");
			build.with<BoxCollider>("floor", null, 0, -0.5f).size = new Vector3(20, 1, 20);
			build.with<BoxCollider>("wall", null, 3, 1).size = new Vector3(1, 4, 20);
			ud_chara c = build.with<ud_chara>("chara", null, 0, 3);
			c.gameObject.AddComponent<CharacterController>();
			c.auto_run = c.fall_and_land = c.grav_ity_on = true;
		});
		Host h = start("phys_land");
		var c = Host.find("chara").GetComponent<ud_chara>();
		h.run(60);
		Assert.True(c.aerial < 0);
		Assert.Equal(1, c.transform.position.y, 2);
		c.grav_now = c.grav_jump;
		h.run(10);
		Assert.True(c.aerial > 0 && c.transform.position.y > 2);
		h.run(60);
		Assert.True(c.aerial < 0);
		Assert.Equal(1, c.transform.position.y, 2);
		// Walking into the wall stops at its face and counts side contact from its first frame.
		c.selfmoving = new Vector3(3, 0, 0);
		for (int i = 0; i < 90 && c.transform.position.x < 1.99f; i++) h.run(1);
		h.run(1);
		Assert.InRange(c.side_atari, 1, 4);
		h.run(90);
		Assert.Equal(2, c.transform.position.x, 2);
		Assert.True(c.side_atari > 0 && c.aerial < 0);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void aim_ray_hits_the_wall_on_the_masked_layer()
	{
		Host.scene("phys_aim", () =>
		{
			build.with<ud_god>("god");
			pi_hero hero = build.with<pi_hero>("hero");
			hero.gameObject.AddComponent<CharacterController>();
			Transform pivot = build.obj("pivot", hero.transform, 0, 1.5f).transform;
			build.camera("cam", 0, 0, 0).transform.SetParent(pivot, false);
			hero.chr.pos_t = new[] { pivot, build.obj("gun", pivot).transform };
			hero.aimat = build.obj("aimat").transform;
			hero.aimmask = 1 << 10;
			// A box off the mask stands in front; the wall on layer 10 behind it has its face at z 9.5.
			build.with<BoxCollider>("crate", null, 0, 1, 5);
			BoxCollider wall = build.with<BoxCollider>("wall", null, 0, 0, 10);
			wall.size = new Vector3(10, 10, 1);
			wall.gameObject.layer = 10;
		});
		Host h = start("phys_aim");
		h.run(60);
		Assert.Empty(Engine.errors);
		Vector3 aim = Host.find("aimat").transform.position;
		Assert.Equal(0, aim.x, 2);
		Assert.Equal(1.5f, aim.y, 2);
		Assert.Equal(9.5f, aim.z, 2);
	}
}
