/*
 * Runs springs, bomb platforms, boulder spawners, gravity flips, the moto stage and mech riding in
 * levels that the tests build with Stage.Level or register with Host by name. The hero is moved
 * only through held keys and counted frames. Statics keep their values between tests, so several
 * tests first set one back to its fresh-run value. Mech builds an empty mech and a rideable one
 * that name each other as prefabs, so mounting and dismounting swap one for the other. Positions
 * are asserted in exact world units, so the sizes and offsets in the builders matter.
 */
using UnityEngine;
using Xunit;

/// <summary>Springs, moving platforms and bomb platforms.</summary>
public class HazardTests
{
    [Fact]
    public void SpringLaunchesTheHeroOntoAMovingPlatformWhileATouchedBombPlatformBlowsUp()
    {
        GameObject platform = null, bomb = null;
        GameObject hero = Stage.Level("Fase", 1, () =>
        {
            // The bomb platform is a piece of floor; its fuse is a trigger child just above it.
            bomb = Scenes.Box("PlataformaBomba", 1.5f, -1.5f, 1, 1, Scenes.Terrain);
            GameObject fuse = bomb.Child("Bomba", 0, 0.2f, typeof(PlataformaBomba));
            fuse.AddComponent<BoxCollider>().isTrigger = true;
            var b = fuse.Get<PlataformaBomba>();
            // With tempo 1, the bomb is still present after 75 frames and destroyed by 165,
            // leaving an Explosao clone.
            b.tempo = 1;
            b.luz = fuse.Child("Luz", 0, 0, typeof(Renderer));
            b.fundoObject = bomb.Child("Fundo", 0, 0);
            b.bombaExplosao = Scenes.Effect("Explosao");
            // The spring spans y -1 to -0.5, so it stands on the bomb box's top at -1; being on
            // layer 0, it is not floor.
            GameObject spring = Scenes.Box("Mola", 3, -0.75f, 1, 0.5f, 0, typeof(Spring));
            spring.Get<Spring>().alturaPulo = 30;
            spring.Get<Spring>().sprite1 = spring.Child("Mola1", 0, 0, typeof(Renderer));
            spring.Get<Spring>().sprite2 = spring.Child("Mola2", 0, 0, typeof(Renderer));
            // High above the floor, drifting left at one unit a second.
            platform = Scenes.Box("Plataforma", 16, 1.5f, 10, 0.5f, Scenes.Terrain, typeof(Move));
            platform.tag = "Moving";
            platform.Get<Move>().movement = new Vector3(-1, 0, 0);
        });

        Host.Hold(KeyCode.RightArrow);
        Host.Step(45);
        Assert.True(hero.transform.position.y > 6, "a plain jump peaks near 3; the spring's near 7");
        Host.Step(30);
        // The hero rides the Moving platform as its grandchild, through one intermediate
        // transform.
        Assert.Same(platform.transform, hero.transform.parent.parent);
        Assert.False(bomb == null, "the bomb waits out its countdown");

        Host.Release(KeyCode.RightArrow);
        float heroX = hero.transform.position.x, platformX = platform.transform.position.x;
        Host.Step(60);
        // Move's movement of -1 on x shifts the platform about 1 unit left in 60 frames, and the
        // still hero moves by the same amount.
        Assert.Equal(-1f, platform.transform.position.x - platformX, 1);
        Assert.Equal(platform.transform.position.x - platformX, hero.transform.position.x - heroX, 3);
        // 2.55 is the platform top, 1.5 + 0.25, plus the hero's 0.8 half height, the same 0.8 the
        // gravity test subtracts.
        Assert.Equal(2.55f, hero.transform.position.y, 3);

        Host.Step(30);
        Assert.True(bomb == null);
        Assert.NotNull(GameObject.Find("Explosao(Clone)"));
    }

    /// <summary>A boulder spawner drops boulders ahead of the camera, each shifted sideways by the spawner's offset.</summary>
    [Fact]
    public void SpawnerShiftsEachBoulderByItsOffset()
    {
        Boulder spawner = null;
        Stage.Build(() =>
        {
            Scenes.Obj("CameraOrto", 0, 0, typeof(Camera));
            // The boulder template is a 2 by 2 Terrain box with its collider off, handed to the
            // spawner through Host.Prefab.
            GameObject boulder = Scenes.Box("Pedra", 0, 0, 2, 2, Scenes.Terrain, typeof(Renderer), typeof(Boulder));
            boulder.collider.enabled = false;
            spawner = Scenes.Obj("BoulderCaller", 0, 0, typeof(Boulder)).Get<Boulder>();
            spawner.caller = true;
            spawner.boulder = Host.Prefab(boulder);
            spawner.tempo = 1;
            spawner.posisaoAdicional = 20;
        });
        // With the camera at x 0 and posisaoAdicional 20, the range -4 to 5 becomes 16 to 25.
        Host.Step(190);
        // The camera's x plus -4 to 5, plus the offset.
        Assert.InRange(spawner.boulderAtual.transform.position.x, 16, 25);
    }
}

/// <summary>Gravity flips.</summary>
public class GravityTests
{
    [Fact]
    public void ShootingAGravityBallFlipsGravityAndTheHeroFallsOntoTheCeiling()
    {
        GravityBall.delay = false; // statics as a fresh run starts with them
        GameObject hero = Stage.Level("Fase", 1, () =>
        {
            Scenes.Box("Teto", 17, 4, 30, 1, Scenes.Terrain);
            Scenes.Box("GravityBall", 9, 0, 1, 1, 0, typeof(Renderer), typeof(AudioSource), typeof(GravityBall));
        });

        // Walking right for 30 frames turns the hero toward the ball at x 9 before P, the atirar
        // key set by Stage.Restart, fires.
        Stage.Press(30, KeyCode.RightArrow);
        Stage.Press(1, KeyCode.P);
        Host.Step(60);

        Assert.Equal(-60f, PlayerController.gravidade);
        Assert.Equal(-1f, hero.transform.localScale.y);
        // 2.7 is the ceiling's underside, 4 minus half its height 1, less the hero's 0.8 half
        // height; a deltaY of 0 means the hero has settled there.
        Assert.Equal(4 - 0.5f - 0.8f, hero.transform.position.y, 3);
        Assert.Equal(0f, hero.Get<PlayerController>().deltaY);
    }
}

/// <summary>The moto stage.</summary>
public class MotoTests
{
    /// <summary>The bike on a floor with spikes and then a gap over a hole; its camera target and death as the stage holds them.</summary>
    static void MotoStage()
    {
        Scenes.LevelBase(0, 0);
        // LevelBase is expected to provide CameraOrto, which gets a disabled MotoCameraMovement.
        GameObject.Find("CameraOrto").AddComponent<MotoCameraMovement>().enabled = false;
        Scenes.Obj("HUD", 0, 6, typeof(AudioSource));
        // The floor runs from x -10 to 34 with its top at -1. The spikes span 25.5 to 26.5 on it.
        // The Hole covers 34 to 40, just past the floor's end, and is on layer 0 like the spikes.
        Scenes.Box("Chao", 12, -1.5f, 44, 1, Scenes.Terrain);
        Scenes.Box("Espinhos", 26, -0.75f, 1, 0.5f, 0).tag = "Deadly";
        Scenes.Box("Buraco", 37, -3, 6, 3, 0).tag = "Hole";

        GameObject moto = HeroStage.Body("Moto", 0, 0, 2, 1.6f, typeof(AudioSource),
            typeof(MotoController), typeof(motoKill), typeof(killPlayer));
        moto.Get<Rigidbody>().useGravity = false;
        var mc = moto.Get<MotoController>();
        mc.velocidade = 8;
        // Shifting 1 by the Terrain layer index gives a mask with only that layer's bit set.
        mc.collisionMask = 1 << Scenes.Terrain;
        mc.normalSprite = moto.Child("MotoNormal", 0, 0, typeof(Renderer));
        mc.jumpSprite = moto.Child("MotoPulo", 0, 0, typeof(Renderer));
        mc.fireSprite = moto.Child("MotoFogo", 0, 0, typeof(Renderer));
        mc.jumpSound = new AudioClip { name = "pulo" };
        mc.fallSound = new AudioClip { name = "queda" };
        // The camera target is a child 11 ahead of the bike; its disabled Move is set to 8 a unit,
        // matching velocidade.
        GameObject target = moto.Child("CameraDestinedX", 11, 0, typeof(Move));
        target.Get<Move>().enabled = false;
        target.Get<Move>().movement = new Vector3(8, 0, 0);
        var cam = GameObject.Find("CameraOrto").Get<MotoCameraMovement>();
        cam.destined = target.transform;
        cam.moveHorizontal = true;
        cam.collisionMask = 1 << Scenes.Terrain;

        var kill = moto.Get<motoKill>();
        // health mirrors killPlayer's 7, and one spike hit at dano 1 takes the shown health to 6.
        kill.health = 7;
        kill.dano = 1;
        kill.invencibleTime = 2;
        kill.hitSound = new AudioClip { name = "hit" };
        kill.sprites = new[] { mc.normalSprite, mc.jumpSprite, mc.fireSprite };
        GameObject death = Scenes.Obj("MotoMorte", 0, 0, typeof(motoDead));
        death.Child("Piloto", 0, 0, typeof(Renderer), typeof(Move)).Get<Move>().movement = new Vector3(0, 10, 0);
        kill.death = Host.Prefab(death);
        // killPlayer only holds the health the HUD shows; the bike's own scripts take the hits.
        moto.Get<killPlayer>().enabled = false;
        moto.Get<killPlayer>().health = 7;
    }

    [Fact]
    public void TheBikeSpeedsUpJumpsTakesASpikeHitAndAHoleCostsALife()
    {
        Stage.Fresh();
        MotoController.gravidade = 0; // as a fresh run starts: no gravity until the bike's first second is up
        Host.Register("FaseMoto", MotoStage);
        Application.LoadLevel("FaseMoto");
        Host.Step(1);
        GameObject moto = GameObject.Find("Moto");

        Host.Hold(KeyCode.RightArrow);
        // The distance over 6 frames times 10 is the distance per 60 frames, which must exceed 10
        // and so beat the base velocidade of 8.
        Host.Step(64);
        float x = moto.transform.position.x;
        Host.Step(6);
        Assert.True((moto.transform.position.x - x) * 10 > 10, "holding right speeds past the base 8");

        Stage.Press(20, KeyCode.Space);
        Assert.True(moto.transform.position.y > 4);
        Host.Step(60);
        Assert.Equal(0f, moto.transform.position.y);
        Assert.Equal(7f, moto.Get<killPlayer>().health);

        // These 40 frames carry the bike over the spikes, for one hit of dano 1.
        Host.Step(40);
        Assert.Equal(6f, moto.Get<killPlayer>().health);

        // The Hole destroys the bike and leaves a MotoMorte clone. The level stays loaded until,
        // 240 frames later, LoadNextLevel takes over with FaseMoto as its next level and lifes at
        // 1.
        Host.Step(60);
        Assert.True(moto == null);
        Assert.NotNull(GameObject.Find("MotoMorte(Clone)"));
        Assert.Equal("FaseMoto", Application.loadedLevelName);

        Host.Step(240);
        Assert.Equal("LoadNextLevel", Application.loadedLevelName);
        Assert.Equal("FaseMoto", LoadNextLevel.nextLevel);
        Assert.Equal(1, CharacterStats.lifes);
    }
}

/// <summary>Mech riding.</summary>
public class MechTests
{
    /// <summary>The empty mech in the scene, dropping to the floor, and the mech it spawns; each is the other's prefab.</summary>
    static GameObject Mech()
    {
        // The empty mech starts 3 units up and falls; robo becomes the prefab it spawns.
        GameObject vazio = Vazio(5, 3);
        GameObject robo = HeroStage.Body("RoboMontaria", 0, 0, 2, 2.8f, typeof(AudioSource),
            typeof(RoboMontariaController), typeof(RoboMontariaKill), typeof(killPlayer), typeof(AimControlRobo));
        robo.Get<Rigidbody>().useGravity = false;
        var rc = robo.Get<RoboMontariaController>();
        rc.speed = 5;
        rc.jumpHeight = 15;
        rc.collisionMask = 1 << Scenes.Terrain;
        rc.fogo = robo.Child("Fogo", 0, 0, typeof(Renderer));
        GameObject corpo = robo.Child("RMCorpo", 0, 0, typeof(Renderer), typeof(Shake));
        GameObject braco = corpo.Child("RMBraçoParent", 0.5f, 0.3f, typeof(Shake));
        braco.Child("ArmaRoboMontaria", 1, 0);
        GameObject frente = robo.Child("RMPernaFrenteParent", 0.3f, -1, typeof(Shake));
        frente.Child("RMPernaFrente", 0, 0, typeof(SpriteRenderer), typeof(Shake));
        frente.Child("RMPernaFrentePulo", 0, 0, typeof(SpriteRenderer));
        GameObject tras = robo.Child("RMPernaTrásParent", -0.3f, -1, typeof(Shake));
        tras.Child("RMPernaTrás", 0, 0, typeof(SpriteRenderer), typeof(Shake));
        tras.Child("RMPernaTrásPulo", 0, 0, typeof(SpriteRenderer));
        foreach (string hero in new[] { "Afonso", "Didi", "Beto" })
            corpo.Child(hero + "robo", 0, 0.8f, typeof(Renderer)).Get<Renderer>().enabled = false;
        robo.Get<RoboMontariaKill>().dano = 1;
        robo.Get<RoboMontariaKill>().invencibleTime = 1;
        robo.Get<killPlayer>().enabled = false;
        var aim = robo.Get<AimControlRobo>();
        aim.tempoEntreTiros = 0.2f;
        aim.braco = braco;
        aim.balaComum = Scenes.Bullet();
        rc.vazio = Host.Prefab(Vazio(0, 0));
        // The scene's empty mech and the rc.vazio prefab both spawn robo, and robo spawns a new
        // empty mech from rc.vazio when dismounted.
        vazio.Get<RoboMontariaVazio>().roboMontaria = rc.vazio.Get<RoboMontariaVazio>().roboMontaria = Host.Prefab(robo);
        return vazio;
    }

    static GameObject Vazio(float x, float y)
    {
        // It sits on layer 0, so it is not floor for the hero, and its collisionMask lets it land
        // on Terrain. Its health of 5 reappears on the ridden mech's killPlayer and on the clone
        // left after dismounting.
        GameObject vazio = Scenes.Box("RoboMontariaVazio", x, y, 2, 2.8f, 0, typeof(Renderer), typeof(RoboMontariaVazio), typeof(RoboMontariaKill));
        vazio.Get<RoboMontariaVazio>().collisionMask = 1 << Scenes.Terrain;
        vazio.Get<RoboMontariaKill>().health = 5;
        return vazio;
    }

    [Fact]
    public void TouchingTheEmptyMechMountsItThatMovesAndShootsAndTheSwitchKeyDismounts()
    {
        RoboMontariaVazio.montou = false; // as a fresh run starts
        GameObject vazio = null;
        GameObject hero = Stage.Level("Fase", 1, () => vazio = Mech());
        Assert.Equal(0.7f, vazio.transform.position.y, 3);

        Host.Hold(KeyCode.RightArrow);
        // Forty frames of walking right reach the mech at x 5; touching it replaces it with
        // RoboMontaria and deactivates the hero, who is kept as player.
        Host.Step(40);
        GameObject robo = GameObject.Find("RoboMontaria");
        Assert.NotNull(robo);
        Assert.True(vazio == null);
        Assert.False(hero.activeSelf);
        Assert.Same(hero, robo.Get<RoboMontariaController>().player);
        Assert.Equal(5f, robo.Get<killPlayer>().health);
        Assert.NotNull(GameObject.Find("Didirobo"));
        // Find ignores disabled renderers, so the missing Afonsorobo means the other riders'
        // sprite objects are removed or deactivated, not just hidden.
        Assert.Null(GameObject.Find("Afonsorobo"));

        float x = robo.transform.position.x;
        Host.Step(30);
        // 2.5 is speed 5 over 30 frames, half the span in which the platform moved one unit at 1 a
        // unit.
        Assert.Equal(2.5f, robo.transform.position.x - x, 2);

        Host.Release(KeyCode.RightArrow);
        Stage.Press(1, KeyCode.P);
        Host.Step(10);
        GameObject bala = GameObject.Find("Bala(Clone)");
        Assert.NotNull(bala);
        Assert.True(bala.transform.position.x > robo.transform.position.x + 3);

        x = robo.transform.position.x;
        // Q, the trocarPersonagem key from Stage.Restart, dismounts the hero: the mech goes, the
        // hero reappears at the mech's x, and the new empty mech keeps health 5.
        Stage.Press(1, KeyCode.Q);
        Host.Step(1);
        Assert.True(robo == null);
        Assert.True(hero.activeSelf);
        Assert.Equal(x, hero.transform.position.x, 3);
        Assert.Equal(5f, GameObject.Find("RoboMontariaVazio(Clone)").Get<RoboMontariaKill>().health);
        Assert.False(RoboMontariaVazio.montou);
    }
}
