using System;
using UnityEngine;
using Xunit;

/// <summary>Boss fights, from their trigger until BossDead marks the boss and opens the exit.</summary>
public class BossTests
{
    /// <summary>
    /// A level that begins as the example's first one does (camera, spawn, HUD, LevelBegin bringing
    /// Afonso onto a long floor), holding what the test adds; returns once the hero can act.
    /// </summary>
    static void Arena(Action build)
    {
        Stage.Level("Arena", 0, () =>
        {
            Scenes.Box("ChaoArena", 0, -1.5f, 80, 1, Scenes.Terrain);
            music = Scenes.Obj("Musica", 0, 0, typeof(AudioSource));
            bossMusic = Scenes.Obj("BossMusic", 0, 0, typeof(AudioSource)).Inactive();
            bossBar = Scenes.Obj("BossBar", 0, 5).Inactive();
            build();
        });
    }

    static GameObject music, bossMusic, bossBar;

    static GameObject megaZord, door, exit, robot;
    static GameObject[] platforms;

    /// <summary>
    /// MegaZord behind a BossTrigger, with the clips its animator would have made: the intro hands
    /// control back by FimPrimeiraAnimacao, each attack opens and closes the hatch and calls
    /// NextAttack at its end. Its EnemyHit spawns the BossDead of boss number 3; "SairFase" is the
    /// level's exit, off until then.
    /// </summary>
    static void MegaZordLevel()
    {
        GameObject dead = Scenes.Obj("BossDead", 0, 0, typeof(SoundCombo), typeof(BossDead));
        dead.Get<SoundCombo>().audioClip = new AudioClip { name = "vitoria" };
        dead.Get<SoundCombo>().tempo = 10;
        var bd = dead.Get<BossDead>();
        bd.particulasExplosao = dead.Child("Particulas", 0, 0, typeof(ParticleSystem));
        bd.explosao = Scenes.Effect("Explosao");
        bd.tempo = 2;
        bd.shakeCamera = true;
        bd.myNumber = 3;

        megaZord = Scenes.Box("MegaZord", 10, 1, 3, 4, Scenes.Enemy, typeof(Renderer), typeof(AudioSource), typeof(Animation), typeof(MegaZord), typeof(EnemyHit));
        var mz = megaZord.Get<MegaZord>();
        mz.bossBar = bossBar;
        mz.bodySprites = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        mz.bodySpriteComponent = megaZord.Child("Corpo", 0, 0, typeof(SpriteRenderer)).Get<SpriteRenderer>();
        mz.hatchOpenSound = new AudioClip { name = "hatch" };
        mz.attack1 = Scenes.Clip("Ataque1", 1.5f, "OpenHatch", 0.2f, "CloseHatch", 1, "NextAttack", 1.5f);
        mz.attack2 = Scenes.Clip("Ataque2", 2, "OpenHatch", 0.5f, "CloseHatch", 1.5f, "NextAttack", 2);
        mz.attack3 = Scenes.Clip("Ataque3", 1, "OpenHatch", 0.1f, "CloseHatch", 0.6f, "NextAttack", 1);
        megaZord.Get<Animation>().clip = Scenes.Clip("Entrada", 2, "FimPrimeiraAnimacao", 2);
        var hit = megaZord.Get<EnemyHit>();
        hit.life = 5;
        hit.myDeath = Host.Prefab(dead);
        hit.sprites = new[] { megaZord };
        megaZord.SetActive(false);

        var bt = Scenes.Box("BossTrigger", 4, 1, 1, 4, 0, typeof(BossTrigger)).Get<BossTrigger>();
        bt.chefe = megaZord;
        door = Scenes.Box("Porta", -6, 1, 1, 4, Scenes.Terrain);
        bt.objetosDestruir = new[] { door };
        bt.explosao = Scenes.Effect("Explosao");
        bt.tempo = 0.5f;
        bt.normalMusic = music;
        bt.bossMusic = bossMusic;

        exit = Scenes.Obj("SairFase", 16, 0, typeof(Renderer), typeof(AudioSource), typeof(Move), typeof(BordaTravada), typeof(sairFase));
        exit.Child("Seta", 0, 1, typeof(Renderer)).Get<Renderer>().enabled = false;
        exit.Get<Renderer>().enabled = false;
        exit.Get<Move>().enabled = false;
        exit.Get<Move>().movement = new Vector3(0, 5, 0);
        exit.Get<BordaTravada>().enabled = false;
        exit.Get<sairFase>().enabled = false;
    }

    [Fact]
    public void TheTriggeredBossShotDeadSetsItsBossPasswordBitAndOpensTheExit()
    {
        Arena(MegaZordLevel);
        Stage.Press(60, KeyCode.RightArrow);
        Host.Step(30);
        Assert.True(megaZord.activeSelf);
        Assert.True(door == null);
        Assert.True(PlayerController.stop);
        Host.Step(150);
        Assert.False(PlayerController.stop);
        Assert.True(bossBar.activeSelf);

        Stage.Press(240, KeyCode.P);
        Assert.True(megaZord == null);
        Assert.False(exit.Get<sairFase>().enabled);
        Host.Step(400);
        Assert.Equal("00010000", CharacterStats.bossPassword);
        Assert.True(exit.Get<sairFase>().enabled);
        Assert.True(bossBar == null);
        Host.Step(900);
        Assert.Equal("SaveGame", Application.loadedLevelName);
    }

    [Fact]
    public void MegaZordKeepsAttackingOnItsClipEvents()
    {
        Arena(MegaZordLevel);
        Stage.Press(60, KeyCode.RightArrow);
        // The intro ends 3 s after the trigger; attacks last 1 to 2 s and each opens and closes
        // the hatch once, so the next 12 s hold at least 5 of them.
        Host.Step(180 + 720);
        var mz = megaZord.Get<MegaZord>();
        Assert.True(megaZord.audio.played.Count >= 10, megaZord.audio.played.Count + " hatch sounds");
        Assert.True(megaZord.animation.isPlaying);
        Assert.Contains(megaZord.animation.clip, new[] { mz.attack1, mz.attack2, mz.attack3 });
    }

    /// <summary>
    /// The giant robot's arena: two platforms hang over the floor with Move, Shake and
    /// FallingPlatform sitting disabled; the robot waits below the floor.
    /// </summary>
    static void RoboGiganteLevel()
    {
        platforms = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            platforms[i] = Scenes.Box("PlataformaCai", 3 + 3 * i, 3, 1, 1, Scenes.Terrain, typeof(Renderer), typeof(Move), typeof(Shake), typeof(FallingPlatform));
            platforms[i].transform.localScale = new Vector3(2, 0.5f, 1);
            platforms[i].Get<Move>().movement = new Vector3(0, -4, 0);
            var shake = platforms[i].Get<Shake>();
            shake.movement = new Vector3(2, 0, 0);
            shake.tempo = 0.05f;
            shake.roboGigante = true;
            shake.returnToOriginalX = true;
            foreach (Behaviour b in new Behaviour[] { platforms[i].Get<Move>(), shake, platforms[i].Get<FallingPlatform>() })
                b.enabled = false;
        }
        robot = Scenes.Box("RoboGigante", 8, -12, 6, 8, Scenes.Enemy, typeof(Renderer), typeof(Move), typeof(RoboGiganteBoss)).Inactive();
        robot.Get<Move>().movement = new Vector3(0, 3, 0);
        var rg = robot.Get<RoboGiganteBoss>();
        rg.extremoY = -6;
        rg.extremaEsquerdaX = 2;
        rg.extremaDireitaX = 14;
        rg.numeroDeVoltasParaCombo = 2;
        rg.thunderBallCombo = Host.Prefab(Scenes.Obj("ThunderBallCombo", 0, 0));

        var t = Scenes.Box("RoboGiganteTrigger", -8, 1, 1, 4, 0, typeof(RoboGiganteTrigger)).Get<RoboGiganteTrigger>();
        t.plataformasCair = platforms;
        t.roboGigante = robot;
        t.fakePlataformaBase = Scenes.Box("PlataformaFalsa", -12, 3, 2, 0.5f, Scenes.Terrain);
        t.music = music;
        t.bossMusic = bossMusic;
        t.bossBar = bossBar;
        t.textBox = Scenes.Obj("TextBox", 0, 4).Inactive();
    }

    [Fact]
    public void TheRobotTriggerRaisesTheBossAndThePlatformsFallOutOfSight()
    {
        Arena(RoboGiganteLevel);
        // The hero goes left to the trigger, which takes the platforms out of sight before they
        // fall, and back to watch them.
        Stage.Press(90, KeyCode.LeftArrow);
        Assert.False(platforms[0].Get<Renderer>().isVisible);
        Assert.True(robot.activeSelf);
        Assert.Equal("NaoRespawn", platforms[1].tag);
        Assert.False(GameObject.Find("PlataformaFalsa").collider.enabled);
        Stage.Press(90, KeyCode.RightArrow);
        Host.Step(60);
        Assert.True(platforms[0].Get<Renderer>().isVisible && platforms[1].Get<Renderer>().isVisible);
        Assert.False(platforms[0].Get<Move>().enabled);

        Host.Step(60);
        Assert.True(platforms[0].Get<FallingPlatform>().enabled && platforms[1].Get<Move>().enabled && platforms[1].Get<Shake>().enabled);
        Assert.True(robot.transform.position.y >= -6);
        Host.Step(60);
        Assert.True(platforms[0] && platforms[1]);
        Assert.True(platforms[0].transform.position.y < 0);
        Host.Step(120);
        Assert.True(platforms[0] == null && platforms[1] == null);
        Assert.True(bossBar.activeSelf);
    }

    /// <summary>
    /// The fire boss's head as its prefab holds it: the weak spot and the "ExplosionObj" mark ride
    /// on the head, which walks its axis between two walls; its walk clip fires both handlers.
    /// </summary>
    [Fact]
    public void TheHeadsClipSpawnsItsExplosionsAtExplosionObj()
    {
        GameObject head = null, mark = null;
        Stage.Build(() =>
        {
            Scenes.Box("ParedeEsquerda", -10, 0, 1, 10, Scenes.Terrain);
            Scenes.Box("ParedeDireita", 10, 0, 1, 10, Scenes.Terrain);
            GameObject axis = Scenes.Obj("Eixo", 0, 0);
            head = axis.Child("CabecaFall", 0, 0, typeof(Renderer), typeof(Animation), typeof(CabecaFall));
            mark = head.Child("ExplosionObj", 0.5f, 1);
            GameObject weak = head.Child("PontoFraco", 0, 0, typeof(EnemyHit));
            weak.layer = 16;
            weak.Get<EnemyHit>().life = 10;
            weak.Get<EnemyHit>().sprites = new GameObject[0];
            head.Get<Animation>().AddClip(Scenes.Clip("CabeçaFallWalk", 1, "ExplosionObj", 0.1f, "ExplosionObjChild", 0.2f), "CabeçaFallWalk");
            var cf = head.Get<CabecaFall>();
            cf.explosionObj = Host.Prefab(Scenes.Obj("Explosao", 0, 0, typeof(ParticleSystem)));
            cf.collisionMask = 1 << Scenes.Terrain;
        });
        Host.Step(15);
        var explosions = Array.FindAll((ParticleSystem[])UnityEngine.Object.FindObjectsOfType(typeof(ParticleSystem)), p => p.name == "Explosao(Clone)");
        Assert.Equal(2, explosions.Length);
        GameObject child = head.Get<CabecaFall>().atualExplosion, loose = Array.Find(explosions, p => p.gameObject != child).gameObject;
        Assert.Equal(new Vector3(0.5f, 1, 0), loose.transform.position);
        Assert.Equal(new Vector3(0.5f, 1, 0), child.transform.position);

        Host.Step(90);
        Assert.True(head.transform.position.x < -1);
        Assert.Equal(mark.transform.position, child.transform.position);
        Assert.Equal(new Vector3(0.5f, 1, 0), loose.transform.position);
    }

    /// <summary>
    /// Glados holds its part as its child; once that part is destroyed in the fight, Glados
    /// stops and leaves the scene.
    /// </summary>
    [Fact]
    public void GladosLeavesOnceItsPartIsDestroyed()
    {
        GameObject glados = null, part = null;
        Arena(() =>
        {
            glados = Scenes.Obj("Glados", 10, 2, typeof(Renderer), typeof(AudioSource), typeof(Animation), typeof(Glados)).Inactive();
            part = glados.Child("Cabeca", 0, 0, typeof(Renderer));
            glados.Get<Glados>().bossBar = bossBar;
        });
        glados.SetActive(true);
        Host.Step(30);
        UnityEngine.Object.Destroy(part);
        Host.Step(30);
        Assert.True(glados == null);
    }

    /// <summary>
    /// The fire boss walks, charges between the walls and jumps, each attack choosing the next,
    /// and goes on so once no hero is left in play: its clips keep playing.
    /// </summary>
    [Fact]
    public void FireBossKeepsChoosingAttacksWithNoHeroInPlay()
    {
        GameObject boss = null;
        Stage.Build(() =>
        {
            // The walls are deep, as the boss walks at z = 2.
            Scenes.Box("ParedeEsquerda", -8, 0, 1, 10, Scenes.Terrain).Get<BoxCollider>().size = new Vector3(1, 10, 10);
            Scenes.Box("ParedeDireita", 8, 0, 1, 10, Scenes.Terrain).Get<BoxCollider>().size = new Vector3(1, 10, 10);
            GameObject parent = Scenes.Obj("FireBoss", 0, 0, typeof(FireBossGun));
            boss = parent.Child("Corpo", 0, 0, typeof(Animation), typeof(FireBoss));
            var fb = boss.Get<FireBoss>();
            fb.cinturaobj = boss.Child("Cintura", 0, 0);
            fb.perna1obj = boss.Child("Perna1", 0, 0);
            fb.perna2obj = boss.Child("Perna2", 0, 0);
            fb.fogoEfeito = boss.Child("Fogo", 0, 0).Inactive();
            fb.armaObj = boss.Child("Arma", 0, 0);
            fb.armaSpin = boss.Child("ArmaSpin", 0, 0).Inactive();
            fb.bracoDireito = boss.Child("Braco", 0, 0, typeof(Renderer));
            fb.explosaoLados = Scenes.Effect("ExplosaoLados");
            fb.collisionMask = fb.plataformaMask = 1 << Scenes.Terrain;
            var gun = parent.Get<FireBossGun>();
            gun.tempo = 1;
            gun.fireballs = Host.Prefab(Scenes.Obj("BolaFogo", 0, 0));
            gun.cabeca = boss;
            var anim = boss.Get<Animation>();
            anim.AddClip(Scenes.Clip("Perna D-E", 1, "RestorePos", 1), "Perna D-E");
            anim.AddClip(Scenes.Clip("PernaRush", 0.5f, "RestorePos", 0.5f), "PernaRush");
            anim.AddClip(Scenes.Clip("JumpAnim", 1.4f), "JumpAnim");
        });
        // Three minutes hold well over a dozen attacks; between two of them no clip plays for 1.5 s at most.
        Host.Step(60 * 180);
        Assert.True(Stage.StepUntil(() => boss.animation.isPlaying, 150));
    }
}
