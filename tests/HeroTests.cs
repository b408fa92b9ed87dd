using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The level the hero tests run in (the example's level start, Didi found or not), with the
/// LoadNextLevel screen a lost life passes through. Each test adds its own objects.
/// </summary>
static class HeroStage
{
    public static GameObject Load(int firstNumber, Action extra, bool didi = false)
    {
        GameObject hero = Stage.Level("HeroLevel", firstNumber, () =>
        {
            CharacterStats.foundDidi = didi;
            if (extra != null) extra();
        });
        Host.Register("LoadNextLevel", () =>
        {
            Scenes.Obj("LoadNextLevel", 0, 0, typeof(LoadNextLevel));
            Scenes.Obj("Lifes", 0, 0, typeof(TextMesh));
            Scenes.Obj("3Faces", 0, 0);
            Scenes.Obj("GAME OVER", 0, 0, typeof(AudioSource));
        });
        return hero;
    }

    public static float Health() { return Stage.Hero().Get<killPlayer>().health; }

    /// <summary>A hazard on the floor, tagged as killPlayer's scripts take damage from.</summary>
    public static GameObject Spike(float x, float width = 1)
    {
        GameObject spike = Scenes.Box("Espinho", x, -0.5f, width, 1, Scenes.Enemy);
        spike.tag = "Deadly";
        return spike;
    }

    /// <summary>A body as the scripts that look for the player see it: tagged Player, on the player layer, kinematic.</summary>
    public static GameObject Body(string name, float x, float y, float width, float height, params Type[] components)
    {
        GameObject body = Scenes.Box(name, x, y, width, height, Scenes.PlayerLayer, components);
        body.tag = "Player";
        body.AddComponent<Rigidbody>().isKinematic = true;
        return body;
    }
}

/// <summary>The fire key shoots the way the hero faces, and shots take their power off enemies.</summary>
public class HeroWeaponTests
{
    static Bala Shoot()
    {
        Stage.Press(1, KeyCode.P);
        return (Bala)UnityEngine.Object.FindObjectsOfType(typeof(Bala))[0];
    }

    [Fact]
    public void ShotFliesTheWayTheHeroFacesAndTakesItsPowerOffTheEnemy()
    {
        GameObject hero = Stage.Level(0);
        var enemy = GameObject.Find("Inimigo").Get<EnemyHit>();
        Stage.Press(60, KeyCode.RightArrow);
        Stage.Press(1, KeyCode.LeftArrow);
        Bala back = Shoot();
        Host.Step(20);
        Assert.True(back.transform.position.x < hero.transform.position.x - 2);
        Stage.Press(1, KeyCode.RightArrow);
        Shoot();
        Host.Step(60);
        Assert.Equal(2f, enemy.life);
    }

    [Fact]
    public void UpgradedShotDoublesTheDamage()
    {
        Stage.Level(0);
        var enemy = GameObject.Find("Inimigo").Get<EnemyHit>();
        CharacterStats.tiro = 1;
        Stage.Press(60, KeyCode.RightArrow);
        Shoot();
        Host.Step(60);
        Assert.Equal(1f, enemy.life);
    }
}

/// <summary>The switch key passes control between the heroes found; a fallen hero hands over.</summary>
public class HeroSwitchTests
{
    [Fact]
    public void SwitchKeyHandsControlToTheNextHeroButNotWhileBlinking()
    {
        GameObject afonso = HeroStage.Load(0, () => HeroStage.Spike(6), didi: true);
        Stage.Press(1, KeyCode.Q);
        GameObject didi = Stage.Hero();
        Assert.Equal("Didi", didi.name);
        Assert.False(afonso.activeInHierarchy);
        Host.Hold(KeyCode.RightArrow);
        Assert.True(Stage.StepUntil(() => HeroStage.Health() < 7, 120));
        Host.ReleaseAll();
        Stage.Press(1, KeyCode.Q);
        Assert.Same(didi, Stage.Hero());
        Host.Step(120);
        Stage.Press(1, KeyCode.Q);
        Assert.Same(afonso, Stage.Hero());
    }

    [Fact]
    public void FallenHeroHandsOverThroughCharacterOutAndCharacterBegin()
    {
        GameObject afonso = HeroStage.Load(0, () => HeroStage.Spike(10, 10), didi: true);
        Host.Hold(KeyCode.RightArrow);
        Assert.True(Stage.StepUntil(() => !afonso.activeInHierarchy, 600));
        Host.ReleaseAll();
        Assert.True(Stage.StepUntil(() => GameObject.Find("CharacterOut(Clone)") != null, 300));
        Assert.True(Stage.StepUntil(() => GameObject.Find("CharacterBegin(Clone)") != null, 100));
        Assert.True(Stage.StepUntil(() => Stage.Hero() != null, 200));
        Assert.Equal("Didi", Stage.Hero().name);
        Assert.Equal(new[] { Stage.Hero() }, ChangeCharacter.characterArray);
        Assert.Equal(new[] { afonso }, ChangeCharacter.deadCharacterArray);
        Assert.Equal(2, CharacterStats.lifes);
    }

    [Fact]
    public void CagesShowTheLockedMarksOfTheHeroesNotChosen()
    {
        var marks = new System.Collections.Generic.Dictionary<string, Renderer>();
        HeroStage.Load(0, () =>
        {
            foreach (string name in new[] { "BetoLocked", "DidiLocked", "DidiLocked2", "AfonsoLocked" })
                (marks[name] = Scenes.Obj(name, 0, 0, typeof(Renderer)).renderer).enabled = false;
            Scenes.Obj("Jaulas", 0, 0, typeof(JaulasPrimeiraFase));
        });
        Assert.True(Stage.StepUntil(() => marks["BetoLocked"].enabled, 120));
        Assert.True(marks["DidiLocked2"].enabled);
        Assert.False(marks["AfonsoLocked"].enabled || marks["DidiLocked"].enabled);
        Assert.Equal("Afonso", GameObject.Find("Jaulas").Get<JaulasPrimeiraFase>().player.name);
    }
}

/// <summary>Damage, blinking invulnerability, lives and the checkpoint a hero comes back at.</summary>
public class HeroDamageTests
{
    [Fact]
    public void DeadlyTouchCostsHealthAndStartsBlinkingInvulnerability()
    {
        GameObject hero = HeroStage.Load(0, () => HeroStage.Spike(6));
        var kill = hero.Get<killPlayer>();
        Host.Hold(KeyCode.RightArrow);
        Assert.True(Stage.StepUntil(() => kill.health < 7, 120));
        Assert.Equal(4f, kill.health);
        Assert.True(Stage.StepUntil(() => !kill.mesh.renderer.enabled, 20));
        Assert.True(kill.invencible && hero.Get<ChangeCharacter>().cantChange);
        Assert.True(Stage.StepUntil(() => !kill.invencible, 120));
        Assert.True(kill.mesh.renderer.enabled);
        Assert.Equal(4f, kill.health);
    }

    [Fact]
    public void LastHeroLosesALifeAndComesBackAtTheCheckPointPassed()
    {
        GameObject hero = HeroStage.Load(0, () =>
        {
            HeroStage.Spike(10, 10);
            GameObject flag = Scenes.Box("CheckPoint", 3, 0, 1, 3, 0, typeof(AudioSource), typeof(RealCheckPoint));
            flag.Get<BoxCollider>().isTrigger = true;
            flag.Child("Bandeira", 0, 1, typeof(Renderer)).Child("Brilho", 0, 0).Inactive();
            var check = flag.Get<RealCheckPoint>();
            check.myNumber = 1;
            check.mainCharacters = GameObject.Find("LevelBegin");
            check.mainCharactersPos = new Vector3(3, 0, 0);
            check.cameraOrtoPos = new Vector3(3, 2, 0);
            check.horizontal = true;
            check.startSection = Scenes.Obj("Inicio", 0, 0);
            check.checkPointSection = Scenes.Obj("SecaoCheckPoint", 0, 0).Inactive();
        });
        Host.Hold(KeyCode.RightArrow);
        Assert.True(Stage.StepUntil(() => !hero.activeInHierarchy, 600));
        Host.ReleaseAll();
        Assert.True(Stage.StepUntil(() => Application.loadedLevelName == "LoadNextLevel", 300));
        Assert.Equal(1, CharacterStats.lifes);
        Assert.True(Stage.StepUntil(() => Application.loadedLevelName == "HeroLevel", 200));
        Assert.True(Stage.StepUntil(() => GameObject.Find("CharacterBegin(Clone)") != null, 100));
        Assert.True(Stage.StepUntil(() => Stage.Hero() != null, 300));
        Host.Step(10);
        Assert.Equal(3f, Stage.Hero().transform.position.x, 2);
        Assert.Equal(-0.2f, Stage.Hero().transform.position.y, 2);
        Assert.Equal(7f, HeroStage.Health());
    }

    /// <summary>A Deadly2 hazard takes no health but knocks the hero back and starts the blinking invulnerability.</summary>
    [Fact]
    public void Deadly2TouchKnocksBackWithoutCostingHealth()
    {
        GameObject hero = HeroStage.Load(0, () => HeroStage.Spike(6).tag = "Deadly2");
        var kill = hero.Get<killPlayer>();
        Host.Hold(KeyCode.RightArrow);
        Assert.True(Stage.StepUntil(() => kill.invencible, 120));
        Host.ReleaseAll();
        Host.Step(10);
        Assert.True(hero.transform.position.x < 5);
        Assert.Equal(7f, kill.health);
    }

    /// <summary>The spawn point over a pit, ground from x 4 to 10, and a checkpoint flag at x 6 that the hero's body touches.</summary>
    static Transform SpawnBesideAPit(bool eva, out GameObject body)
    {
        GameObject spawn = null, heroBody = null;
        Stage.Build(() =>
        {
            Scenes.Obj("CameraOrto", 0, 2, typeof(Camera));
            spawn = Scenes.Obj("PlayerSpawn", 0, 0, typeof(PlayerSpawn), typeof(PlayerSpawnEVA));
            spawn.Get<PlayerSpawn>().collisionMask = spawn.Get<PlayerSpawnEVA>().collisionMask = 1 << Scenes.Terrain;
            spawn.Get<PlayerSpawnEVA>().enabled = false;
            Scenes.Box("Chao", 7, -1.5f, 6, 1, Scenes.Terrain);
            GameObject flag = Scenes.Box("CheckPoint", 6, 0, 1, 3, 0, typeof(CheckPoint));
            flag.Get<BoxCollider>().isTrigger = true;
            flag.Get<CheckPoint>().evaCheckPoint = eva;
            heroBody = HeroStage.Body("Heroi", 6, -0.2f, 0.8f, 1.6f);
        });
        Host.Step(2);
        body = heroBody;
        return spawn.transform;
    }

    /// <summary>With no hero in play the respawn marker drops to the ground under the checkpoint, and follows a hero once one comes.</summary>
    [Fact]
    public void SpawnMarkerKeepsCheckingWhileNoHeroIsInPlay()
    {
        Transform spawn = SpawnBesideAPit(false, out GameObject body);
        UnityEngine.Object.Destroy(body);
        Host.Step(200);
        Assert.Equal(6f, spawn.position.x, 3);
        Assert.Equal(-0.5f, spawn.position.y, 3);
        HeroStage.Body("Heroi", 8, -0.2f, 0.8f, 1.6f);
        Host.Step(40);
        Assert.Equal(8f, spawn.position.x, 3);
        Assert.Equal(-0.5f, spawn.position.y, 3);
    }

    /// <summary>After an EVA checkpoint the respawn marker sits on the ground under it, even while the hero is over a pit.</summary>
    [Fact]
    public void EvaCheckPointKeepsTheMarkerOnTheGroundUnderIt()
    {
        Transform spawn = SpawnBesideAPit(true, out GameObject body);
        body.transform.position = new Vector3(2, -0.2f, 0);
        Host.Step(200);
        Assert.Equal(7f, spawn.position.x, 3);
        Assert.Equal(-0.5f, spawn.position.y, 3);
    }
}

/// <summary>Coins add to the money, health refills stop at full health.</summary>
public class HeroPickupTests
{
    static GameObject Refill(float x)
    {
        GameObject life = Scenes.Box("BigLife", x, 0, 0.5f, 0.5f, 0, typeof(Renderer), typeof(AudioSource), typeof(PowerUp));
        life.Get<AudioSource>().clip = new AudioClip { name = "vida" };
        life.Get<PowerUp>().collisionMask = 1 << Scenes.Terrain;
        return life;
    }

    [Fact]
    public void CoinAddsItsValueAndRefillsRaiseHealthUpToTheLimit()
    {
        HeroStage.Load(0, () => { Scenes.Coin(2, 0); HeroStage.Spike(6); Refill(-3); Refill(-5); });
        Host.Hold(KeyCode.RightArrow);
        Assert.True(Stage.StepUntil(() => HeroStage.Health() < 7, 120));
        Host.ReleaseAll();
        Assert.Equal(10, CharacterStats.dinheiro);
        Assert.Equal(4f, HeroStage.Health());
        Host.Step(100);
        Host.Hold(KeyCode.LeftArrow);
        Assert.True(Stage.StepUntil(() => Stage.Hero().transform.position.x < -3.5f, 300));
        Assert.Equal(6f, HeroStage.Health());
        Assert.True(Stage.StepUntil(() => Stage.Hero().transform.position.x < -6, 300));
        Assert.Equal(7f, HeroStage.Health());
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// A ridden robot, which has no hero switching, takes a health pack at full health: the pack
    /// fills its shields and time runs on at full speed.
    /// </summary>
    [Fact]
    public void RefillAtFullHealthFillsTheRiddenRobotsShields()
    {
        GameObject robot = null;
        HeroStage.Load(0, () =>
        {
            robot = HeroStage.Body("RoboMontaria", 10, 0, 2, 2.8f, typeof(killPlayer)).Inactive();
            robot.Get<killPlayer>().enabled = false;
            robot.Get<killPlayer>().shieldTotal = 2;
            Refill(10);
        });
        // Mounting hides the hero and brings in the robot at the hero's health.
        Stage.Hero().SetActive(false);
        robot.Get<killPlayer>().health = 7;
        robot.SetActive(true);
        Host.Step(60);
        Assert.Equal(2, robot.Get<killPlayer>().shield);
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// With gravity flipped a dropped pickup falls up to the ceiling and settles there, under it.
    /// </summary>
    [Fact]
    public void DroppedPickupSettlesOnTheCeilingWhileGravityIsFlipped()
    {
        Stage.Build(() =>
        {
            PlayerController.gravidade = -60;
            Scenes.Box("Teto", 0, 4, 10, 1, Scenes.Terrain);
            GameObject life = Refill(0);
            life.AddComponent<Rigidbody>().useGravity = false;
            Scenes.Obj("Drop", 0, 0, typeof(ObjectDrop)).Get<ObjectDrop>().items.Add(Host.Prefab(life));
        });
        Host.Step(60);
        Transform pickup = GameObject.Find("BigLife(Clone)").transform;
        Assert.Equal(3f, pickup.position.y, 3);
        Host.Step(30);
        Assert.Equal(3f, pickup.position.y, 3);
    }
}

/// <summary>The HUD shows the money and the health bar follows the hero's health.</summary>
public class HeroHudTests
{
    [Fact]
    public void HudShowsTheMoneyAndFollowsHealth()
    {
        HeroStage.Load(0, () => { Scenes.Coin(2, 0); HeroStage.Spike(6); });
        Transform bar = GameObject.Find("HealthBar").transform;
        Assert.Equal(0.05f, bar.localScale.y, 3);
        Host.Hold(KeyCode.RightArrow);
        Assert.True(Stage.StepUntil(() => HeroStage.Health() < 7, 120));
        Host.ReleaseAll();
        Host.Step(25);
        Assert.Equal("$0000010", GameObject.Find("Dinheiro").Get<TextMesh>().text);
        Assert.Equal("$0000010", GameObject.Find("DinheiroSombra").Get<TextMesh>().text);
        Assert.Equal(Mathf.Ceil(3 * 8.28f) + 0.05f, bar.localScale.y, 3);
    }

    /// <summary>A level whose HUD holds no defence bar still has its health bar follow health.</summary>
    [Fact]
    public void HealthBarFollowsHealthWithoutADefenceBar()
    {
        HeroStage.Load(0, () => { UnityEngine.Object.DestroyImmediate(GameObject.Find("DefesaBar")); HeroStage.Spike(6); });
        Transform bar = GameObject.Find("HealthBar").transform;
        Host.Hold(KeyCode.RightArrow);
        Assert.True(Stage.StepUntil(() => HeroStage.Health() < 7, 120));
        Host.ReleaseAll();
        Host.Step(25);
        Assert.Equal(Mathf.Ceil(3 * 8.28f) + 0.05f, bar.localScale.y, 3);
    }
}

/// <summary>Upgrades the hero touches, and the collected-items screen that shows them.</summary>
public class UpgradeTests
{
    static Upgrades upgrade;

    /// <summary>An upgrade under its holder; it hides at start until the capsule hands it over.</summary>
    static void Place()
    {
        GameObject item = Scenes.Obj("Upgrade", 3, 0).Child("UpgradeItem", 0, 0, typeof(BoxCollider), typeof(Renderer), typeof(AudioSource), typeof(Upgrades));
        item.Get<AudioSource>().clip = new AudioClip { name = "upgrade" };
        upgrade = item.Get<Upgrades>();
        upgrade.meuNumero = 4;
        upgrade.creuza = Scenes.Obj("Creuza", 0, 0).Inactive();
    }

    [Fact]
    public void AmmoUpgradeIsTakenAndShownOnTheCollectedItems()
    {
        GameObject menu = null;
        HeroStage.Load(0, () =>
        {
            Place();
            upgrade.municao = true;
            menu = Scenes.Obj("ItensColetados", 0, 0, typeof(MenuItensColetados)).Inactive();
            menu.Child("Municao", 0, 0, typeof(Renderer)).Get<Renderer>().enabled = false;
        });
        GameObject item = upgrade.gameObject;
        item.SetActive(true);
        Stage.Press(60, KeyCode.RightArrow);
        Assert.True(CharacterStats.municaoUp);
        Assert.Equal(1, CharacterStats.upgradesColetados[4]);
        Assert.True(item == null);
        Assert.Contains(GameObject.Find("Audio1").audio.played, c => c.name == "upgrade");
        menu.SetActive(true);
        Assert.True(GameObject.Find("Municao").renderer.enabled);
    }

    [Fact]
    public void ShieldUpgradeAlreadyOwnedShowsTheNoticeOnce()
    {
        HeroStage.Load(0, () => { Place(); upgrade.vida = true; });
        CharacterStats.afonsoShield = 3;
        upgrade.gameObject.SetActive(true);
        Stage.Press(60, KeyCode.RightArrow);
        Assert.True(upgrade.creuza.activeSelf);
        upgrade.creuza.SetActive(false);
        Stage.Press(60, KeyCode.LeftArrow);
        Assert.False(upgrade.creuza.activeSelf);
        Assert.True(upgrade != null);
        Assert.Equal(0, CharacterStats.upgradesColetados[4]);
    }
}
