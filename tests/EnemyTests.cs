using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Enemies come into play when seen, patrol, attack, and die when shot.</summary>
public class EnemyTests
{
    /// <summary>
    /// A Terminator behind its spawner stays off until the camera, following the running hero,
    /// reaches it; it walks at the hero, turns at a low crate in its way, and three shots kill it.
    /// </summary>
    [Fact]
    public void SpawnedTerminatorTurnsAtAWallAndDiesWhenShot()
    {
        GameObject terminator = null;
        Stage.Level("Fase", 0, () =>
        {
            Scenes.Box("Caixa", 18.5f, -0.75f, 1, 0.5f, Scenes.Terrain);
            terminator = Scenes.Box("Terminator", 20, 0.2f, 1, 2, Scenes.Enemy, typeof(Renderer), typeof(AudioSource), typeof(EnemyHit), typeof(Terminator));
            var t = terminator.Get<Terminator>();
            t.collisionMask = 1 << Scenes.Terrain;
            t.balaComum = Host.Prefab(Scenes.Obj("BalaInimiga", 0, 0, typeof(Move)));
            var e = terminator.Get<EnemyHit>();
            e.life = 3;
            e.myDeath = Scenes.Effect("Explosao");
            e.sprites = new[] { terminator };
            terminator.Child("Enemy Spawner", 0, 0, typeof(Renderer), typeof(EnemySpawner));
        });
        Stage.Press(90, KeyCode.RightArrow);
        Assert.False(terminator.activeSelf);
        Stage.Press(40, KeyCode.RightArrow);
        Assert.True(terminator.activeSelf);
        Assert.True(terminator.transform.position.x > 20);

        for (int i = 0; i < 3; i++)
        {
            Stage.Press(1, KeyCode.P);
            Host.Step(20);
        }
        Host.Step(30);
        Assert.True(terminator == null);
        Assert.NotNull(GameObject.Find("Explosao(Clone)"));
    }

    /// <summary>
    /// An enemy that respawns is only switched off when killed; once its spawner has left the
    /// view and comes into it again, the enemy is back with its full life.
    /// </summary>
    [Fact]
    public void RespawningEnemyComesBackWhenItsSpawnerIsSeenAgain()
    {
        GameObject enemy = null;
        Stage.Level("Fase", 0, () =>
        {
            enemy = Scenes.Box("Inimigo", 20, 0, 1, 2, Scenes.Enemy, typeof(Renderer), typeof(AudioSource), typeof(EnemyHit));
            var e = enemy.Get<EnemyHit>();
            e.life = 3;
            e.respawn = true;
            e.myDeath = Scenes.Effect("Explosao");
            e.sprites = new[] { enemy };
            enemy.Child("Enemy Spawner", 0, 0, typeof(Renderer), typeof(EnemySpawner));
        });
        Stage.Press(130, KeyCode.RightArrow);
        for (int i = 0; i < 3; i++)
        {
            Stage.Press(1, KeyCode.P);
            Host.Step(20);
        }
        Host.Step(30);
        Assert.True(enemy != null && !enemy.activeSelf);

        Stage.Press(60, KeyCode.LeftArrow);
        Stage.Press(60, KeyCode.RightArrow);
        Assert.True(enemy.activeSelf);
        Assert.Equal(3, enemy.Get<EnemyHit>().life);
    }

    /// <summary>A vending machine on the floor at x = 8, switched off as its spawner keeps it, with three cans to throw.</summary>
    static VendingMachine Machine()
    {
        GameObject maquina = Scenes.Obj("VendingMachine", 8, 0).Inactive().Child("Maquina", 0, 0, typeof(Renderer), typeof(Animation), typeof(VendingMachine));
        var vm = maquina.Get<VendingMachine>();
        vm.collisionMask = 1 << Scenes.Terrain;
        vm.latinha = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject lata = Scenes.Obj("Latinha", 0, 0);
            lata.Child("Lata", 0, 0, typeof(Renderer), typeof(Rigidbody), typeof(Latinha)).Get<Rigidbody>().useGravity = false;
            vm.latinha[i] = Host.Prefab(lata);
        }
        return vm;
    }

    /// <summary>The cans the machine throws in the given frames.</summary>
    static List<GameObject> Throws(VendingMachine m, int frames)
    {
        var cans = new List<GameObject>();
        for (int i = 0; i < frames; i++)
        {
            GameObject last = m.lataAtual;
            Host.Step(1);
            if (m.lataAtual != last) cans.Add(m.lataAtual);
        }
        return cans;
    }

    static Latinha Can(GameObject lata) { return lata.transform.GetChild(0).GetComponent<Latinha>(); }

    /// <summary>Switched on near the hero, a vending machine throws three cans at him, crouches, and throws again.</summary>
    [Fact]
    public void VendingMachineThrowsCansAndAfterItsCrouchThrowsAgain()
    {
        VendingMachine m = null;
        Stage.Level("Fase", 0, () => m = Machine());
        m.transform.parent.gameObject.SetActive(true);
        List<GameObject> first = Throws(m, 60);
        Assert.Single(first);
        Assert.True(Can(first[0]).esquerda);
        Assert.Equal(3, Throws(m, 240).Count);
    }

    /// <summary>A jumping machine turns from a wall ahead when it jumps, and throws on, the other way, once its jump clip ends.</summary>
    [Fact]
    public void JumpingVendingMachineTurnsAtAWallAndThrowsOnAfterItsJumpClip()
    {
        VendingMachine m = null;
        Stage.Level("Fase", 0, () =>
        {
            Scenes.Box("Parede", 5, 0, 1, 2, Scenes.Terrain);
            m = Machine();
            m.jumper = true;
            m.animation.clip = Scenes.Clip("Pulo", 1, "EndJump", 1);
            m.animation.playAutomatically = false;
        });
        m.transform.parent.gameObject.SetActive(true);
        List<GameObject> cans = Throws(m, 330);
        Assert.Equal(4, cans.Count);
        Assert.True(Can(cans[2]).esquerda);
        Assert.True(Can(cans[3]).direita && !Can(cans[3]).esquerda);
    }

    /// <summary>The clones of the given name now in the scene.</summary>
    static GameObject[] Clones(string name)
    {
        return Array.FindAll((GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)), g => g.name == name + "(Clone)");
    }

    /// <summary>
    /// A walker switched on with the hero to its left turns to him: its shots fly left, at him,
    /// and when it jumps forward it walks left, towards him.
    /// </summary>
    [Fact]
    public void WalkerSwitchedOnShootsAndWalksTowardsTheHero()
    {
        GameObject holder = null;
        Stage.Level("Fase", 0, () =>
        {
            holder = Scenes.Obj("Andador", 6, 0).Inactive();
            GameObject corpo = holder.Child("Corpo", 0, 0, typeof(Renderer), typeof(BoxCollider), typeof(Animation), typeof(Andador));
            corpo.Child("Arma", -0.5f, 0.1f);
            var a = corpo.Get<Andador>();
            a.velocidade = 3;
            a.canJump = true;
            a.collisionMask = 1 << Scenes.Terrain;
            a.frequenciaTiro = 0.5f;
            a.bala = Host.Prefab(Scenes.Obj("BalaInimiga", 0, 0, typeof(Move)));
        });
        holder.SetActive(true);
        Host.Step(150);
        GameObject[] shots = Clones("BalaInimiga");
        Assert.NotEmpty(shots);
        Assert.All(shots, s => Assert.True(s.Get<Move>().movement.x < 0));
        Assert.True(holder.transform.position.x <= 6);
    }

    /// <summary>A fire bug on an uneven floor shoots one fireball, jumps, lands, and shoots one fireball again.</summary>
    [Fact]
    public void FireBugShootsOneFireballAfterEachLanding()
    {
        FireBug bug = null;
        Stage.Level("Fase", 0, () =>
        {
            bug = Scenes.Obj("FireBug", 6, 0, typeof(Renderer), typeof(FireBug)).Inactive().Get<FireBug>();
            bug.velocidade = 2;
            bug.alturaPulo = 10;
            bug.collisionMask = 1 << Scenes.Terrain;
            bug.fireBall = Host.Prefab(Scenes.Obj("FireBall", 0, 0, typeof(Move)));
            // Where it lands, two tiles on the floor, the right one a little higher than the left.
            Scenes.Box("Ladrilho", 3.75f, -0.975f, 1.5f, 0.05f, Scenes.Terrain);
            Scenes.Box("Ladrilho", 5.25f, -0.95f, 1.5f, 0.1f, Scenes.Terrain);
        });
        bug.gameObject.SetActive(true);
        Assert.True(Stage.StepUntil(() => bug.jumping, 120));
        Assert.True(Stage.StepUntil(() => !bug.jumping, 120));
        Host.Step(45);
        Assert.Equal(2, Clones("FireBall").Length);
    }

    /// <summary>
    /// A car drives at the hero while it is in view; once it has driven out of the view it stays
    /// where it is, and when it comes into the view again it drives at the hero again.
    /// </summary>
    [Fact]
    public void CarStopsOutOfViewAndDrivesAgainWhenSeen()
    {
        MarsCar car = null;
        Stage.Level("Fase", 0, () =>
        {
            car = Scenes.Obj("MarsCar", 6, 0, typeof(Renderer), typeof(MarsCar)).Inactive().Get<MarsCar>();
            car.velocidade = 3;
            car.collisionMask = 1 << Scenes.Terrain;
        });
        car.gameObject.SetActive(true);
        Host.Step(1);
        Assert.True(Stage.StepUntil(() => !car.renderer.isVisible, 300));
        float x = car.transform.position.x;
        Host.Step(120);
        Assert.Equal(x, car.transform.position.x);

        Stage.Press(30, KeyCode.LeftArrow);
        Assert.True(car.renderer.isVisible);
        Host.Step(10);
        Assert.True(car.transform.position.x > x);
    }

    /// <summary>
    /// A mecha on a high ledge, with the kill zone below its left end, dashes and jumps at the hero
    /// to its left: it turns round before it passes the edge.
    /// </summary>
    [Fact]
    public void MechaTurnsBeforeTheEdgeOfItsLedge()
    {
        GameObject mecha = null;
        Stage.Level("Fase", 0, () =>
        {
            Scenes.Box("Plataforma", 3, 9.5f, 14, 1, Scenes.Terrain);
            Scenes.Box("KillBox", -9, 5, 10, 1, Scenes.Terrain);
            mecha = Scenes.Obj("RobotJoeMecha", -2, 11.7f, typeof(RobotJoeMecha)).Inactive();
            var m = mecha.Get<RobotJoeMecha>();
            m.collisionMask = 1 << Scenes.Terrain;
            m.corpo = mecha.Child("Corpo", 0, 0);
            m.arma = mecha.Child("Arma", -1, 0);
            m.bala = Host.Prefab(Scenes.Obj("BalaInimiga", 0, 0, typeof(Move)));
        });
        Stage.Press(40, KeyCode.LeftArrow);
        mecha.SetActive(true);
        Assert.False(Stage.StepUntil(() => mecha.transform.position.x < -4, 900));
    }

    /// <summary>A turtle, switched off as its spawner keeps it, resting on the layer that takes no damage; it walks at two units a second.</summary>
    static Turtle Tartaruga(float x, float y)
    {
        GameObject turtle = Scenes.Box("Tartaruga", x, y, 1, 1.2f, 16, typeof(Renderer), typeof(Turtle)).Inactive();
        var t = turtle.Get<Turtle>();
        t.velocity = 2;
        t.collisionMask = 1 << Scenes.Terrain;
        t.espinhos = Host.Prefab(Scenes.Obj("Espinhos", 0, 0));
        return t;
    }

    /// <summary>A turtle walking on a floating ledge, with nothing at all below past its end, turns at the edge.</summary>
    [Fact]
    public void TurtleTurnsAtTheEdgeOfAFloatingLedge()
    {
        Turtle t = null;
        Stage.Level("Fase", 0, () =>
        {
            Scenes.Box("Plataforma", -17, -1.5f, 6, 1, Scenes.Terrain);
            t = Tartaruga(-17, -0.4f);
        });
        t.gameObject.SetActive(true);
        Assert.False(Stage.StepUntil(() => t.transform.position.x > -13.5f, 900));
    }

    /// <summary>
    /// A resting turtle shot by the hero flashes and puts out spikes once; a second shot while it
    /// is about to walk off puts out no more.
    /// </summary>
    [Fact]
    public void ShotTurtlePutsOutSpikesOnce()
    {
        Turtle t = null;
        Stage.Level("Fase", 0, () => t = Tartaruga(3, -0.4f));
        t.gameObject.SetActive(true);
        Stage.Press(1, KeyCode.P);
        Assert.True(Stage.StepUntil(() => Clones("Espinhos").Length > 0, 120));
        Stage.Press(1, KeyCode.P);
        Host.Step(120);
        Assert.Single(Clones("Espinhos"));
    }

    /// <summary>A fire thrower walking at the hero stops at a wall between them.</summary>
    [Fact]
    public void FireThrowerStopsAtAWall()
    {
        FireJoe joe = null;
        Stage.Level("Fase", 0, () =>
        {
            Scenes.Box("Parede", 3, 0, 1, 2, Scenes.Terrain);
            GameObject g = Scenes.Obj("FireJoe", 6.2f, 0.5f, typeof(Renderer), typeof(AudioSource), typeof(FireJoe)).Inactive();
            joe = g.Get<FireJoe>();
            joe.velocidade = 2;
            joe.collisionMask = 1 << Scenes.Terrain;
            joe.sprite = g.Child("Sprite", 0, 0, typeof(Renderer));
            joe.arma = g.Child("Arma", -1, 0);
            joe.fire = Host.Prefab(Scenes.Obj("Fogo", 0, 0, typeof(Move)));
            joe.numeroDeTiros = 1;
        });
        joe.gameObject.SetActive(true);
        Host.Step(180);
        Assert.True(joe.transform.position.x > 3.5f);
    }
}
