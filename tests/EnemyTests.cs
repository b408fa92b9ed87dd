using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Job 16: enemies come into play when seen, patrol, attack, and die when shot.</summary>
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

    /// <summary>Issue 8: switched on near the hero, a vending machine throws three cans at him, crouches, and throws again.</summary>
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
}
